using System;

namespace VelriVia
{

    /// <summary>
    /// 32-bit integer representation of server messages and responses.
    /// </summary>
    public enum MessageTypeEnum : int 
    {
        // Invalid Message Type
        [Resources.Note("Unknown message type")]
        ELVAVEL_MESSAGE_TYPE_UNKNOWN = (-1),

        // Generic Type Responses	
        [Resources.Note("Error response")]
        ELVAVEL_MESSAGE_TYPE_ERROR = 0,

        // License types
        [Resources.Note("Buffer license")]
        ELVAVEL_MESSAGE_TYPE_BUFFER_LICENSE = 1,
        
        // Capability Response types
        [Resources.Note("Capability request")]
        ELVAVEL_MESSAGE_TYPE_CAPABILITY_REQUEST = 2,
        [Resources.Note("Capability response from the back office")]
        ELVAVEL_MESSAGE_TYPE_CAPABILITY_RESPONSE = 3,

        // Trial generator type
        [Resources.Note("Trial")]
        ELVAVEL_MESSAGE_TYPE_TRIAL = 14,

        // Capability Response types
        [Resources.Note("Capability response from a local server")]
        ELVAVEL_MESSAGE_TYPE_SERVED_CAPABILITY_RESPONSE = 15,

        // Information types
        [Resources.Note("Information message")]
        ELVAVEL_MESSAGE_TYPE_INFORMATION = 16,

        [Resources.Note("Sync request")]
        ELVAVEL_MESSAGE_TYPE_SYNC_REQUEST = 17,
        [Resources.Note("Sync response")]
        ELVAVEL_MESSAGE_TYPE_SYNC_MESSAGE = 18,
        [Resources.Note("Sync acknowledgement")]
        ELVAVEL_MESSAGE_TYPE_SYNC_ACKNOWLEDGMENT = 19,
        
        //-- NEW message types
        [Resources.Note("Buffer capability response from the back office or a local server")]
        ELVAVEL_MESSAGE_TYPE_BUFFER_CAPABILITY_RESPONSE = 22,

    }
}
