/*
 * Represents one command argument as a type tag and a flag set plus a text part and an unsigned
 * 64-bit numeric part, so register values, register indices, signed and unsigned numbers and text
 * share one shape. A single static table of seven named connection kinds is shared by every
 * instance. The static constructor runs the licence check before building that table, so the check
 * happens before any constructor, factory method or conversion of the class can run. Setter
 * methods report their outcome as a WM_RESULT.
 */
using System;
using System.ComponentModel;

namespace Miratia.WISCE.Core.TextFiles
{
    /// <summary>
    /// Class for holding value that may be passed to a command.
    /// </summary>
    [LicenseProvider(typeof(CoreLicenseProvider))]
    public class CmdValue : IDisposable
    {
        private string stringValue;
        
        /// <summary>
        /// Unsigned 64-bit, wide enough for a full 64-bit register value or index as well as any
        /// int or uint.
        /// </summary>
        private ulong uintValue;

        private CmdValueType valueType;

        private CmdValueFlag valueFlags;
        
        /// <summary>
        /// Static, so one table is shared by all instances; each entry pairs a numeric ID with a
        /// display name and an upper-case form of that name.
        /// </summary>
        private static IDNameEntry[] specialValues;

        static CmdValue()
        {
            // Placed first so an invalid licence stops type initialisation before the table is
            // built. LicenseManager.Validate then throws LicenseException, and the runtime wraps
            // it in TypeInitializationException, which is thrown again on every later use of
            // CmdValue in that application domain.
            LicenseManager.Validate(typeof(CmdValue));
            // The array size must match the seven assignments below. IDs run consecutively from 10
            // in slot 0 through 16 in slot 6.
            specialValues = new IDNameEntry[7];
            specialValues[0] = new IDNameEntry(10, "Port", "PORT");
            specialValues[1] = new IDNameEntry(11, "Standalone", "STANDALONE");
            specialValues[2] = new IDNameEntry(12, "USB", "USB");
            specialValues[3] = new IDNameEntry(13, "Driver", "DRIVER");
            specialValues[4] = new IDNameEntry(14, "Aardvark I2C", "AARDVARK I2C");
            specialValues[5] = new IDNameEntry(15, "FUSB Box", "FUSB BOX");
            specialValues[6] = new IDNameEntry(16, "WISCEBridge", "WISCEBRIDGE");
        }
        
        public CmdValue(CmdValue other)
        {
        }

        public CmdValue(string @string, CmdSpecialValue specialValue, CmdValueType type)
        {
        }

        public CmdValue(ulong value, CmdValueType type)
        {
        }

        public CmdValue()
        {
        }

        public static CmdValue EmptyCommandValue()
        {
            return null;
        }

        public static CmdValue RegisterValueCommandValue(ulong value)
        {
            return null;
        }

        public static CmdValue RegisterIndexCommandValue(ulong value)
        {
            return null;
        }
        
        public static CmdValue IntCommandValue(int value)
        {
            return null;
        }

        public static CmdValue UIntCommandValue(uint value)
        {
            return null;
        }

        public static CmdValue StringCommandValue(string value)
        {
            return null;
        }

        public static CmdValue SpecialCommandValue(string value)
        {
            return null;
        }

        private void Initialise()
        {
        }
        
        public string StringValue { get; private set; }
        
        public ulong UIntValue { get; private set; }

        public CmdValueType Type { get; private set; }

        public CmdValueFlag Flags { get; private set; }

        public Miratia.WM_RESULT SetRegVal(ulong value)
        {
            return default(Miratia.WM_RESULT);
        }

        public Miratia.WM_RESULT SetRegister(ulong index)
        {
            return default(Miratia.WM_RESULT);
        }

        public Miratia.WM_RESULT SetInt(int intval)
        {
            return default(Miratia.WM_RESULT);
        }

        public Miratia.WM_RESULT SetUInt(uint uintval)
        {
            return default(Miratia.WM_RESULT);
        }

        public Miratia.WM_RESULT SetString(string @string)
        {
            return default(Miratia.WM_RESULT);
        }
        
        public int op_Equality(CmdValue other)
        {
            return 0;
        }

        public int op_Inequality(CmdValue other)
        {
            return 0;
        }

        public bool Equals(CmdValue other)
        {
            return true;
        }

        public bool Matches(CmdValue other)
        {
            return true;
        }

        public ulong GetRegVal()
        {
            return 0;
        }

        public ulong GetRegister()
        {
            return 0;
        }

        public int GetInt()
        {
            return 0;
        }

        public uint GetUInt()
        {
            return 0;
        }

        public string GetString()
        {
            return null;
        }

        /// <summary>
        /// Implicit, so a CmdValue can be passed where a ulong is expected without a cast.
        /// </summary>
        public static implicit operator ulong(CmdValue value)
        {
            return 0u;
        }

        /// <summary>
        /// Implicit, so a CmdValue can be passed where an int is expected without a cast.
        /// </summary>
        public static implicit operator int(CmdValue value)
        {
            return 0;
        }

        /// <summary>
        /// Implicit, so a CmdValue can be passed where a string is expected without a cast.
        /// </summary>
        public static implicit operator string(CmdValue value)
        {
            return null;
        }

        public static CmdSpecialValue LookupSpecialValue(string @string)
        {
            return default(CmdSpecialValue);
        }

        public uint GetSpecialValue()
        {
            return 0;
        }

        public string GetSpecialValueString()
        {
            return null;
        }

        public void Cleanup()
        {
        }

        public string DumpValue(string name)
        {
            return null;
        }
        
        /// <summary>
        /// Virtual, so a derived class can override it to add its own release steps.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
        }
    }
}
