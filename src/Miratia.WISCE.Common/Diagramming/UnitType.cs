namespace Miratia.WISCE.Common.Diagramming
{
    /// <summary>
    /// Unit of a diagram location.
    /// </summary>
    public enum UnitType
    {
        Unknown = 0,
        Centimetre = 1,
    }
}
