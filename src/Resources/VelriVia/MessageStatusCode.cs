namespace VelriVia
{
    /// <summary>
    /// This enumeration defines error codes for status message response types across different message types.
    /// The name starting with "ELVAVEL_MS" indicates a message status-generated error.  Other names
    /// beginning with ELVAVEL_BOS_ERR are client-generated errors.
    /// </summary>
    public enum MessageStatusCode : int
    {
        // Error code of unknown status.	
        [Resources.Note("Unknown message status")]
        ELVAVEL_MS_CODE_UNKNOWN,

        // If an invalid activation ID is specified, or if an
        // activation ID is specified that is not of permuted type
        // CAPABILITYRESPONSEWANTED, return this error.
        [Resources.Note("Specified activation ID is invalid")]
        ELVAVEL_MS_CODE_ACTIVATION_ID_INVALID,
        [Resources.Note("Specified activation ID is invalid")]
        ELVAVEL_MS_CODE_RIGHTS_ID_INVALID = ELVAVEL_MS_CODE_ACTIVATION_ID_INVALID, // Alias support.

        // No more copies available for specified activation ID.
        // where applicable.
        [Resources.Note("Specified activation ID has no available copies")]
        ELVAVEL_MS_CODE_ACTIVATION_ID_UNAVAILABLE,
        [Resources.Note("Specified activation ID has no available copies")]
        ELVAVEL_MS_CODE_RIGHTS_ID_UNAVAILABLE = ELVAVEL_MS_CODE_ACTIVATION_ID_UNAVAILABLE, // Alias support.

        // Host ID is unknown to license server.
        [Resources.Note("The host ID is unknown")]
        ELVAVEL_MS_CODE_HOST_ID_INVALID,
        [Resources.Note("The host ID is invalid")]
        ELVAVEL_MS_CODE_DEVICE_ID_INVALID = ELVAVEL_MS_CODE_HOST_ID_INVALID, // Alias support.

        // Host ID is marked as obsolete.
        [Resources.Note("The host ID is marked as obsolete")]
        ELVAVEL_MS_CODE_HOST_OBSOLETE,
        [Resources.Note("The host ID is marked as obsolete")]
        ELVAVEL_MS_CODE_DEVICE_OBSOLETE  = ELVAVEL_MS_CODE_HOST_OBSOLETE, // Alias support.

        // Activation ID is not valid for licensing.
        [Resources.Note("The activation ID was denied")]
        ELVAVEL_MS_CODE_ACTIVATION_ID_DENIED,
        [Resources.Note("The activation ID was denied")]
        ELVAVEL_MS_CODE_RIGHTS_ID_DENIED = ELVAVEL_MS_CODE_ACTIVATION_ID_DENIED, // Alias support.

        // Activation ID has expired.
        [Resources.Note("The activation ID has expired")]
        ELVAVEL_MS_CODE_ACTIVATION_ID_EXPIRED,
        [Resources.Note("The activation ID has expired")]
        ELVAVEL_MS_CODE_RIGHTS_ID_EXPIRED = ELVAVEL_MS_CODE_ACTIVATION_ID_EXPIRED, // Alias support.

        // Insufficient feature counts available.  Note that the FlexNet Operations server
        // overfills a request for a new activation of counted features
        // if the amount requested is insufficient.  Typically, the number
        // of overfilled counts requested is 2 but the FlexNet Operations administrator can change
        // this also.
        [Resources.Note("Insufficient feature count available")]
        ELVAVEL_MS_CODE_FEATURE_COUNT_INSUFFICIENT,

        // System clock windback detection.
        [Resources.Note("Clock windback detected")]
        ELVAVEL_MS_CODE_FEATURE_WINDBACK_DETECTED,

        // Server host ID doesn't match any IDs in DEF file("this" entry)
        [Resources.Note("Server host ID does not match")]
        ELVAVEL_MS_CODE_FEATURE_SERVER_HOST_ID_MISMATCH,

        // Feature is not yet valid
        [Resources.Note("Feature start date is in the future")]
        ELVAVEL_MS_CODE_FEATURE_NOT_STARTED,

        // Feature has expired
        [Resources.Note("Feature has expired")]
        ELVAVEL_MS_CODE_FEATURE_EXPIRED,

        // Failed to find matching version
        [Resources.Note("Matching feature version was not found")]
        ELVAVEL_MS_CODE_FEATURE_VERSION_NOT_FOUND,

        // If activation_id_count is present but invalid, return this error.
        [Resources.Note("Invalid activation ID copies")]
        ELVAVEL_MS_CODE_ACTIVATION_ID_COUNT_INVALID,
        [Resources.Note("Invalid activation ID copies")]
        ELVAVEL_MS_CODE_RIGHTS_ID_COUNT_INVALID = ELVAVEL_MS_CODE_ACTIVATION_ID_COUNT_INVALID, // Alias support.

        // Returned if the count requested for the activation ID exceeds
        // the number of desired copies remaining for the activation ID.  However,
        // FlexNet Operations will still choose to send an Activation with a positive count
        // if the port value is part of the returned XML response variable
        // overfillApprovalGranted.
        [Resources.Note("Activation ID copies exceeds available copies")]
        ELVAVEL_MS_CODE_ACTIVATION_ID_COUNT_EXCEEDED,
        [Resources.Note("Activation ID copies exceeds available copies")]
        ELVAVEL_MS_CODE_RIGHTS_ID_COUNT_EXCEEDED = ELVAVEL_MS_CODE_ACTIVATION_ID_COUNT_EXCEEDED, // Alias support.

        // Feature not available
        [Resources.Note("Feature is not available")]
        ELVAVEL_MS_CODE_FEATURE_NOT_AVAILABLE,

        // Node-locked features not supported on served capability responses.
        [Resources.Note("Node-locked features cannot be served")]
        ELVAVEL_MS_CODE_SERVED_FEATURE_NODE_LOCKED,

        // A given feature can have only one license that can be served by a given activation
        // ID. 
        // A back-office can specify multiple instances of the same feature with
        // the same version on a single Activation element.  This is currently
        // not supported by the server.  Only the first instance of such a feature
        // will be sent back to the client.  All duplicates will be rejected with 
        // error ELVAVEL_MS_CODE_SERVED_FEATURE_DUPLICATE.
        [Resources.Note("Duplicate feature")]
        ELVAVEL_MS_CODE_SERVED_FEATURE_DUPLICATE,

        // Backup server's maintenance interval has expired.
        [Resources.Note("Backup server's maintenance interval has expired")]
        ELVAVEL_MS_CODE_SERVER_MAINTENANCE_INTERVAL_PASSED,

        // Activation ID is not owned by requesting host ID.
        [Resources.Note("Activation ID/Host owner mismatch")]
        ELVAVEL_MS_CODE_ACTIVATION_ID_MISMATCH,
        [Resources.Note("Activation ID/Host owner mismatch")]
        ELVAVEL_MS_CODE_RIGHTS_ID_MISMATCH = ELVAVEL_MS_CODE_ACTIVATION_ID_MISMATCH, // Alias support.

        // This response will be returned when licensing requests that include the 
        // hostCreateAllowed=TRUE attribute for non-existent physical hosts result in the 
        // creation of a new host ID created from an AssetBuilder request.
        [Resources.Note("Host create failed")]
        ELVAVEL_MS_CODE_HOST_CREATE_FAILED,
        [Resources.Note("Host create failed")]
        ELVAVEL_MS_CODE_DEVICE_CREATE_FAILED = ELVAVEL_MS_CODE_HOST_CREATE_FAILED, // Alias support.

        // This response will be returned if licensing requests include invalid custom 
        // attributes as defined by 
        // an AppSpec message.
        [Resources.Note("Invalid custom attribute")]
        ELVAVEL_MS_CODE_CUSTOM_ATTRIBUTE_INVALID,

        // This response will be returned if licensing requests are missing required 
        // custom attributes as 
        // defined by an AppSpec message.
        [Resources.Note("Custom attribute required")]
        ELVAVEL_MS_CODE_CUSTOM_ATTRIBUTE_REQUIRED,

        // These activation IDs are not permitted to be used with this application type.
        [Resources.Note("Activation ID not permitted")]
        ELVAVEL_MS_CODE_ACTIVATION_ID_NOT_PERMITTED,
        [Resources.Note("Activation ID not permitted")]
        ELVAVEL_MS_CODE_RIGHTS_ID_NOT_PERMITTED = ELVAVEL_MS_CODE_ACTIVATION_ID_NOT_PERMITTED, // Alias support.

        // This error is returned for the ELVAVEL_MESSAGE_TYPE_SYNC_REQUEST messages.  
        // Sent when server's host ID is specified as requester
        // and server is trying to synchronize with its primary.
        // As of beta 3.04.1, this message is no longer used.
        [Resources.Note("(No longer used)")]
        ELVAVEL_MS_CODE_SYNC_CLIENT_IS_SERVER,

        // This error is returned when ELVAVEL_MESSAGE_TYPE_SYNC_MESSAGE(17)/18/19 are
        // sent with an inconsistent type on host ids (i.e. Host ids must be of same type)
        // As of beta 3.04.1, this message is no longer used.
        [Resources.Note("(No longer used)")]
        ELVAVEL_MS_CODE_SYNC_HOST_TYPE_MISMATCH,
        [Resources.Note("(No longer used)")]
        ELVAVEL_MS_CODE_SYNC_DEVICE_TYPE_MISMATCH = ELVAVEL_MS_CODE_SYNC_HOST_TYPE_MISMATCH, // Alias support.

        // This error is returned when ELVAVEL_MESSAGE_TYPE_SYNC_MESSAGE(17)/18/19 is
        // sent with an id type that does not match the expected value of "Fulfillment".
        // As of beta 3.04.1, this message is no longer used.
        [Resources.Note("(No longer used)")]
        ELVAVEL_MS_CODE_SYNC_HOST_ID_TYPE_MISMATCH,
        [Resources.Note("(No longer used)")]
        ELVAVEL_MS_CODE_SYNC_DEVICE_ID_TYPE_MISMATCH = ELVAVEL_MS_CODE_SYNC_HOST_ID_TYPE_MISMATCH, // Alias support.

        // If a sync_message arrives with out-of-order or duplicate time stamp
        // value, this error is returned.
        [Resources.Note("Mismatched or out of order time stamp in sync message")]
        ELVAVEL_MS_CODE_SYNC_TIME_MISMATCH,

        // Vendor specified feature ID does not exist.  Not currently returned.
        // As of beta 3.04.1, this message is no longer used.
        [Resources.Note("(No longer used)")]
        ELVAVEL_MS_CODE_SYNC_FEATURE_ID_INVALID,

        // This error is returned when ELVAVEL_MESSAGE_TYPE_SYNC_MESSAGE(17)/18/19
        // is sent with a host type value other than "Server".
        // As of beta 3.04.1, this message is no longer used.
        [Resources.Note("(No longer used)")]
        ELVAVEL_MS_CODE_SYNC_HOST_TYPE_INVALID,

        // This error is returned for a failure to update the host date.
        // As of beta 3.04.1, this message is no longer used.
        [Resources.Note("(No longer used)")]
        ELVAVEL_MS_CODE_HOST_UPDATE_FAILED,
        [Resources.Note("(No longer used)")]
        ELVAVEL_MS_CODE_DEVICE_UPDATE_FAILED = ELVAVEL_MS_CODE_HOST_UPDATE_FAILED, // Alias support.

        // This error is returned when ELVAVEL_MESSAGE_TYPE_SYNC_MESSAGE(17)/18/19 is
        // sent with a host ID that is an unconvertible FNE.  There are syntax
        // errors in the FNE that preclude a host nodeset match with respect to FNE
        // notation.
        [Resources.Note("Server sync message from non-server host")]
        ELVAVEL_MS_CODE_SYNC_NOT_SERVER,

        // This error is returned when ELVAVEL_MESSAGE_TYPE_SYNC_MESSAGE(17)/18/19 is
        // sent with a feature ID that does NOT correspond to the feature ID of the
        // fulfillment entitlement that is expected in a sync message sent to a
        // back-office.
        // As of beta 3.04.1, this message is no longer used.
        [Resources.Note("(No longer used)")]
        ELVAVEL_MS_CODE_SYNC_FEATURE_MISMATCH,

        // This error is returned when ELVAVEL_MESSAGE_TYPE_SYNC_MESSAGE(17)/18/19 is
        // sent with a host id that corresponds to a backup server value.
        [Resources.Note("Server sync message from backup server host")]
        ELVAVEL_MS_CODE_SYNC_BACKUP_SERVER,

        // This error is returned for sync request messages with time units other
        // than days.
        [Resources.Note("Unexpected time units in sync message")]
        ELVAVEL_MS_CODE_SYNC_TIME_UNITS_MISMATCH,

        // Virtual clients are not supported.
        [Resources.Note("Virtual clients are not supported")]
        ELVAVEL_MS_CODE_VIRTUAL_CLIENTS_NOT_SUPPORTED,

        // This error code is used to indicate that the copies available for an
        // activation ID cannot be reduced from their current levels, due to fulfilment(s)
        // already having been granted.
        [Resources.Note("The activation ID specified cannot have its copies reduced")]
        ELVAVEL_MS_CODE_ACTIVATION_ID_NO_DECREASE,
        [Resources.Note("The activation ID specified cannot have its copies reduced")]
        ELVAVEL_MS_CODE_RIGHTS_ID_NO_DECREASE = ELVAVEL_MS_CODE_ACTIVATION_ID_NO_DECREASE, // Alias support.

        // This error code is introduced as a temporary measure until such time as 
        // metered pools are supported.  A metered pool is a decreasable activation 
        // ID admitting fulfillment of metered, or "paid as you go", feature ids.
        [Resources.Note("The activation ID specified cannot have its copies reduced")]
        ELVAVEL_MS_CODE_RIGHTS_ID_DECREASE_METERED = ELVAVEL_MS_CODE_ACTIVATION_ID_NO_DECREASE, // Alias support.
        
        // This error code is returned to clients that attempt to use a non-supported
        // message type with the FNC Server. 
        [Resources.Note("Server cannot process this type of message")]
        ELVAVEL_MS_CODE_MESSAGE_TYPE_NOT_SUPPORTED,

        // This error code is returned when a simple capability generation request is made,
        // and does not satisfy the minimum requirements: valid message type, 
        // valid protocol version, host ID is specified, at least one feature is 
        // specified, or vendor key exists.
        [Resources.Note("Required fields are missing from the capability request")]
        ELVAVEL_MS_CODE_REQUEST_DATA_MISSING,

        // When isLegacyRequest = TRUE is present, and a capability request contains
        // a request for features contained in another AppSpec, then this error
        // is returned.
        [Resources.Note("Message cannot be processed due to mismatched identity")]
        ELVAVEL_MS_CODE_PUBLISHER_IDENTITY_MISMATCH,

        // This error is returned when a client requesting a capability response
        // of an unsupported type.  Sent when a licensing server receives a 
        // capability request with an unsupported clientType or applicatioType is sent.
        [Resources.Note("Server cannot process capability request from this type of client")]
        ELVAVEL_MS_CODE_CLIENT_APPLICATION_TYPE_NOT_SUPPORTED,

        // This error is returned when a client requesting a capability response
        // is of a type unsupported.  Sent when a licensing server receives a capability
        // request with a clientType=LC (License Client) or applicationType=LC (License Client).
        [Resources.Note("Server does not support clients that require capability responses")]
        ELVAVEL_MS_CODE_LICENSE_RESPONSE_NOT_SUPPORTED,

        // If the incoming capability request needs a correlation ID because it;
        // (1) is an express license use case or (2) contains a request for undo,
        // and it does not provide such an ID, then this error is returned.
        [Resources.Note("The required correlation ID for this application type is missing from the capability request")]
        ELVAVEL_MS_CODE_CORRELATION_ID_MISSING,

        // If a capability request seeks 0 as the number of copies for a single
        // feature ID, or simultaneously contains returns for a feature ID that are
        // negative when the same feature ID in a desired feature request has a
        // positive count requested for that feature ID, then an error will be raised.
        [Resources.Note("Desired features in capability request contain both positive and negative counts")]
        ELVAVEL_MS_CODE_FEATURE_DATA_INVALID,
        
        // When a capability request has returnFeatures specified, FlexNet Operations server
        // checks for the Activation record that the client supposedly has, so as 
        // to verify that the client has the Activation record that it claims to have and 
        // so as to get the data it needs to create the message to send back 
        // to the client.  When the data for the Activation doesn't match, this error is returned.
        [Resources.Note("Server records do not match return data in the capability request")]
        ELVAVEL_MS_CODE_RETURN_DATA_INVALID,

        // Feature cannot be found in the appropriate list of FlexNet Operations records
        // for a given activation ID.
        [Resources.Note("Feature is not available for return")]
        ELVAVEL_MS_CODE_RETURN_FEATURE_NOT_AVAILABLE,

        // The matching version for a feature return request cannot be found in
        // the appropriate list of FlexNet Operations records.
        [Resources.Note("The requested version of the feature is not available for return")]
        ELVAVEL_MS_CODE_RETURN_FEATURE_VERSION_NOT_FOUND,

        // The expiration date on the feature is in the past.
        [Resources.Note("Feature cannot be returned because it has expired")]
        ELVAVEL_MS_CODE_RETURN_FEATURE_EXPIRED,

        // The start date on the feature is in the future.
        [Resources.Note("Feature cannot be returned because its start date is in the future")]
        ELVAVEL_MS_CODE_RETURN_FEATURE_NOT_STARTED,

        // The undo interval has passed, or the server does not recognize the correlation ID.
        [Resources.Note("The allowed undo interval has passed or the correlation ID is incorrect")]
        ELVAVEL_MS_CODE_UNDO_INTERVAL_EXPIRED,

        // The count of the specified feature being returned is too small.
        [Resources.Note("Server cannot grant the return of the feature due to an insufficient count")]
        ELVAVEL_MS_CODE_RETURN_FEATURE_COUNT_INSUFFICIENT,

        // The capability request is missing specific required data.
        [Resources.Note("Unable to process request")]
        ELVAVEL_MS_CODE_BAD_REQUEST,
        [Resources.Note("Unable to process request")]
        ELVAVEL_MS_CODE_BAD_REQUEST_PARAMETER = ELVAVEL_MS_CODE_BAD_REQUEST, // Alias support.

        // Feature must be marked as reusable to be returned via UNDO/RETURN request.
        [Resources.Note("Feature cannot be returned because it is not marked as reusable")]
        ELVAVEL_MS_CODE_RETURN_FEATURE_NOT_REUSABLE,
        
        // The server currently does not support features with an overdraft count.
        [Resources.Note("Server does not support features with an overdraft count")]
        ELVAVEL_MS_CODE_FEATURE_OVERDRAFT_NOT_SUPPORTED,

        // The server currently does not support features with a metered license model. 
        [Resources.Note("Server does not support features with a metered license model")]
        ELVAVEL_MS_CODE_FEATURE_METERED_NOT_SUPPORTED,

        // The server currently does not support station or feature registration.
        [Resources.Note("Requesting host is not registered on the license server")]
        ELVAVEL_MS_CODE_NOT_REGISTERED_ON_SERVER,

        // The server indicates that early return of served buffer features is not allowed.
        // Typically returned for the early return feature.	
        [Resources.Note("Served buffer features cannot be returned early.")]
        ELVAVEL_MS_CODE_EARLY_RETURN_NOT_ALLOWED,

        // Mode switching not allowed.
        [Resources.Note("Client cannot switch from use of served buffer to trusted storage and vice versa.")]
        ELVAVEL_MS_CODE_MODE_SWITCHING_NOT_ALLOWED,

        // Overage control flag is ON and the overage is detected for this host
        // in the license profile.
        [Resources.Note("Capability response rejected as it would cause overage and overage control is enabled.")]
        ELVAVEL_MS_CODE_CAP_RESPONSE_REJECTED_FOR_OVERAGE,

        // The host ID is marked as returned
        [Resources.Note("The host ID is marked as returned")]
        ELVAVEL_MS_CODE_HOST_RETURNED,

        // The number of copies requested in an express license request exceeds the
        // available number of copies for the activation ID and the server is configured 
        // *not* to allow the overfill behavior.
        [Resources.Note("Total activation ID copies requested exceeds entitled copies")]
        ELVAVEL_MS_CODE_ACTIVATION_ID_OVER_COMMITTED,
        [Resources.Note("Total activation ID copies requested exceeds entitled copies")]
        ELVAVEL_MS_CODE_RIGHTS_ID_OVER_COMMITTED = ELVAVEL_MS_CODE_ACTIVATION_ID_OVER_COMMITTED, // Alias support.

        // This error code is used to indicate that the copies available for an
        // activation ID cannot be increased from their current levels, due to 
        // an activation ID not being decreasable and therefore not permitting their
        // to supported a set number of copies.
        [Resources.Note("The activation ID specified cannot have its copies increased")]
        ELVAVEL_MS_CODE_ACTIVATION_ID_NO_INCREASE,
        [Resources.Note("The activation ID specified cannot have its copies increased")]
        ELVAVEL_MS_CODE_RIGHTS_ID_NO_INCREASE = ELVAVEL_MS_CODE_ACTIVATION_ID_NO_INCREASE, // Alias support.

        // This error code that indicates a client must have an expiration date because 
        // they are using activation IDs that have copies count > 0 and do not have the 
        // ability to be feature IDs.
        [Resources.Note("License Expiration Date not found for the specified activation ID")]
        ELVAVEL_MS_CODE_MISSING_FEATURE_EXPIRATION,

        // This error code indicates that the server is currently running in the environment 
        // tolerance interval.
        [Resources.Note("Server is currently running in environment tolerance interval")]
        ELVAVEL_MS_CODE_SERVER_ENVIRONMENT_TOLERANCE_INTERVAL,
    
        // This error code indicates that the server's environment tolerance 
        // interval has expired.
        [Resources.Note("Server's environment tolerance interval has expired")]
        ELVAVEL_MS_CODE_SERVER_ENVIRONMENT_TOLERANCE_INTERVAL_EXPIRED,
    
        // This error code indicates that a client is trying to generate meter usage 
        // buffers with a capability request for a feature that is not an allowable 
        // metered use case.
        [Resources.Note("Features with a metered license model are not supported in buffer licenses")]
        ELVAVEL_MS_CODE_FEATURE_METERED_TS_ONLY,

        // This error code indicates that a request for a reservation cannot be 
        // completed at this time due to the license server being busy.
        [Resources.Note("Server is currently busy processing reservations.")]
        ELVAVEL_MS_CODE_SERVER_BUSY_PROCESSING_RESERVATIONS,

        // This error code indicates that the server rejected the checkout of the feature 
        // requested by the client.  Back-office server deployment-specific license 
        // management policies rejected the client checkout request.
        [Resources.Note("Feature is not available due to a server checkout filter rejection")]
        ELVAVEL_MS_CODE_FEATURE_REJECTED_BY_CHECKOUT_FILTER,

        // This error code indicates that the server rejected the sending of the sent 
        // license to the client as a license response due to the trust status of the 
        // client being broken.
        [Resources.Note("Capability request rejected due to trust break")]
        ELVAVEL_MS_CODE_REQUEST_REJECTED_TRUST_BREAK,
        
        // This error code indicates that the server rejected the sending of a 
        // sync message because it contains an invalid Feature Fulfillment 
        // Entitlement ID.
        [Resources.Note("The back-office rejected the sync message because it contains invalid feature ids")]
        ELVAVEL_MS_CODE_INVALID_FEATURE_ID,

        // Binding break
        [Resources.Note("Binding break detected.")]
        ELVAVEL_MS_CODE_SERVER_BINDING_BREAK_DETECTED,
        // Binding grace period expired
        [Resources.Note("Server's grace period has expired.")]
        ELVAVEL_MS_CODE_SERVER_BINDING_GRACE_PERIOD_EXPIRED,
        // Clone suspect
        [Resources.Note("(No longer used)")]
        ELVAVEL_MS_CODE_CLONE_SUSPECT,

// tracking symbol for errors - Error code of a licensing request message.
[Resources.Note("Not licensed.")]
        ELVAVEL_MS_CODE_NOT_LICENSED,

    

        // This error code indicates that an attempt was made to override the expiration date on 
// add-on.
[Resources.Note("The expiration date override on add-on was ignored")]
        ELVAVEL_MS_CODE_ADDON_EXPIRATION_IGNORED,

        // Requestor ID is invalid
[Resources.Note("The Requestor ID is invalid")]
        ELVAVEL_MS_CODE_REQUESTOR_ID_INVALID,
         
        // Partial fulfillment granted
[Resources.Note("The activation ID copies requested were only partially fulfilled")]
        ELVAVEL_MS_CODE_ACTIVATION_ID_PARTIAL_FULFILL,

        // No error
[Resources.Note("No Error")]
        ELVAVEL_BOS_ERR_NONE = 0x4000,

        // FlxclientBOS error - internal server exception occurred
[Resources.Note("Internal FNC Server exception occurred")]
        ELVAVEL_BOS_ERR_SERVER_EXCEPTION,

        // FlxclientBOS error - internal server authorization failure occurred
[Resources.Note("FNC Server authorization error occurred")]
        ELVAVEL_BOS_ERR_SERVER_AUTH,

        // FlxclientBOS error - internal client profile update failure
[Resources.Note("FNC Server profile update error")]
        ELVAVEL_BOS_ERR_PROFILE_UPDATE,

        // FlxclientBOS error - internal server error from client perspective
[Resources.Note("FNC Server internal error occurred")]
        ELVAVEL_BOS_ERR_SERVER_INTERNAL,

        // FlxclientBOS error - invalid product
[Resources.Note("FNC Server invalid product error")]
        ELVAVEL_BOS_ERR_INVALID_PRODUCT,

        // FlxclientBOS error - invalid product version
[Resources.Note("FNC Server Invalid product version")]
        ELVAVEL_BOS_ERR_INVALID_VERSION,

        // FlxclientBOS error - generic error for internal clients
[Resources.Note("FNC Client Internal error")]
        ELVAVEL_BOS_ERR_CLIENT_INTERNAL,

        // FlxclientBOS error - generic error for communication to server
[Resources.Note("FNC Client Communcation error")]
        ELVAVEL_BOS_ERR_CLIENT_COMM,

        // FlxclientBOS error - generic installation failure
[Resources.Note("FNC Client General installation error")]
        ELVAVEL_BOS_ERR_CLIENT_INSTALL_FAIL,

        // FlxclientBOS error - generic installation cancellation
[Resources.Note("FNC Client Installation cancelled by user")]
        ELVAVEL_BOS_ERR_CLIENT_INSTALL_CANCEL,

        // FlxclientBOS error - client bad manifest file
[Resources.Note("FNC Client Manifest file parsing error")]
        ELVAVEL_BOS_ERR_CLIENT_BAD_MANIFEST,

        // FlxclientBOS error - bad signature on file download - overall
[Resources.Note("FNC Client Bad signature on downloaded file")]
        ELVAVEL_BOS_ERR_FILE_DOWNLOAD_BAD_SIGNATURE,

        // FlxclientBOS error - invalid language
[Resources.Note("FNC Server Invalid language")]
        ELVAVEL_BOS_ERR_INVALID_LANGUAGE
    }
}
