/*
 * Shared enums for filter kinds, memory region layouts, logging levels, communication protocols,
 * transport types and register display. Most are plain value lists; WM_COMMS_PROTOCOL and
 * DisplayFormat give some values more than one name, and WM_TRANSPORT_TYPE uses single-bit values.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Common
{ 
    /// <summary>
    /// Real filter kinds sit below 100, composite kinds start at MultiFilterBase (100) and pseudo
    /// filters at PseudoFilterBase (200), so a range check on the int value separates the groups;
    /// for example MeasuredResponse is 200 + 1 = 201.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public enum WMFilterType : int
    {
        UnknownFilter = 0,
        FIRFilter = 1,
        IIRFilter = 2,
        EQFilter = 3,
        NotchFilter = 4,
        HighPassFilter = 5,
        RetuneFilter = 6,
        HDBassFilter = 7,
        VSSFilter = 8,
        LowHighPassFilter = 9,
        DF1Filter = 10,
        Surround3DFilter = 11,
        MBCFilter = 12,
        CrossoverFilter = 13,
        BeatsFilter = 14,
        ToneControlFilter = 15,
        SoundStageFilter = 50,

        MultiFilterBase = 100,
        CascadeFilter = MultiFilterBase + 0,
        FilterSet = MultiFilterBase + 1,

        PseudoFilterBase = 200,
        SignalFilter = PseudoFilterBase + 0,
        MeasuredResponse = PseudoFilterBase + 1
    }

    /// <summary>
    /// Only the first four members are numbered and the rest count on, so
    /// HALO_UP32_REGION_16BIT_DATA is 4, HALO_P24_REGION_48BIT_DATA is 12 and UNDEFINED is 13.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public enum HALOTypes
	{
		HALO_UP24_REGION_16BIT_DATA = 0,
		HALO_UP24_REGION_32BIT_DATA = 1,
		HALO_UP24_REGION_48BIT_DATA = 2,
		HALO_UP32_REGION_4BIT_DATA = 3,
		HALO_UP32_REGION_16BIT_DATA,
		HALO_UP32_REGION_24BIT_DATA,
		HALO_UP32_REGION_32BIT_DATA,
		HALO_UP32_REGION_48BIT_DATA,
		HALO_P24_REGION_4BIT_DATA,
		HALO_P24_REGION_16BIT_DATA,
		HALO_P24_REGION_24BIT_DATA,
		HALO_P24_REGION_32BIT_DATA,
		HALO_P24_REGION_48BIT_DATA,

		UNDEFINED,
	};

    /// <summary>
    /// Values rise from MsgOff 0 to MsgInfo 3, so levels can be compared numerically.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public enum USBLoggingLevel
	{
		MsgOff =0,
		MsgErr = 1,
		MsgWarn = 2,
		MsgInfo = 3
	};

    /// <summary>
    /// Several names share a value: P_SPI is 5, the 9BIT and RW two-wire names are both 3,
    /// P_I2C_TRUE_16BIT and P_SMBUS_16BIT are 4, P_I2C_TRUE_8BIT and P_SMBUS_8BIT are 14, and
    /// P_82XX and P_819x are 7. Equal names cannot be told apart at run time, and a switch may list
    /// only one of them.
    /// </summary>
    public enum WM_COMMS_PROTOCOL
	{
		P_SPI_9BIT = 5,
		P_SPI = P_SPI_9BIT,
		P_SPI_8BIT_3WIRE = 13,
		P_SPI_8BIT_4TH_WIRE = 12,
		P_SPI_8BIT = P_SPI_8BIT_4TH_WIRE,
		P_SPI_16BIT_3WIRE = 8,
		P_SPI_16BIT_4TH_WIRE = 2,
		P_SPI_16BIT = P_SPI_16BIT_4TH_WIRE,
		P_SPI_CSB_LOW = 9,
		P_WM1697 = 10,
        P_2WIREMIRATIA_9BIT = 3,
        P_2WIREMIRATIA_16BIT = 1,
        P_2WIREMIRATIA_RW = 3,
        P_2WIRE_9WRITE_8READ = 6,
		P_I2C_TRUE_8BIT = 14,
		P_I2C_TRUE_16BIT = 4,
		P_SMBUS_16BIT = 4,
		P_SMBUS_8BIT = 14,
		P_AC97 = 0,
		P_DIRECTMCU = 11,
        P_FW_CONTROL = 15,
        P_82XX = 7,
        P_819x = 7,
		P_SPI_16IX_8DAT_3WIRE = 17,
        P_SPI_16IX_8DAT_4WIRE = 18,
        P_SPI_16IX_16DAT_3WIRE = 19,
        P_SPI_16IX_16DAT_4WIRE = 20,
		P_FW_AUX_I2C8BIT = 26,
		P_FW_AUX_I2C16BIT = 16,
		P_SMBUS_16INX_8DAT = 21,
		P_SMBUS_16INX_32DAT = 22,
		P_SMBUS_16INX_16DAT = 23,
		P_HDA = 24,
		P_82XX_6BIT_INX = 25,
		P_SMBUS_32INX_16DAT = 27,
		P_SPI_32IX_16DAT_4WIRE = 28,
		P_SMBUS_32INX_32DAT = 29,
		P_SPI_32IX_32DAT_4WIRE = 30,
        P_FW_CONTROL2 = 31,
		P_SMBUS_MSA_24INX_8DAT = 32,
        P_SMBUS_MSA_24INX_16DAT = 33,
        P_SMBUS_MSA_24INX_24DAT = 34,
        P_SMBUS_MSA_24INX_32DAT = 35,

        P_FW_CONTROL3 = 47,
		P_SPI_BURNWINE = 48,
        P_SMBUS_8BIT_CS2000 = 49,
        P_SOUNDWIRE = 50,

		P_SMBUS_32INX_8DAT = 51,
		P_SPI_32IX_8DAT_4WIRE = 52,
		P_SPI_32IX_8DAT_32PAD_4WIRE = 53,
	    P_SPI_32IX_32DAT_32PAD_4WIRE = 54,

		/// <summary>
		/// P_MAX equals P_FW_CONTROL4 (63), while P_UNKNOWN is the alias P_SPI2 at 0xffff, above
		/// P_MAX, so a check against P_MAX leaves P_UNKNOWN out.
		/// </summary>
		P_FW_CONTROL4 = 63,
		P_MAX = P_FW_CONTROL4,

		P_SPI2 = 0xffff,
		P_UNKNOWN = P_SPI2
	}

    /// <summary>
    /// Apart from WM_PORT_UNKNOWN (0), each value is a distinct single bit (0x400, for example, is
    /// bit 10), so several can be combined with | into one mask.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public enum WM_TRANSPORT_TYPE
    {
        WM_PORT_UNKNOWN = 0,
        WM_PORT_STANDALONE = 0x1,
        WM_PORT_DRIVER = 0x2,
        WM_PORT_USB = 0x4,
        WM_PORT_LPT0 = 0x10,
        WM_PORT_LPT1 = 0x20,
        WM_PORT_LPT2 = 0x40,
        WM_PORT_STIMULUS_FILE = 0x100,
        WM_PORT_TCPIP = 0x200,
        WM_PORT_AARDVARK = 0x400,
        WM_PORT_FUSB_BOX = 0x1000,
        WM_PORT_PROMIRA = 0x2000,
        WM_PORT_SOUNDWIRE = 0x4000
    }

    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public enum NameAlignment
    {
        Left,
        Right
    }

    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public enum RowHeightSize
    {
        Small,
        Large
    }

    /// <summary>
    /// UNKNOWN is 0, so a default FieldTypes value reads as UNKNOWN.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
	public enum FieldTypes
    {
        UNKNOWN,
        BitField,
        Hex,
        Decimal,
        Enumerated,
        Binary,
        Fixed,
        SetBit,
        ClearBit,
        UpdateBit,
        Scaled,
        Exponential,
        Power2,
        Compound,
        Value,
        VARIABLE,
    }

    /// <summary>
    /// Explicit values 0 to 5, with Unknown last at 5.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public enum VisibilityType
    {
        User = 0,
        System = 1,
        Tuning = 2,
        Private = 3,
        FAE = 4,
        Unknown = 5,
    }

    /// <summary>
    /// Description attributes hold each format's text, read through reflection; LastDisplayFormat
    /// (2) and LastRegDisplay (1) are aliases of DisplayBinary and DisplayDecimal, hidden from
    /// property grids by Browsable(false).
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public enum DisplayFormat
    {
        [System.ComponentModel.Description("Hex Format (e.g. '1Ah')")]DisplayHex = 0,  //!< Display style Hex
        [System.ComponentModel.Description("Decimal Format (e.g. '26')")]DisplayDecimal = DisplayHex + 1,  //!< Display style Decimal
        [System.ComponentModel.Description("Binary Format (e.g. '1_1010')")]DisplayBinary = DisplayDecimal + 1,//!< Display style Binary

        [System.ComponentModel.Browsable(false), System.ComponentModel.Description("Binary Format (e.g. '1_1010')")]LastDisplayFormat = DisplayBinary,//!< Display style Binary
        [System.ComponentModel.Browsable(false), System.ComponentModel.Description("Decimal Format (e.g. '26')")]LastRegDisplay = DisplayDecimal //!< Display style Decimal
    }
}
