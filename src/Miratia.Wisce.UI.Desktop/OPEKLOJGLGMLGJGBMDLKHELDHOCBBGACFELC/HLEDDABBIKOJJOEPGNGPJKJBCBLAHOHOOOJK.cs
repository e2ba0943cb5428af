namespace OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC
{
    /// <summary>
    /// The tamper guard the filter views and states call in their static constructors: it starts the guard,
    /// hashes the assembly's token with a per-class tag, and stalls. It is the program's one guard
    /// (Licensing.IntegrityGuard) under the name these classes use.
    /// </summary>
    internal static class HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK
    {
        internal static void JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO()
        {
            global::Licensing.IntegrityGuard.Initialize();
        }

        internal static string MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(string token, string tag)
        {
            return global::Licensing.IntegrityGuard.ComputeHash(token, tag);
        }

        internal static void ce4DmfsmSrOT856tDgfrkMb()
        {
            global::Licensing.IntegrityGuard.Halt();
        }
    }
}
