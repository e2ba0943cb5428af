namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Enumeration representing known DSP cores from Miratia.
    /// </summary>
    public enum DSPCoreType
    {
        /// <summary>
        /// No core.
        /// </summary>
        NONE = 0x00,
        /// <summary>
        /// No core (default target of a new firmware header).
        /// </summary>
        NULL = NONE,
        /// <summary>
        /// Core is an ADSP1.
        /// </summary>
        ADSP1 = 0x01,
        /// <summary>
        /// Core is an ADSP2.
        /// </summary>
        ADSP2 = 0x02,
        /// <summary>
        /// Core is a low-power ADSP2.
        /// </summary>
        ADSP2_lp = 0x03,
        /// <summary>
        /// Core is a M-Core (Halo family) device.
        /// </summary>
        Halo = 0x04,
        /// <summary>
        /// Core is an ADSP4 of the Halo family.
        /// </summary>
        ADSP4Halo = Halo,
        /// <summary>
        /// Core is an ADSP3.
        /// </summary>
        ADSP3 = 0x05,
        /// <summary>
        /// Core is an ADSP4.
        /// </summary>
        ADSP4 = 0x06,
        /// <summary>
        /// Core is the first revision (1.0) of the ADSP1.
        /// </summary>
        ADSP_1_0 = 0x08,
        // Core types of the device definition cores (DSPCoreDef)
        ADSP = 0x20,
        ADSP2I = 0x21,
        ADSP2TM = 0x22,
        ADSPTM3 = 0x23,
        ADSP21469 = 0x24,
        ADSPTM5 = 0x25,
        PGTTGJ_FFI = 0x26,
        MTRADSP = 0x27,
        PGTTDCT_ALU = 0x28,
        PGTTGJ_FFTE = 0x29,
        ACSELADSP = 0x2A,
        PGTTCIC_ASRC = 0x2B,
        NGEQADSP = 0x2C,
        FAADFFDSP = 0x2D,
        // Core types of the algorithm definitions (DSPAlgorithmDTO, DSPAlgorithmDef)
        DSP1 = 0x30,
        DSP2 = 0x31,
        DSP2PLUS = 0x32,
        DSP3 = 0x33,
        DSP3C = 0x34,
        Original = 0x40,
        Dolphin = 0x41,
        OxfordTiny2 = 0x0C,
        HiFi2 = 0x16,
        /// <summary>
        /// Core type is not known (i.e. not in xap location format).
        /// </summary>
        UnknownCore = -1,
        /// <summary>
        /// The core ID register holds a value that names no known core.
        /// </summary>
        UNDEFINED = 0xFE,
        /// <summary>
        /// The core type could not be read from the register dump.
        /// </summary>
        INVALID = 0xFF
    }

    /// <summary>
    /// This enum is used to set/get memory region
    /// </summary>
    /// <remarks>
    /// If you change these values you also need to change them in the ARM FW source files:
    /// At the moment this is only ...Braintree/utility/wm_IOCTL_defines.h
    /// </remarks>
    public enum DSPMemoryRegionType
    {
        //XAP format memory type encoding
        //Other memory space do not currently have any differences in X-format and are not listed below
        //ALL X-Format have the SM bit clear, and thus are in the range 0x0000 to 0x0FFF

        /// <summary>
        /// Absolute Address
        /// </summary>
        ABSADDR = 0xF000,
        /// <summary>
        /// Relative Layout
        /// </summary>
        RELADDR = 0xF100,
        /// <summary>
        /// ALGORITHM ID
        /// </summary>
        ALGORITHM = 0X00F2,
        /// <summary>
        /// NAME
        /// </summary>
        NAME = 0xFE00,
        /// <summary>
        /// TEXT
        /// </summary>
        TEXT = 0x00FF,
        /// <summary>
        /// Program Memory
        /// </summary>
        PM = 0x02,
        /// <summary>
        /// Data Memory
        /// </summary>
        DM = 0x03,
        /// <summary>
        /// Z Memory
        /// </summary>
        ZM = 0x04,
        /// <summary>
        /// X Memory
        /// </summary>
        XM = 0x05,
        /// <summary>
        /// Y Memory
        /// </summary>
        YM = 0x06,
        // Halo codes

        /// <summary>
        /// HALO DSP CORE XM_M BANK HIGH (when referring to UP24 packing only!)
        /// </summary>
        HALO_XM_UP24 = 0x05,// Halo treats upper XM_M bank as sharing the same section name as the 3 lower XM banks
        /// <summary>
        /// HALO DSP CORE YM_M BANK HIGH (when referring to UP24 packing only!)
        /// </summary>
        HALO_YM_UP24 = 0x06,// (not as a separate sub-bank under XM/YM).  And since we defined the first 7 XAP encodings i.e. XM/YM
        //at 5,6 we can't use those again for PM and XM. 

        /// <summary>
        /// HALO PM (materialises as relative address PM_P40 section names)
        /// </summary>
        HALO_PM_P40 = 0x10,
        /// <summary>
        /// HALO XM (materialises as relative address XM_P24 section names)
        /// </summary>
        HALO_XM_P24 = 0x11,
        /// <summary>
        /// HALO YM (materialises as relative address YM_P24 section names)
        /// </summary>
        HALO_YM_P24 = 0x12,
        /// <summary>
        /// XM_M bank  HIGH (only used for UP32 packing which has ordering in XM/YM non-standard)
        /// </summary>
        HALO_XM_UP32 = 0x21,//second bank (in parallel to usual bank 0) part of XM/YM blocks in UPX32 packing
        /// <summary>
        /// YM_M bank  HIGH (only used for UP32 packing which has ordering in XM/YM non-standard)
        /// </summary>
        HALO_YM_UP32 = 0x22,//second bank (in parallel to usual bank 0) part of XM/YM blocks in UPX32 packing

        //ODL type encoding

        /// <summary>
        /// ODL block type encoding  - Program Memory
        /// </summary>
        ODL_PM = 0x00,
        /// <summary>
        /// ODL block type encoding  - X Memory
        /// </summary>
        ODL_X = 0x01,
        /// <summary>
        /// ODL block type encoding  - Y Memory
        /// </summary>
        ODL_Y = 0x02,
        /// <summary>
        /// ODL block type encoding  - Z Memorymemory off specification
        /// </summary>
        ODL_Z = 0x03,
        /// <summary>
        /// ODL block type encoding  - I memory
        /// </summary>
        ODL_I = 0x06,

        /// <summary>
        /// ODL block type encoding  - Algorithm ID
        /// </summary>
        ODL_A = 0x08,

        /// <summary>
        /// ODL block type encoding  - Chip revision
        /// </summary>
        ODL_C = 0x0c,

        // Firmware image (.bin) regions: the header holds one size for each value below Invalid,
        // in this order, so these values are the file format.

        /// <summary>
        /// Register template of the firmware (register dump)
        /// </summary>
        Working = 0x00,
        /// <summary>
        /// Internal X and Y data memory
        /// </summary>
        DM_IM = 0x01,
        /// <summary>
        /// External X RAM
        /// </summary>
        ExternalRamX = 0x03,
        /// <summary>
        /// External Y RAM
        /// </summary>
        ExternalRamY = 0x04,
        /// <summary>
        /// Number of firmware image regions
        /// </summary>
        Invalid = 0x05,
        /// <summary>
        /// Data that belongs to no memory region
        /// </summary>
        LooseData = 0x06,
        /// <summary>
        /// Time record of the firmware image
        /// </summary>
        TimeStamp = 0x07,
        /// <summary>
        /// Audio interface peripheral address (vendor ID in the upper 16 bits)
        /// </summary>
        AudioIfacePeriphAddr = 0x08,

        // Memory regions of the device definition cores (DSPCoreDef)
        SYS_CONFIG = 0x100,
        PROGRAM = 0x101,
        DATA = 0x102,
        UMEM = 0x103,
        PMDATA = 0x104,
        BM = 0x105,
        EM = 0x106,
        // Algorithm configuration regions (DSPAlgorithmDTO)
        Control = 0x110,
        Performance = 0x111,
        Gain = 0x112,
        Auto = 0x113,
        Static = 0x114,
        Unknown = 0x115,
        // Algorithm regions (DSPAlgorithm, DSPAlgorithmDef)
        Program = 0x120,
        Data = 0x121,
        Coefficient = 0x122,
        Scratch = 0x123,
        PackedX = 0x124,
        PackedY = 0x125,
        ProgramPackedX = 0x126,
        ProgramX = 0x127,
        DataY = 0x128,
        DataUnifiedX = 0x129,
        DataParamX = 0x12A,
        ProgramParamY = 0x12B,
        /// <summary>
        /// The whole memory
        /// </summary>
        All = 0x1FF,

        /// <summary>
        /// Memory not allocated on DSP.
        /// </summary>
        UnknownRegion = -1
    }
}
