namespace KKAJMLGLIHJHGCIOALNOBIIKIFPHOFDGKCLK
{
    /// <summary>
    /// The protection runtime's set-up call that VssPropertiesControl makes after its licence check
    /// (like ProtectionRuntime.Loader.Initialize). This build carries no protection runtime, so there
    /// is nothing to set up.
    /// </summary>
    internal static class GAHEGJPFJGMEPNFOPHKLJEHBGJPMOGBCPHAN
    {
        internal static void SLV0fFIsptsZtjvFft17()
        {
        }
    }
}
