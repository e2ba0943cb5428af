/*
 * Command-line tool that checks a licence, parses the command line and builds one binary firmware
 * file from an input file, optionally after generating algorithm headers. Main runs these steps in
 * order: licence check, argument parsing, path normalisation, core-type detection, optional header
 * parsing, then firmware creation with per-region format overrides. Each failure adds to one
 * running error count. That count becomes the exit code only when the error-count switch was
 * given; otherwise the tool returns 0. The private helpers print usage text, forward header-parser
 * progress to the console and check the licence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

using Miratia.WISCE.Common;
using Miratia.WISCE.Core;
using Miratia.WISCE.AlgorithmPackager;

namespace FirmwareGenerator
{
    /// <summary>
    /// Holds the entry point and the console callbacks that the header parser raises while it runs.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Increase commet length because algorithm compatibility string could be larger.
        /// Comment length increased from 40 to 160
        /// </summary>
        private static readonly int MaxCommentLength = 160;
        /// <summary>
        /// Creates an ALSA firmware file from a programmatically generated firmware file.
        /// </summary>
        /// <param name="args">@0 Programmatically generated firmware file
        ///                    @1 Filename to save ALSA format firmware to</param>
        /// <returns>Non-zero on an error</returns>
        static int Main(string[] args)
        {
            // Counts every error reported in this run, whether from arguments, a missing input,
            // header parsing or firmware creation.
            int errorCount = 0;

            // Set by argument parsing; when false, Main returns 0 even after errors.
            bool returnErrorCount = false;

            // The banner version is read from the file version of the running assembly.
            System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string version = versionInfo.FileVersion;

            char separator = Path.DirectorySeparatorChar;
            // Paths are later rewritten to use only the platform separator, so the opposite
            // character is needed for the replacement.
            char otherSeparator = (separator == '\\') ? '/' : '\\';

            WISCECore.UseNotificationThread = false; // If GUI ILB is present then application doesn't close automatically on exit otherwise

            Console.WriteLine("Firmware Generator Version {0:s}", version);
            Console.WriteLine(versionInfo.LegalCopyright);
            Console.WriteLine();

            //Check Licence
            Console.WriteLine("Checking licence...");

            // Nothing else runs without a valid licence, so an unlicensed run creates no output
            // file.
            if (CheckLicence())
            {
                // Asks for the company licensed for this specific tool first and falls back to the
                // general licence holder when that lookup gives "UNKNOWN".
                String company = Miratia.WISCE.Licence.LicenseManager.GetLicencedCompanyName("AlgorithmPackager");
                if ("UNKNOWN" == company)
                    company = Miratia.WISCE.Licence.LicenseManager.GetLicencedCompanyName();

                Console.WriteLine("Licensed to {0:s}", company);
                Console.WriteLine();

                Miratia.WISCE.Licence.LicenseManager.StoreEntitlementSettings();
            }
            else
            {
                errorCount += 1;
                Console.WriteLine("ERROR: Invalid licence.");
                Console.WriteLine("Please contact licensing@vendor.example to get a licence to use this tool.");

                // The full arguments are never parsed on this path, so only the error-count switch
                // is read to decide whether the exit code is 1 or 0.
                PackagerUtil.HandleErrorCountArg(args, out returnErrorCount);

                return returnErrorCount ? errorCount : 0;
            }

            String inputFile = String.Empty;
            String outputFile = String.Empty;

            String comment = String.Empty;
            bool suppressWarnings = false, disableOverallCoefficients = false;
            List<string> algorithmList = new List<string>();
            Dictionary<string, string> algorithmSettings = new Dictionary<string, string>();

            // Default to remaining at the version being tool expects, to avoid changes in firmware version propagating to system firmware
            // until we're ready now, without requiring the user to update their build files
            byte firmwareFormat = HeaderBlock.CurrentFormatVersion;

            // Default to default region format versions for each DSP core - we're only specifying override for the ones where
            // we need to do this
            bool formatSpecified = false;
            // Filled by argument parsing with memory region types mapped to the format version
            // requested for each; it stays empty when no region override is given.
            Dictionary<DSPMemoryRegionType, byte> regionFormatOverrides = new Dictionary<DSPMemoryRegionType, byte>();

            List<string> warnings = new List<string>();

            // The out parameters must be assigned here, so the defaults set above are replaced by
            // whatever the parser chooses. The list, dictionaries and warnings collection are
            // filled in place.
            PackagerUtil.HandleArgs(
                args,
                out inputFile,
                out outputFile,
                out comment,
                out returnErrorCount,
                out suppressWarnings,
                out disableOverallCoefficients,
                algorithmList,
                algorithmSettings,
                out firmwareFormat,
                out formatSpecified,
                regionFormatOverrides,
                warnings
                );

            foreach (string warning in warnings)
                Console.WriteLine("WARNING: {0:s}", warning);

            // Both paths are required; if either is missing, only usage is printed and no file is
            // touched.
            if (string.IsNullOrEmpty(inputFile) || string.IsNullOrEmpty(outputFile))
            {
                errorCount += 1;
                Console.WriteLine("ERROR: Incorrect number of arguments.");
                Console.WriteLine();
                PrintUsage();
            }
            else
            {
                // Trimming happens before the length check, so surrounding spaces do not count
                // toward the limit; a 170-character comment keeps its first 160 characters.
                comment = comment.Trim();
                if (comment.Length > MaxCommentLength)
                {
                    Console.WriteLine("WARNING: Comment exceeds maximum allowable length. It will be truncated.");
                    Console.WriteLine("");
                    comment = comment.Substring(0, MaxCommentLength);
                }

                // Accepts either separator style; on a '/' platform, "fw\\a.vhd" becomes
                // "fw/a.vhd", which the directory split below depends on.
                inputFile = inputFile.Replace(otherSeparator, separator);
                outputFile = outputFile.Replace(otherSeparator, separator);

                if (!File.Exists(inputFile))
                {
                    errorCount += 1;
                    Console.WriteLine("ERROR: Input file does not exist. Aborting generation.");
                    Console.WriteLine();
                }
                else
                {
                    Miratia.WM_RESULT result = Miratia.WM_RESULT.WM_SUCCESS;

                    string inputDirectory = Directory.GetCurrentDirectory();
                    string outputDirectory = inputDirectory;

                    // Everything before the last separator is the directory, so "fw/a.vhd" gives
                    // "fw". A bare file name keeps the current working directory.
                    if (-1 != inputFile.LastIndexOf(separator))
                    {
                        inputDirectory = inputFile.Substring(0, inputFile.LastIndexOf(separator));
                    }

                    if (-1 != outputFile.LastIndexOf(separator))
                    {
                        outputDirectory = outputFile.Substring(0, outputFile.LastIndexOf(separator));
                    }

                    // Expected core type from presence of VHDL files
                    DSPCoreType expectedCoreType;
                    Firmware.DetermineFirmwareCoreType(inputFile, out expectedCoreType);

                    // An explicit format switch always wins; otherwise the default comes from the
                    // detected core type.
                    if (!formatSpecified)
                        firmwareFormat = Firmware.GetDefaultFormatForCoreType(expectedCoreType);

                    // The algorithm header step runs only when wm_algorithm_id.h sits in the
                    // input's directory. An empty directory string means the bare file name, which
                    // resolves against the working directory.
                    bool hasAlgorithmFiles = File.Exists(String.IsNullOrEmpty(inputDirectory)
                       ? "wm_algorithm_id.h"
                       : inputDirectory + separator + "wm_algorithm_id.h");

                    if (hasAlgorithmFiles)
                    {
                        Console.WriteLine("\nDetected algorithm files.");
                        Console.WriteLine("Parsing...");

                        // Internal licences parse at the internal release level, all others at the
                        // customer level. The algorithm names and settings from the command line
                        // go to the parser.
                        HeaderParser HeaderParser = new HeaderParser(
                            Miratia.WISCE.Licence.LicenseManager.IsInternal ? ReleaseVersion.INTERNAL : ReleaseVersion.CUSTOMER,
                            algorithmList,
                            algorithmSettings);

                        HeaderParser.BaseDirectoryPath = inputDirectory;
                        HeaderParser.SuppressWarnings = suppressWarnings;
                        HeaderParser.FirmwareFormat = firmwareFormat;
                        // Progress and algorithm events are wired before the fill calls so that
                        // their output reaches the console.
                        HeaderParser.OnAddProgress += new HeaderParser.AddProgress(ReportProgress);
                        HeaderParser.OnAddAlgorithm += new HeaderParser.AddAlgorithm(ReportAlgorithm);
                        // Algorithm and firmware lists are filled before GenerateFromFiles, which
                        // processes every .h file in the input directory and writes into the
                        // output directory.
                        HeaderParser.FillAlgorithmList(inputDirectory);
                        HeaderParser.FillFirmwareList(inputDirectory);

                        String generatedOutput = String.Empty;
                        String[] headerFiles = Directory.GetFiles(inputDirectory, "*.h");
                        HeaderParser.GenerateFromFiles(outputDirectory, headerFiles, out generatedOutput);

                        // Header errors are counted but do not stop firmware creation below.
                        errorCount += HeaderParser.ErrorCount;
                    }

                    // This combination still builds, but only with a warning.
                    if (DSPCoreType.ADSP4Halo == expectedCoreType && HeaderBlock.FormatVersionALSAUpdates == firmwareFormat)
                    {
                        Console.WriteLine("WARNING: Generating non-production firmware file for a Halo Core DSP (format 0x{0:X})", firmwareFormat);
                        Console.WriteLine();
                    }

                    // The firmware is built with the resolved overall format; region overrides
                    // must go into its header before CreateFirmware runs.
                    Firmware firmware = new Firmware(firmwareFormat);

                    foreach (KeyValuePair<DSPMemoryRegionType, byte> kv in regionFormatOverrides)
                    {
                        byte FormatVersion = kv.Value;
                        DSPMemoryRegionType RegionType = kv.Key;

                        // An override equal to the overall format changes nothing and is skipped
                        // without a message.
                        if (FormatVersion != firmwareFormat)
                        {
                            // An override applies only when it is lower than the overall format,
                            // the overall format is at least FormatVersionALSAUpdates, and both
                            // the overall and override formats are below FormatVersionVendorID.
                            // Any other combination is reported and ignored.
                            if ((FormatVersion > firmwareFormat)
                                || (firmwareFormat < HeaderBlock.FormatVersionALSAUpdates)
                                || (firmwareFormat >= HeaderBlock.FormatVersionVendorID)
                                || (FormatVersion >= HeaderBlock.FormatVersionVendorID))
                            {
                                Console.WriteLine("WARNING: Specified override format 0x{0:X2} for {1} invalid with overall firmware format 0x{2:X2}; no override applied.", FormatVersion, RegionType.ToString(), firmwareFormat);
                            }
                            else
                            {
                                Console.WriteLine("Applying override format 0x{0:X2} for {1}", FormatVersion, RegionType.ToString());

                                firmware.Header.SetFormatOverride(RegionType, FormatVersion);
                            }
                        }
                    }

                    // Set before CreateFirmware, which reads it while writing the file.
                    firmware.DisableOverallCoefficients = disableOverallCoefficients;
                    result = firmware.CreateFirmware(inputFile, outputFile, comment);

                    // Any failure adds exactly one error; known result codes get a specific
                    // message, and any other code is printed as its result string.
                    if (result == Miratia.WM_RESULT.WM_SUCCESS)
                    {
                        Console.WriteLine("Successfully created {0:s}", outputFile);
                    }
                    else
                    {
                        errorCount += 1;

                        if (Miratia.WM_RESULT.WM_ERROR_FILE_NOT_FOUND == result)
                        {
                            Console.WriteLine("ERROR: Unable to find required VHDL files.");
                        }
                        else if (Miratia.WM_RESULT.WM_ERROR_INVALID_DATA == result)
                        {
                            Console.WriteLine("ERROR: Invalid VHDL files detected. Please Ensure only the VHDL files for the");
                            Console.WriteLine("       firmware are present in the folder containing {0:s}.", inputFile);
                        }
                        else if (Miratia.WM_RESULT.WM_ERROR_CAPABILITY == result)
                        {
                            Console.WriteLine("\nERROR: Unable to generate firmware (format: 0x{0:X2}) for core type. Minimum format version supported for a Halo Core DSP is 0x{1:X2}; maximum format version supported for ADSPx is 0x{2:X2}.", firmwareFormat, HeaderBlock.FormatVersionALSAUpdates, HeaderBlock.FormatVersionALSAUpdates);
                        }
                        else if (Miratia.WM_RESULT.WM_ERROR_WRONG_HEADER_REVISION == result)
                        {
                            Console.WriteLine("\nERROR: Mismatch detected: Firmware header specifies format 0x{0:X}, but data header specifies earlier API revision 0x{1:X} (expected API revision: 0x{2:X}).", firmware.Header.FormatVersion, firmware.Header.TargetRevision << 8, HeaderBlock.FormatVersionVendorID << 16);
                        }
                        else
                        {
                            Console.WriteLine("ERROR: Unable to create firmware. Error code: {0}", Miratia.WMResult.WMResultString(result));
                        }
                    }
                }
            }

            // Exit code 0 unless the error-count switch was given, in which case it is the total
            // number of errors, possibly 0.
            if (!returnErrorCount)
                return 0;

            return errorCount;
        }

        /// <summary>
        /// Prints the expected call form and one line per switch, taking switch names from
        /// PackagerUtil and the comment limit from MaxCommentLength.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PrintUsage()
        {
            Console.WriteLine("Usage: FirmwareGenerator <input .vhd|.qsys> <output .bin> [options]");
            Console.WriteLine("  The input's .map file must stand beside it; wm_algorithm_id.h beside it adds the algorithm headers.");
            Console.WriteLine("  {0} <text>               comment (up to {1} characters)", PackagerUtil.CommentSwitch, MaxCommentLength);
            Console.WriteLine("  {0}                   exit code is the number of errors", PackagerUtil.ErrorCountSwitch);
            Console.WriteLine("  {0}             suppress algorithm header warnings", PackagerUtil.SuppressWarningsSwitch);
            Console.WriteLine("  {0}   disable overall coefficient support", PackagerUtil.DisableOverallCoefficientsSwitch);
            Console.WriteLine("  {0} <name>             algorithm to package (repeatable)", PackagerUtil.AlgorithmSwitch);
            Console.WriteLine("  {0} <key>=<value>        algorithm setting (repeatable)", PackagerUtil.SettingSwitch);
            Console.WriteLine("  {0} <n>                   firmware format version (default: by core type)", PackagerUtil.FormatSwitch);
            Console.WriteLine("  {0} <region>=<n>    format override for one memory region (repeatable)", PackagerUtil.RegionFormatSwitch);
        }

        /// <summary>
        /// Handler for the parser's progress event; each message is written as its own console
        /// line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReportProgress(string text)
        {
            Console.WriteLine(text);
        }
        
        /// <summary>
        /// Handler for the parser's algorithm event; text "X" with values 16 and 255 prints "X
        /// (0x10, 0xFF)".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReportAlgorithm(string text, uint value1, uint value2)
        {
            Console.WriteLine("{0} (0x{1:X}, 0x{2:X})", text, value1, value2);
        }

        /// <summary>
        /// Loads the licence with a null argument, then decides only on the validity check, so the
        /// load call's return value does not affect the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckLicence()
        {
            Miratia.WISCE.Licence.LicenseManager.TryLoadLicense(null);
            return Miratia.WISCE.Licence.LicenseManager.IsLicenceValid();
        }
    }
}
