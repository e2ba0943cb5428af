/*
 * Read-only view of an error: code, details, category, system value, report text, and location
 * with unit and hint.
 */
namespace Resources {
    internal interface IErrorInfo
{
    int Code { get; }
    string Details { get; }
    VelriVia.ErrorCategory Category { get; }
    int System { get; }
    string Report { get; }
    int Location { get; }
    ushort LocationUnit { get; }
    ushort LocationHint { get; }
    string ToString();
}
}
