namespace Miratia.WISCE.DTOs.Fields
{
    /// <summary>
    /// What resets a bit field.
    /// </summary>
    public enum BitFieldResets
    {
        None,
        Hardware,
        Software,
        PowerOn,
    }
}
