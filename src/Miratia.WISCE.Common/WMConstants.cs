namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Shared text constants: the ID text of an object with no ID and the document modes of saved DTO files.
    /// </summary>
    public static class WMConstants
    {
        public const string ID_STRING_NONE = "ID_NONE";
        public const string WM_CORE_XML_SIGNATURE_MODE_STRING = "CORE";
        public const string WM_AI_XML_SIGNATURE_MODE_STRING = "AI";
        public const string WM_MICRO_XML_SIGNATURE_MODE_STRING = "MICRO";
    }
}
