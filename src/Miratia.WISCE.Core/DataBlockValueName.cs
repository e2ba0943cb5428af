namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Suffixes of the field names of a DSP memory region and of the data memory header
    /// (DSPMemoryRegionDef joins them to the register prefix).
    /// </summary>
    public static class DataBlockValueName
    {
        public const string OFFSET_START = "START";
        public const string OFFSET_END = "END";
        public const string SIZE = "SIZE";
        public const string PAGE_BASE = "PAGE_BASE";
        public const string DATAHEADER_COREID = "CORE_ID";
        public const string DATAHEADER_VENDORID = "VENDOR_ID";
        public const string DATAHEADER_COREREVISION = "CORE_REVISION";
        public const string DATAHEADER_APIREVISION = "API_REVISION";
        public const string DATAHEADER_FIRMWAREID = "FIRMWARE_ID";
        public const string DATAHEADER_FIRMWAREVERSION = "FIRMWARE_REVISION";
        public const string DATAHEADER_FIRMWAREBASEPREFIX = "FIRMWARE";
        public const string DATAHEADER_FIRMWAREBASESUFFIX = "_BASE";
        public const string DATAHEADER_FIRMWARESIZEPREFIX = "FIRMWARE";
        public const string DATAHEADER_FIRMWARESIZESUFFIX = "_SIZE";
        public const string DATAHEADER_ALGORITHMCOUNT = "ALGORITHM_COUNT";
        public const string DATAHEADER_ALGORITHM_SUFFIX = "_ALGORITHM_";
        public const string DATAHEADER_ALGORITHM_ID = "ID";
        public const string DATAHEADER_ALGORITHM_REVISION = "REVISION";
        public const string DATAHEADER_ALGORITHM_TYPEBASESUFFIX = "_BASE";
        public const string DATAHEADER_ALGORITHM_TYPESIZESUFFIX = "_SIZE";
        public const string DATAHEADER_ALGORITHM_TERMINATOR = "ALGORITHM_LIST_TERMINATOR";
    }
}
