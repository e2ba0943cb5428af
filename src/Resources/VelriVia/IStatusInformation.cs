using System;

namespace VelriVia
{
    /// <summary>
    /// Interface class to handle general response status information from a back-office request 
    /// message in the format of FlexNet Operations XML message response.
    /// </summary>
    public interface IStatusInformation
    {
        /// <summary>
        /// The error type of the error
        /// </summary>
        MessageStatusType Type { get;}

        /// <summary>
        /// String that represents the error type
        /// </summary>
        string TypeDescription { get;}

        /// <summary>
        /// The error code of the error
        /// </summary>
        MessageStatusCode Code { get; }

        /// <summary>
        /// String that represents the error
        /// </summary>
        string CodeDescription { get; }

        /// <summary>
        /// Optional, additional information for the error.  Please
        /// remember that this may java script, so you should NOT
        /// just dump this to your HTML UI.
        /// </summary>
        string Details { get; }
    }
}
