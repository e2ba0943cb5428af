namespace Miratia.Wisce.UI.Desktop
{
    /// <summary>
    /// The kinds of VSS filter the properties dialog accepts.
    /// </summary>
    public enum VssFilterType
    {
        Bandstop,
        Lowpass
    }
}
