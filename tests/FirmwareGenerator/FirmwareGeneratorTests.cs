using System;
using System.Collections.Generic;
using System.IO;
using Miratia.WISCE.AlgorithmPackager;
using Miratia.WISCE.Common;
using Miratia.WISCE.Core;
using Miratia.WISCE.Tests.Core;
using Xunit;

namespace Miratia.WISCE.Tests.FirmwareGenerator
{
    public class FirmwareGeneratorTests
    {
        [Fact]
        public void WithoutALicenceTheToolSaysSoAndCountsTheError()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FirmwareGenerator.exe");
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            int result;
            try
            {
                result = AppDomain.CurrentDomain.ExecuteAssembly(exe, new[] { "in.vhd", "out.bin", "-errorcount" });
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("ERROR: Invalid licence.", output.ToString());
            Assert.Equal(1, result);
        }

        static string[] Parse(string[] args, List<string> warnings, out byte format)
        {
            string input, output, comment;
            bool errorCount, suppress, disable, specified;
            PackagerUtil.HandleArgs(args, out input, out output, out comment, out errorCount, out suppress, out disable,
                new List<string>(), new Dictionary<string, string>(), out format, out specified,
                new Dictionary<DSPMemoryRegionType, byte>(), warnings);
            return new[] { input, output, comment };
        }

        [Fact]
        public void ArgumentsAreReadAndAMissingOrBadOneIsReported()
        {
            List<string> warnings = new List<string>();
            byte format;
            string[] read = Parse(new[] { "fw.vhd", "-comment", "first build", "-format", "3" }, warnings, out format);
            Assert.Equal(new[] { "fw.vhd", "", "first build" }, read);
            Assert.Equal(3, format);
            Assert.Empty(warnings);

            // the output file is missing and the format is no number: Main counts "Incorrect number of arguments"
            Parse(new[] { "fw.vhd", "-format", "x" }, warnings, out format);
            Assert.Contains(warnings, w => w.StartsWith("Format 'x'"));
        }

        [Fact]
        public void AMissingInputFileMakesNoFirmware()
        {
            string folder = FirmwareTests.Inputs();
            string bin = Path.Combine(folder, "none.bin");
            using (Firmware firmware = new Firmware())
                Assert.ThrowsAny<Exception>(() => firmware.CreateFirmware(Path.Combine(folder, "missing.vhd"), bin, ""));
            Assert.False(File.Exists(bin));
        }
    }
}
