namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Names and values of DSP locking.
    /// </summary>
    public static class Literals
    {
        public static class StaticLiterals
        {
            public const string kprogramW = "PM_W"; // program memory write access (bank region 0)
            public const string kprogramR = "PM_R"; // program memory read access (bank region 1)
        }

        public enum MpuRegiondefaultLockState : ulong
        {
            unlocked = 0
        }
    }
}
