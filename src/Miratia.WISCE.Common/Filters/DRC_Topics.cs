namespace Miratia.WISCE.Common.Filters
{
    /// <summary>
    /// The changes a DRC filter reports on its change topic.
    /// </summary>
    public enum DRC_Topics
    {
        SIGNAL_DETECT_MODE
    }
}
