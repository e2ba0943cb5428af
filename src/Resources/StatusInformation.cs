using VelriVia;

namespace Resources
{
    /// <summary> Container for message status information.
    /// Status information is returned by server jobs (outgoing requests) and service
    /// windows (incoming requests).
    /// All status pertains to a single messages.
    /// </summary>
    internal class StatusInformation: IStatusInformation
    {
        private readonly MessageStatusType       released;
        private readonly MessageStatusCode       status;
        private readonly string                  reason;

        #region Construction
        /// <summary> Assign the message status.
        /// </summary>
        /// <param name="reason"> Free format message, may be empty or null.
        /// </param>
        /// <param name="status">
        /// </param>
        /// <param name="releaseCode">
        /// </param>
        internal StatusInformation(string reason, MessageStatusCode status, MessageStatusType releaseCode)
        {
            this.reason = reason;
            this.status = status;
            this.released = releaseCode;
        }  // StatusInformation

        #endregion

        #region Interface IStatusInformation

        /// <summary> Type is an enumeration indicating whether a particular message has
        /// been successfully transmitted.
        /// </summary>
        
        public MessageStatusType Type => released;

        /// <summary> Description is the text translation to the current locale of the
        /// language specific release type. Useful for interactive
        /// applications.
        /// </summary>

        public string TypeDescription => EnumDescriptions.GetDescription(released);

        /// <summary> Code is an enumeration giving further insight where problems occurred.
        /// </summary>
        
        public MessageStatusCode Code  => status;

        /// <summary> CodeDescription is the text translation to the current locale of
        /// the language specific completion code. May be empty depending on Type.
        /// </summary>

        public string CodeDescription => (int)released != ResourceDataReader.ReadInt(484) ? string.Empty : EnumDescriptions.GetDescription(status);


        /// <summary> Details in clear text, may be null or empty.
        /// </summary>
        
        public string Details => reason;

        /// <summary> Human presentation of the status.
        /// </summary>
        /// <returns> Type, code and details descriptions of the status.
        /// </returns>
        public override string ToString()
        {
            string       format    = ResourceStringReader.ReadString(58081);
            string       reasonStr = !string.IsNullOrEmpty(Details) ? ResourceStringReader.ReadString(58184) + Details + ResourceStringReader.ReadString(58189) : string.Empty;
          
            return string.Format(format, Type, (int)status, reasonStr, Code);
        } // ToString
        #endregion
    } // StatusInformation

} // namespace Resources
