using Miratia.WISCE.Core;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.Fields;
using System.ComponentModel;
using Miratia.WISCE.Core.Licensing;

namespace Miratia.WISCE
{
    // This class exists mainly to collect up all the bits and pieces of formatting code used elsewhere, 
    // specifically to encode the formatting and assist with interpreting fields and registers.
    [LicenseProvider(typeof(WisceLicenseProvider))]
    public class WMFormat
    {
        static WMFormat()
        {
            // Throws LicenseException when no licence is granted, so the first call to any static
            // formatter throws TypeInitializationException.
            LicenseManager.Validate(typeof(WMFormat));
        }

        /// <summary>
        /// Shared core for the GetValueString overloads; showFieldName decides whether the field
        /// name appears before the value.
        /// </summary>
        private static string FormatFieldValue(DataElementDef elementDef, FieldTypeData fieldType, ulong value, bool showFieldName)
        {
            return null;
        }

        #region Formatting Data Fields

        /// <summary>
        /// Gets the string that must be displayed for a message when the user chooses to interpret its
        /// values.
        /// </summary>
        /// <param name="elementDef">Definition of data element describing interpreted value</param>
        /// <param name="value">data held (raw) in the element</param>
        /// <returns></returns>
        public static string GetValueString(DataElementDef elementDef, ulong value, bool showFieldName)
        {
            // Definition-based overload: the caller supplies the raw value, since a definition
            // holds no current value of its own.
            return null;
        }

        /// <summary>
        /// Gets the string that must be displayed for a message when the user chooses to interpret its
        /// values (with field name by default)
        /// </summary>
        /// <param name="elementDef">Definition of data element describing interpreted value</param>
        /// <param name="value">data held (raw) in the element</param>
        /// <returns></returns>
        public static string GetValueString(DataElementDef elementDef, ulong value)
        {
            // Same as the three-argument overload with showFieldName true.
            return null;
        }

        /// <summary>
        /// Gets the string that must be displayed for a message when the user chooses to interpret its
        /// values.
        /// </summary>
        /// <param name="element">data element describing interpreted value</param>
        /// <param name="value">data held (raw) in the element</param>
        /// <returns></returns>
        public static string GetValueString(DataElement element, ulong value, bool showFieldName)
        {
            // Element-based overload: value is passed explicitly and may differ from the value the
            // element holds.
            return null;
        }

        /// <summary>
        /// Gets the string that must be displayed for a message when the user chooses to interpret its
        /// values (with field name by default)
        /// </summary>
        /// <param name="element">data element describing interpreted value</param>
        /// <param name="value">data held (raw) in the element</param>
        /// <returns></returns>
        public static string GetValueString(DataElement element, ulong value)
        {
            // Same as the element overload with showFieldName true.
            return null;
        }

        /// <summary>
        /// Gets the string that must be displayed for a message when the user chooses to interpret its
        /// values (with field name by default, using the value held in the element)
        /// </summary>
        /// <param name="element">data element describing interpreted value</param>
        /// <returns></returns>
        public static string GetValueString(DataElement element)
        {
            // Uses the value currently held in the element rather than one passed in.
            return null;
        }
        /// <summary>
        /// returns the interpretation of the given fieldDef
        /// </summary>
        /// <param name="elementDef"></param>
        /// <returns>string containing the interpretation of this fieldDef</returns>
        public static string InterpretField(DataElementDef elementDef, ulong value, bool sessionIsInternal)
        {
            // sessionIsInternal selects whether internal-only detail may appear in the
            // interpretation.
            return null;
        }

        /// <summary>
        /// returns the interpretation of the field contained in the given DataElement
        /// </summary>
        /// <param name="element"></param>
        /// <returns>string containing the interpretation of this fieldDef</returns>
        public static string InterpretField(DataElement element)
        {
            return null;
        }

        /// <summary>
        /// returns the interpretation of the given registerDef
        /// </summary>
        /// <param name="elementDef"></param>
        /// <returns>string containing the interpretation of this registerDef</returns>
        public static string InterpretRegister(DataElementDef elementDef, ulong value, bool sessionIsInternal)
        {
            // Register counterpart of InterpretField; sessionIsInternal has the same meaning.
            return null;
        }

        /// <summary>
        /// returns the interpretation of the register contained in the given DataElement
        /// </summary>
        /// <param name="element"></param>
        /// <returns>string containing the interpretation of this registerDef</returns>
        public static string InterpretRegister(DataElement element)
        {
            return null;
        }
        
        /// <summary>
        /// Formats the given value in the given element, to produce a string that can be shown on the UI
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string FormatRegister(DataElement element, ulong value, bool useTab)
        {
            // useTab selects a tab separator, which keeps columns aligned when the text is pasted
            // into tab separated files.
            return null;
        }

        /// <summary>
        /// Formats the value held in the given element, 
        /// to produce a string that can be shown on the UI
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static string FormatRegister(DataElement element, bool useTab)
        {
            // Uses the element's own value; the other overload takes an explicit value.
            return null;
        }

        /// <summary>
        /// Format a register value for display to the user
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string FormatRegisterForDisplay(ulong value)
        {
            // No bit width is given, so the display width cannot follow the register size; use
            // FormatValueForDisplay when the width is known.
            return null;
        }

        /// <summary>
        /// Format a register value for display to the user with known bit width
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string FormatValueForDisplay(ulong value, uint bitwidth)
        {
            // The bit width sets how many digits are shown, e.g. a 16-bit value 0x34 shows as four
            // hex digits.
            return null;
        }
        
        /// <summary>
        /// Format a value for display to an external user (with known bit width)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="bitwidth"></param>
        /// <returns></returns>
        public static string FormatForDisplay(DisplayFormat format, ulong value, string prefix, uint bitwidth)
        {
            // For external users; prefix is placed before the formatted value and the format
            // selects the number base.
            return null;
        }

        /// <summary>
        /// remainder is passed by ref so the part not shown in the returned text is handed back to
        /// the caller.
        /// </summary>
        private static string FormatDouble(double value, ref double remainder)
        {
            return null;
        }
        #endregion

        public WMFormat()
        {
        }
    }
}
