namespace Miratia.WISCE.Common.ICore
{
    /// <summary>
    /// Names of the topics the core publishes on
    /// </summary>
    public static class TopicType
    {
        public const string Progress = "Progress";
    }

    public static class TopicNames
    {
        public const string DeviceChanged = "DeviceChanged";
        public const string FieldTransfer = "FieldTransfer";
        public const string PortChanged = "PortChanged";
    }
}
