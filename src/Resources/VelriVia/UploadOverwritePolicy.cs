namespace VelriVia
{
	/// <summary>
	/// Strategies that IComm can use when uploading files that already exist on the server.
	/// </summary>
	public enum UploadOverwritePolicy : uint
	{
		/// <summary>
		/// Corresponds to HTTP_UPLOAD_OVERWITE_POLICY_DEFAULT
		/// </summary>
		DEFAULT = 0,		

		/// <summary>
		/// Corresponds to HTTP_UPLOAD_OVERWITE_POLICY_ALWAYS
		/// </summary>
		ALWAYS = 1,		

		/// <summary>
		/// Corresponds to HTTP_UPLOAD_OVERWITE_POLICY_NEVER
		/// </summary>
		NEVER	= 2
	}
}
