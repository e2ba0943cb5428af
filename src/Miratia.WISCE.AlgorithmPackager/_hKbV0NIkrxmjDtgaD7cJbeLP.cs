/*
 * Declares two enums; each unassigned value defaults to its first member.
 */
namespace Miratia.WISCE.AlgorithmPackager
{
    public enum ReleaseVersion
    {
        INTERNAL,
        CUSTOMER
    }

    public enum ItemTypes
    {
        Empty,
        Unrecognized,
        Comment
    }
}
