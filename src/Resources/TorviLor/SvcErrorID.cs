/*
 * Defines numbered service error codes from 0 to 8, each carrying a Resources.Note attribute with
 * short readable text.
 */
namespace TorviLor {
/// <summary>
/// The ushort base keeps each value within 0 to 65535, and zero alone means success.
/// </summary>
enum SvcErrorID : ushort {
	[Resources.Note(@"Success")]
	SVCEID_SUCCESS = 0,
	[Resources.Note(@"Failure")]
	SVCEID_FAILURE = 1,
	[Resources.Note(@"Badly formed protocol")]
	SVCEID_BADLY_FORMED_PROTOCOL = 2,
	[Resources.Note(@"Unexpected type")]
	SVCEID_UNEXPECTED_TYPE = 3,
	[Resources.Note(@"Bad type length")]
	SVCEID_BAD_TYPE_LENGTH = 4,
	[Resources.Note(@"Unknown function identifier")]
	SVCEID_UNKNOWN_FUNCTION_IDENTIFIER = 5,
	[Resources.Note(@"Unknown handle")]
	SVCEID_UNKNOWN_HANDLE = 6,
	[Resources.Note(@"Handle type mismatch")]
	SVCEID_HANDLE_TYPE_MISMATCH = 7,
	[Resources.Note(@"Internal handle error")]
	SVCEID_INTERNAL_HANDLE_ERROR = 8
};
}
