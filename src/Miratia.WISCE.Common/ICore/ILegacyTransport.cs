namespace Miratia.WISCE.Common.ICore
{
    /// <summary>
    /// A transport reached through a native session handle (the core's UserPreferences.TempTransport).
    /// </summary>
    public unsafe interface ILegacyTransport
    {
        void* GetSession { get; }
        bool IsInternal { get; set; }
    }
}
