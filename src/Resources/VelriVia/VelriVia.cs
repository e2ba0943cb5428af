/*
 * Declares back-office error codes, a download status with a matching progress callback type, and
 * client error categories. All of them are enums or a delegate, with no logic. Most enum members
 * carry a Resources.Note attribute holding readable text for the value, but the DownloadStatus
 * members carry none. The callback returns one of the DownloadStatus members, which ties those two
 * types together.
 */
namespace VelriVia {
using System;

/// <summary>
/// Values run in two blocks: request and message errors from 0 to 33, then a second block from
/// 16384 up. Because ELVAVEL_BOS_ERR_MESSAGE_CORRUPTED is 0, a default or uninitialized
/// BackOfficeErrorCode reads as a corrupted message rather than as no error.
/// </summary>
public enum BackOfficeErrorCode {
	[Resources.Note(@"Corrupted binary message")]
	ELVAVEL_BOS_ERR_MESSAGE_CORRUPTED = 0,
	[Resources.Note(@"Message type missing from binary message")]
	ELVAVEL_BOS_ERR_MISSING_MESSAGE_TYPE = 1,
	[Resources.Note(@"Unexpected message type received")]
	ELVAVEL_BOS_ERR_BAD_MESSAGE_TYPE = 2,
	[Resources.Note(@"Message is missing the transaction ID (host ID)")]
	ELVAVEL_BOS_ERR_MISSING_TRANSACTION_ID = 3,
	[Resources.Note(@"Message is missing vendor name property")]
	ELVAVEL_BOS_ERR_MISSING_VENDOR = 4,
	/// <summary>
	/// Entries noted as no longer used (5, 6, 9 and 17) still hold their numbers. Since every
	/// member has an explicit value, deleting one leaves a gap instead of shifting the others, and
	/// an incoming 5 would then cast to an unnamed value.
	/// </summary>
	[Resources.Note(@"(No longer used)")]
	ELVAVEL_BOS_ERR_CONVERTING_LICENSE = 5,
	[Resources.Note(@"(No longer used)")]
	ELVAVEL_BOS_ERR_SIGNING_FAILED = 6,
	[Resources.Note(@"Signature didn't pass validation.")]
	ELVAVEL_BOS_ERR_SIGNATURE_INVALID = 7,
	[Resources.Note(@"Invalid host ID for sync message")]
	ELVAVEL_BOS_ERR_INVALID_TRANSACTION_ID = 8,
	[Resources.Note(@"(No longer used)")]
	ELVAVEL_BOS_ERR_PROCESSING_FULFILLMENT = 9,
	[Resources.Note(@"Unexpected exception while generating response")]
	ELVAVEL_BOS_ERR_GENERATING_RESPONSE = 10,
	[Resources.Note(@"Unknown publisher identity name")]
	ELVAVEL_BOS_ERR_UNKNOWN_IDENTITY = 11,
	[Resources.Note(@"The publisher name in the message is unknown")]
	ELVAVEL_BOS_ERR_UNKNOWN_VENDOR = 12,
	[Resources.Note(@"Back-office not licensed for use with FNE client")]
	ELVAVEL_BOS_ERR_BACKOFFICE_LICENSE_UNAVAILABLE = 13,
	[Resources.Note(@"Host type is not known to back-office")]
	ELVAVEL_BOS_ERR_UNKNOWN_HOST_TYPE = 14,
	[Resources.Note(@"Host type in request does not match back-office records for host")]
	ELVAVEL_BOS_ERR_MISMATCHED_HOST_TYPE = 15,
	[Resources.Note(@"Host ID type in request is not allowed for host type")]
	ELVAVEL_BOS_ERR_MISMATCHED_ID_TYPE = 16,
	[Resources.Note(@"(No longer used)")]
	ELVAVEL_BOS_ERR_MISMATCHED_VENDOR = 17,
	[Resources.Note(@"Host is on hold, unable to process requests")]
	ELVAVEL_BOS_ERR_DEVICE_ON_HOLD = 18,
	[Resources.Note(@"Request mismatched client vs. server")]
	ELVAVEL_BOS_ERR_MISMATCHED_DEVICE_TYPE = 19,
	[Resources.Note(@"Request missing expected UUID")]
	ELVAVEL_BOS_ERR_MISSING_UUID = 20,
	[Resources.Note(@"Request has mismatched UUID")]
	ELVAVEL_BOS_ERR_MISMATCHED_UUID = 21,
	[Resources.Note(@"Host's UUID does not match expected UUID for that host ID")]
	ELVAVEL_BOS_ERR_MISMATCHED_HOSTID_FOR_UUID = 22,
	[Resources.Note(@"Request has invalid content")]
	ELVAVEL_BOS_ERR_BAD_REQUEST = 23,
	[Resources.Note(@"Enterprise ID in request does not match back-office records for host")]
	ELVAVEL_BOS_ERR_MISMATCHED_ENTERPRISE_ID = 24,
	[Resources.Note(@"Host ID type in request is not supported")]
	ELVAVEL_BOS_ERR_UNSUPPORTED_ID_TYPE = 25,
	[Resources.Note(@"Host cannot switch between buffered and normal capability response")]
	ELVAVEL_BOS_ERR_MISMATCHED_RESPONSE_TYPE = 26,
	[Resources.Note(@"Back-office not configured to allow virtual hosts")]
	ELVAVEL_BOS_ERR_NO_VIRTUAL_HOSTS = 27,
	[Resources.Note(@"Back-office not licensed for FlexNet Emnedded support")]
	ELVAVEL_BOS_ERR_NOT_LICENSED = 28,
	[Resources.Note(@"SOFT breaking type should have a future date for bindingGracePeriodEnd")]
	ELVAVEL_BOS_ERR_NOT_FUTURE_DATE = 29,
	[Resources.Note(@"Existing server has mismatched backup host ID with incoming request")]
	ELVAVEL_BOS_ERR_MISMATCHED_BACKUP_HOST_ID = 30,
	[Resources.Note(@"Backup host ID same as primary")]
	ELVAVEL_BOS_ERR_BACKUP_HOST_ID_SAME_AS_PRIMARY = 31,
	[Resources.Note(@"Backup host ID must have same ID type as primary")]
	ELVAVEL_BOS_ERR_BACKUP_HOST_ID_NOT_SAME_TYPE_AS_PRIMARY = 32,
	[Resources.Note(@"Host entity already exists with same host ID as backup host")]
	ELVAVEL_BOS_ERR_BACKUP_HOST_ID_ALREADY_IN_USE = 33,
	/// <summary>
	/// No error is 16384, not 0, so success checks must compare against ELVAVEL_BOS_ERR_NONE. 16384
	/// equals 0x4000, and the codes after it count up by one to 16397.
	/// </summary>
	[Resources.Note(@"No Error")]
	ELVAVEL_BOS_ERR_NONE = 16384,
	[Resources.Note(@"Internal FNC Server exception occurred")]
	ELVAVEL_BOS_ERR_SERVER_EXCEPTION = 16385,
	[Resources.Note(@"FNC Server authorization error occurred")]
	ELVAVEL_BOS_ERR_SERVER_AUTH = 16386,
	[Resources.Note(@"FNC Server profile update error")]
	ELVAVEL_BOS_ERR_PROFILE_UPDATE = 16387,
	[Resources.Note(@"FNC Server internal error occurred")]
	ELVAVEL_BOS_ERR_SERVER_INTERNAL = 16388,
	[Resources.Note(@"FNC Server invalid product error")]
	ELVAVEL_BOS_ERR_INVALID_PRODUCT = 16389,
	[Resources.Note(@"FNC Server Invalid product version")]
	ELVAVEL_BOS_ERR_INVALID_VERSION = 16390,
	[Resources.Note(@"FNC Client Internal error")]
	ELVAVEL_BOS_ERR_CLIENT_INTERNAL = 16391,
	[Resources.Note(@"FNC Client Communcation error")]
	ELVAVEL_BOS_ERR_CLIENT_COMM = 16392,
	[Resources.Note(@"FNC Client General installation error")]
	ELVAVEL_BOS_ERR_CLIENT_INSTALL_FAIL = 16393,
	[Resources.Note(@"FNC Client Installation cancelled by user")]
	ELVAVEL_BOS_ERR_CLIENT_INSTALL_CANCEL = 16394,
	[Resources.Note(@"FNC Client Manifest file parsing error")]
	ELVAVEL_BOS_ERR_CLIENT_BAD_MANIFEST = 16395,
	[Resources.Note(@"FNC Client Bad signature on downloaded file")]
	ELVAVEL_BOS_ERR_FILE_DOWNLOAD_BAD_SIGNATURE = 16396,
	[Resources.Note(@"FNC Server Invalid language")]
	ELVAVEL_BOS_ERR_INVALID_LANGUAGE = 16397
};

/// <summary>
/// With no explicit values, CONTINUE is 0, ABORT is 1 and PURGE is 2, so a default DownloadStatus
/// is CONTINUE. Reordering the members would change those numbers.
/// </summary>
public enum DownloadStatus {
	CONTINUE,
	ABORT,
	PURGE
};

/// <summary>
/// Signature of the user provided callback for download.
/// </summary>
public delegate DownloadStatus DownloadStatusDelegate(long currentSize, long totalSize, System.Object userData, System.Exception exc);

/// <summary>
/// FlexNet Embedded client error messages can have one of the following categories assigned to them.
/// </summary>
public enum ErrorCategory {

	/// <summary>
	/// UNKNOWN is set to -1 so that 0 stays free for NONE. A default ErrorCategory is therefore
	/// NONE, and the int base allows the negative value.
	/// </summary>
	[Resources.Note(@"Unknown")]
	FLXERRCAT_UNKNOWN = -1,
	[Resources.Note(@"None")]
	FLXERRCAT_NONE = 0,
	[Resources.Note(@"Public")]
	FLXERRCAT_PUBLIC = 1,
	[Resources.Note(@"Internal")]
	FLXERRCAT_INTERNAL = 2,
	[Resources.Note(@"External")]
	FLXERRCAT_EXTERNAL = 3,
	[Resources.Note(@"Callout")]
	FLXERRCAT_CALLOUT = 4
};
}
