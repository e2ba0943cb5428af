using System;
using System.Collections.Generic;
using System.Globalization;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.AlgorithmPackager
{
    /// <summary>
    /// Command line handling of the packager tools:
    /// input output [-comment text] [-errorcount] [-suppresswarnings] [-disableoverallcoefficients]
    /// [-algorithm name]... [-setting key=value]... [-format n] [-regionformat region=n]...
    /// </summary>
    public static class PackagerUtil
    {
        public const string CommentSwitch = "-comment";
        public const string ErrorCountSwitch = "-errorcount";
        public const string SuppressWarningsSwitch = "-suppresswarnings";
        public const string DisableOverallCoefficientsSwitch = "-disableoverallcoefficients";
        public const string AlgorithmSwitch = "-algorithm";
        public const string SettingSwitch = "-setting";
        public const string FormatSwitch = "-format";
        public const string RegionFormatSwitch = "-regionformat";

        /// <summary>
        /// Looks only for the error-count switch
        /// </summary>
        public static void HandleErrorCountArg(string[] args, out bool returnErrorCount)
        {
            returnErrorCount = Array.Exists(args, a => string.Equals(a, ErrorCountSwitch, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads all arguments; anything not understood is reported in warnings
        /// </summary>
        public static void HandleArgs(string[] args, out string input, out string output, out string comment,
            out bool returnErrorCount, out bool suppressWarnings, out bool disableOverallCoefficients,
            List<string> algorithmList, Dictionary<string, string> algorithmSettings,
            out byte firmwareFormat, out bool formatSpecified,
            Dictionary<DSPMemoryRegionType, byte> regionFormatOverrides, List<string> warnings)
        {
            input = output = comment = string.Empty;
            returnErrorCount = suppressWarnings = disableOverallCoefficients = formatSpecified = false;
            firmwareFormat = 0;

            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                string sw = arg.ToLowerInvariant();
                bool hasValue = i + 1 < args.Length;
                string[] pair;
                byte format;
                DSPMemoryRegionType region;

                if (sw == ErrorCountSwitch)
                    returnErrorCount = true;
                else if (sw == SuppressWarningsSwitch)
                    suppressWarnings = true;
                else if (sw == DisableOverallCoefficientsSwitch)
                    disableOverallCoefficients = true;
                else if (sw == CommentSwitch && hasValue)
                    comment = args[++i];
                else if (sw == AlgorithmSwitch && hasValue)
                    algorithmList.Add(args[++i]);
                else if (sw == SettingSwitch && hasValue)
                {
                    pair = args[++i].Split(new[] { '=' }, 2);
                    if (pair.Length == 2)
                        algorithmSettings[pair[0].Trim()] = pair[1].Trim();
                    else
                        warnings.Add("Setting '" + args[i] + "' is not of the form key=value; ignored.");
                }
                else if (sw == FormatSwitch && hasValue)
                {
                    if (TryParseFormat(args[++i], out firmwareFormat))
                        formatSpecified = true;
                    else
                        warnings.Add("Format '" + args[i] + "' is not a number from 0 to 255; ignored.");
                }
                else if (sw == RegionFormatSwitch && hasValue)
                {
                    pair = args[++i].Split(new[] { '=' }, 2);
                    if (pair.Length == 2 && Enum.TryParse(pair[0].Trim(), true, out region) && TryParseFormat(pair[1], out format))
                        regionFormatOverrides[region] = format;
                    else
                        warnings.Add("Region format '" + args[i] + "' is not of the form region=format; ignored.");
                }
                else if (arg.StartsWith("-"))
                    warnings.Add("Unknown or incomplete option '" + arg + "' ignored.");
                else if (input.Length == 0)
                    input = arg;
                else if (output.Length == 0)
                    output = arg;
                else
                    warnings.Add("Extra argument '" + arg + "' ignored.");
            }
        }

        /// <summary>
        /// Reads a format number, decimal or hex with a 0x prefix
        /// </summary>
        private static bool TryParseFormat(string text, out byte format)
        {
            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return byte.TryParse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out format);
            return byte.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out format);
        }
    }
}
