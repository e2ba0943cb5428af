namespace Miratia.WISCE.DTOs.Filters
{
    /// <summary>
    /// Channels a filter works on.
    /// </summary>
    public enum Channels
    {
        Left,
        Right,
        Stereo,
    }

    /// <summary>
    /// Kinds of filter in a filter chain.
    /// </summary>
    public enum FilterTypes
    {
        Unknown,
        FIR,
        IIR,
        EQ,
        Notch,
        HighPass,
        LowPass,
        LowHighPass,
        Crossover,
    }
}
