using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Miratia.WISCE.Common
{
    public class StringUtils
    {
        #region Constants

        private const int CIRRUS_DEVICE_ID_INDEX_OF_FIRST_CHAR = 2; // 0 based
        private const int DEVICE_ID_LENGTH = 4;
        private const int MAX_CS_DEVICE_ID_LENGTH = CIRRUS_DEVICE_ID_INDEX_OF_FIRST_CHAR + DEVICE_ID_LENGTH;

        #endregion

        #region Statics
        private static readonly Dictionary<string, string> sm_deviceIDTranslations = new Dictionary<string, string> { { "L", "A" }, { "LX", "AB" }, { "BT", "DE" }, { "LV", "AC" } };
        #endregion


        public static string ToString(ulong value, DisplayFormat format)
        {
            return ToString(value, format, -1);
        }
        public static string ToString( ulong value, DisplayFormat format, int bitwidth )
        {
            string str = string.Empty;
            switch( format )
            {
                case DisplayFormat.DisplayHex:
                    str = string.Format(
                        ( ( bitwidth >= 0 ) ? "{0:X" + GetNumHexDigits( (uint)bitwidth ) + "}h" : "{0:X}h" ), value );
                    break;
                case DisplayFormat.DisplayBinary:
                    str = GenerateBinaryString( value, bitwidth );
                    break;
                case DisplayFormat.DisplayDecimal:
                default:
                    str = string.Format( "{0:D}", value );
                    break;
            }

            return str;
        }

        public static string GenerateBinaryString(ulong value, int bitwidth)
        {
            string str = "";
            int i;
            if (bitwidth > 0)
            {
                i = bitwidth - 1;
            }
            else
            {
                i = sizeof(ulong) * 8 - 1;
            }
            for (; i >= 0; --i)
            {
                ulong mask = 1UL << i;
                if ((value & mask) != 0)
                    str += "1";
                else if ((str.Length > 0 || i == 0) || bitwidth > 0)
                    str += "0";

                // Add '_' between nibbles
                if (str.Length > 0 && i > 0 && i % 4 == 0)
                {
                    str += "_";
                }
            }

            return str;
        }

        private static int GetNumHexDigits( uint bitwidth )
        {
            return (int)( ( bitwidth + 3 ) / 4 );
        }

        public static ulong ParseValue(string input)
        {
            return ParseValue( input, null );
        }

        public static ulong ParseValue(string input, DisplayFormat? parseFormat)
        {
            ulong value = 0;

            string debugInput = input;

            if( string.IsNullOrEmpty( input ) )
            {
                Logging.InternalError( "Nothing to parse from an empty string." );
                throw new ArgumentException( "Nothing to parse from a null/empty string." );
            }

            // Make the parse case insensitive.
            input = input.ToLower();

            if( null == parseFormat )
            {
                //if it has 0x or h or contains a,b,c,d,e or f, assume hex
                if( input.StartsWith( "0x" ) || input.EndsWith( "h" ) || -1 != input.ToLower().IndexOfAny( new char[] { 'a', 'b', 'c', 'd', 'e', 'f' } ) )
                    parseFormat = DisplayFormat.DisplayHex;
                else if( input.Contains( "_" ) )
                    parseFormat = DisplayFormat.DisplayBinary;
                else
                    parseFormat = DisplayFormat.DisplayDecimal;
            }

            // Default to decimal.
            string type;
            int radix;

            // Anything unexpected just processed as decimal.
            switch( parseFormat.Value )
            {
                case DisplayFormat.DisplayHex:
                    type = "hex";
                    radix = 16;
                    input = StripHexSpecifiers(input);
                    break;

                case DisplayFormat.DisplayBinary:
                    type = "binary";
                    radix = 2;
                    input = input.Replace( "_", "" );
                    break;

                case DisplayFormat.DisplayDecimal:
                default:
                    type = "decimal";
                    radix = 10;
                    break;
            }

            try
            {
                if( input.StartsWith( "-" ) )
                {
                    value = (ulong)Convert.ToInt64( input, radix );
                }
                else
                {
                    value = Convert.ToUInt64( input, radix );
                }
            }
            catch( Exception e )
            {
                Logging.InternalError( string.Format( "Failed to parse {0} value from '{1}': {2}", type, debugInput, e.ToString() ) );
                throw e;
            }
            return value;
        }

        public static bool TryParseValue(string input, out ulong parsedValue)
        {
            return TryParseValue( input, out parsedValue, null );
        }

        public static bool TryParseValue(string input, out ulong parsedValue, DisplayFormat? parseFormat)
        {
            bool result = true;
            parsedValue = 0;
            try
            {
                parsedValue = ParseValue( input, parseFormat );
            }
            catch
            {
                result = false;
            }
            return result;
        }

        public static bool ParseHex32(string value, out uint parsedValue)
        {
            bool bIsSuccess = false;
            parsedValue = 0;

            if( false == String.IsNullOrEmpty( value ) )
            {
                bIsSuccess = UInt32.TryParse( StringUtils.StripHexSpecifiers( value ), System.Globalization.NumberStyles.HexNumber, null, out parsedValue );
            }
            return bIsSuccess;
        }

        public static string StripHexSpecifiers(string value)
        {
            string strippedValue = value.Trim();

            if (strippedValue.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase))
            {
                // Remove leading 0x.
                strippedValue = strippedValue.Substring(2);
            }
            if (strippedValue.StartsWith("R", StringComparison.CurrentCultureIgnoreCase))
            {
                // Remove leading R.
                strippedValue = strippedValue.Substring(1);
            }

            if( strippedValue.EndsWith( "h", StringComparison.CurrentCultureIgnoreCase ) )
            {
                // Remove trailing h.
                strippedValue = strippedValue.Substring( 0, strippedValue.Length - 1 );
            }

            return strippedValue;
        }


        /// <summary>
        /// Get the device ID (WMxxxyd or CSxxxx). The X field is translated.
        /// Returns 0 if device string is empty or invalid.
        /// Device ID is the full ID including the X field.
        /// </summary>
        /// <param name="device"></param>
        /// <returns>Device ID as number. None hex (according to the WISCE specificiation) characters that are present in the device string invalidate it and a useful device ID is cannot be obtained.</returns>
        public static uint GetDeviceID(string device)
        {
            string deviceCharacterIgnore = string.Empty; // Ignore the fast character-based address in this source (used for consistent parsing)
            string deviceSuffixIgnore = string.Empty;

            return GetDeviceID( device, ref deviceCharacterIgnore, ref deviceSuffixIgnore, false );
        }

        /// <summary>
        /// Get the device ID (WMxxxyd or CSxxxx). The X field is not translated.
        /// Returns 0 if device string is empty or invalid.
        /// Device ID is the full ID including the X field.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public static uint GetDeviceIDRaw(string device)
        {
            string deviceCharacterIgnore = string.Empty; // Ignore the fast character-based address in this source (used for consistent parsing)
            string deviceSuffixIgnore = string.Empty;
            
            return GetDeviceID( device, ref deviceCharacterIgnore, ref deviceSuffixIgnore, true );
        }

        /// <summary>
        /// Get the device ID (WMxxxyd or CSxxxx). The original X field will not be translated if skipTranslation is set.
        /// Returns 0 if device string is empty or invalid.
        /// Where supplied, character and id reference variables are populated from parsed value.
        /// Device ID is the full ID including the X field.
        /// </summary>
        /// <example>
        /// BT1 would yield X of BT.
        /// </example>
        /// <param name="device">The given device ID to parse.</param>
        /// <param name="characterRef">Reference ID that the X character (or characters) are added to or set (or set to none if there is no character).</param>
        /// <param name="suffixRef">Reference ID that any suffix characters are added to or set (or set to none if there is no suffix).</param>
        /// <param name="skipTranslation">True if X field identifier translation should not be performed.</param>
        /// <returns>Device ID as number. None hex (according to the WISCE specificiation) characters that are present in the device string invalidate it and a useful device ID is cannot be obtained.</returns>
        public static uint GetDeviceID(string device, ref string characterRef, ref string suffixRef, bool skipTranslation)
        {
            uint deviceID = 0;

            if (false == string.IsNullOrEmpty(device))
            {
                string character = string.Empty;
                string suffix = string.Empty;

                string originalDevice;
                string deviceIDString = null;

                originalDevice = device;

                // WM
                if( device.StartsWith( "WM" ) )
                {
                    // Remove leading WM.
                    device = device.Substring( 2 );

                    // Now have id xxxyW, where W is a single character (if any chars) e.g. ABCDA or ABCDA . ignore stuff after a space

                    // Get the device ID (xxxyW).
                    deviceIDString = device;

                        if (deviceIDString.Length > DEVICE_ID_LENGTH)
                        {
                            // Extract extra stuff to the right if any.
                            string suffixString = deviceIDString.Substring(DEVICE_ID_LENGTH);

                            // Get device ID up to W.
                            deviceIDString = deviceIDString.Substring(0, DEVICE_ID_LENGTH);

                            // Get extra valid character if there.
                            if (1 == suffixString.Length)
                            {
                                character = suffixString;
                            }
                            else
                            {
                                // Look for a space followed by a valid character.
                                int spaceIndex = suffixString.IndexOf(" ");
                                if ((1 == spaceIndex))
                                {
                                    character = suffixString.Substring(0, 1);
                                    suffix = suffixString.Substring(spaceIndex + 1);
                                }
                                else
                                {
                                    suffix = suffixString.Trim();
                                }
                            }
                        }

                        if (string.Empty != character)
                        {
                            int x = character[0];
                            deviceIDString = x.ToString( "X" ) + deviceIDString;
                        }

                        if (null != characterRef)
                        {
                            // Supply the character.
                            characterRef = character;
                        }

                        if (null != suffixRef)
                        {
                            // Supply the suffix.
                            suffixRef = suffix;
                        }

                }
                // CS
                else if( device.StartsWith( "CS" ) )
                {
                    // Remove leading CS.
                    device = device.Substring( 2 );

                    int index = device.IndexOf(" ");

                    if( ( -1 != index ) && ( index < MAX_CS_DEVICE_ID_LENGTH ) )
                    {
                        suffix = device.Substring( index + 1, device.Length - ( index + 1 ) );
                        device = device.Substring( 0, index );
                    }

                    if( device.Length > MAX_CS_DEVICE_ID_LENGTH )
                    {
                        suffix = device.Substring( MAX_CS_DEVICE_ID_LENGTH ).Trim();
                        device = device.Substring( 0, MAX_CS_DEVICE_ID_LENGTH );
                    }
                    suffixRef = suffix;

                    deviceIDString = device;

                    // Device Format at this point is either:
                    // xxxx
                    // xxxxxxY 
                    
                    // Extract the X field and cater for translations if required.
                    int xIndexLength = device.Length - DEVICE_ID_LENGTH;

                    if( ( false == skipTranslation ) && ( xIndexLength > 0 ) )
                    {
                        string xField = device.Substring( CIRRUS_DEVICE_ID_INDEX_OF_FIRST_CHAR, xIndexLength );

                        // Cater for aliasing.
                        if( true == sm_deviceIDTranslations.ContainsKey( xField ) )
                        {
                            deviceIDString = device.Substring( 0, CIRRUS_DEVICE_ID_INDEX_OF_FIRST_CHAR )
                                           + sm_deviceIDTranslations[ xField ]
                                           + device.Substring( CIRRUS_DEVICE_ID_INDEX_OF_FIRST_CHAR + xIndexLength );
                        }
                    }
                    
                    // Remove all non-hex numbers from the synthesized deviceIDString.
                    string originalDeviceIDString = deviceIDString;
                    deviceIDString = Regex.Replace( originalDeviceIDString, "[^0-9a-fA-F]", "");
                    if( ( skipTranslation == false ) && ( originalDeviceIDString != deviceIDString ) )
                    {
                        // We've pruned out non-hex numbers from the synthesized ID. A remark is due because non-standard (non-alias) ID variations to try and work out what
                        // devices are being processed and might include suprising/dodgy chraracters that will be removed
                        Logging.Log( String.Format( "Removed non-hex character(s) stripped from device ID  \"{0}\" (originally \"{1}\") for parsing. Resulting device ID to be parsed: \"{2}\"", originalDeviceIDString, originalDevice, deviceIDString ) );
                    }
                }
                UInt32.TryParse( deviceIDString, System.Globalization.NumberStyles.HexNumber, null, out deviceID );
            }
            return deviceID;
        }

        /// <summary>
        /// Parse an ID string as hex and return a UInt32. No alteration is performed to the hex. If no ID string is supplied zero is returned.
        /// WISCE - CS and WM device prefixes are removed. Other features such as CS prepended 0x are removed if present.
        /// </summary>
        /// <param name="idString">The device ID to parse. No alteration is performed e.g. FF maintained as 0xFF rather than WMXX0000.</param>
        /// <returns>The ID as hex. If no ID string is supplied zero is returned.</returns>
        public static uint ParseSimpleID(string idString)
        {
            uint id = 0;

            if (false == string.IsNullOrEmpty( idString ))
            {
                string deviceIDString = idString;
                string[] styles = { "CS", "WM", "0x", "0X" };
                foreach( string style in styles )
                {
                    if( deviceIDString.StartsWith( style ) )
                    {
                        deviceIDString = deviceIDString.Substring( style.Length );
                        break;
                    }
                }

                UInt32.TryParse( deviceIDString, System.Globalization.NumberStyles.HexNumber, null, out id );            
            }
            return id;
        }
    }
}
