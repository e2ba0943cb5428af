namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Kinds of error a DTO exception reports.
    /// </summary>
    public enum ErrorCode
    {
        None = 0,
        OverflowError,
    }
}
