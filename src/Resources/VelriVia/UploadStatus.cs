using System;

namespace VelriVia
{
	/// <summary>
	/// Possible return values for the status delegate which is optionally passed to a file upload method.
	/// </summary>
	public enum UploadStatus
	{
	    /// <summary>
	    /// Continue uploading.
	    /// </summary>
		CONTINUE,		

	    /// <summary>
	    /// Abort uploading immediately.
	    /// </summary>
		ABORT,		
	}

	/// <summary>
	/// Method to receive file upload status.
	/// </summary>
	/// <param name="currentSize">The number of bytes transferred thus far.</param>
	/// <param name="totalSize">The total number of bytes uploaded.</param>
	/// <param name="userData">Custom user data passed from upload method.</param>
	/// <param name="exc">Any exception that occurred during a upload, e.g. I/O exception.</param>
	/// <returns>The action to perform when upload stops - e.g. continue or abort.</returns>
	public delegate UploadStatus UploadStatusDelegate(long currentSize, long totalSize, object userData, Exception exc);
}
