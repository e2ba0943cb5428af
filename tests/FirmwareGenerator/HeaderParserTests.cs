using System.Collections.Generic;
using System.IO;
using Miratia.WISCE.AlgorithmPackager;
using Miratia.WISCE.AlgorithmPackager.HeaderParserTypes;
using Miratia.WISCE.Tests.Core;
using Xunit;

namespace Miratia.WISCE.Tests.FirmwareGenerator
{
    public class HeaderParserTests
    {
        const string AlgorithmIds = @"/* wm_algorithm_id.h - IDs of the algorithms in this firmware */
#ifndef WM_ALGORITHM_ID_H
#define WM_ALGORITHM_ID_H

#define WM_ALGORITHM_ID_GAIN        0xF001
#define WM_ALGORITHM_VERSION_GAIN   0x010200

#define WM_ALGORITHM_ID_LOWPASS     0xF002

#define MAX_CHANNELS                2

#endif
";

        const string GainHeader = @"#ifndef GAIN_H
#define GAIN_H

#define GAIN_TAPS   8
#define GAIN_STAGES (GAIN_TAPS/2)

/** Gain stage parameters of one channel. */
typedef struct _gain_channel
{
    // [[visibility=Tuning]]
    fix_t gain;                 // <[units=dB;alias=Gain;default=0x400000]
    S32 offset[MAX_CHANNELS];
    // [[]]
    U32 enable : 1;             // <[controltype=ReadOnly;access=read]
    U32 mode : 3;               // <[access=read,write,volatile]
    U32 coeffs[GAIN_TAPS];
} gain_channel;

/** Gain algorithm API. */
typedef struct _gain_api
{
    const U32 status;           // <[visibility=Private]
    gain_channel channels[MAX_CHANNELS];
    int24_t stages[GAIN_STAGES];
} gain_api;

#endif
";

        [Fact]
        public void AlgorithmHeadersBesideTheDumpGiveTheAlgorithmsAndTheirStructures()
        {
            string folder = FirmwareTests.Inputs();
            File.WriteAllText(Path.Combine(folder, "wm_algorithm_id.h"), AlgorithmIds);
            File.WriteAllText(Path.Combine(folder, "gain.h"), GainHeader);
            HeaderParser parser = new HeaderParser(ReleaseVersion.CUSTOMER, new List<string>(), new Dictionary<string, string>());
            parser.BaseDirectoryPath = folder;
            List<string> algorithms = new List<string>();
            List<string> progress = new List<string>();
            parser.OnAddAlgorithm += (name, id, version) => algorithms.Add(name + " " + id.ToString("X"));
            parser.OnAddProgress += text => progress.Add(text);
            parser.FillAlgorithmList(folder);
            parser.FillFirmwareList(folder);
            string generated;
            parser.GenerateFromFiles(folder, Directory.GetFiles(folder, "*.h"), out generated);

            Assert.Equal(new[] { "GAIN F001", "LOWPASS F002" }, algorithms);
            Assert.Equal(0, parser.ErrorCount);
            string xml = File.ReadAllText(Path.Combine(folder, "GAIN.xml"));
            Assert.Contains("gain_channel", xml);
            Assert.Contains("gain_api", xml);
            // a private field is left out of a customer release
            Assert.DoesNotContain("status", xml);
            Assert.Contains(progress, p => p.Contains("lowpass.h"));
        }

        [Fact]
        public void ASizeOrAnAnnotationItCannotReadIsAnError()
        {
            string folder = FirmwareTests.Inputs();
            File.WriteAllText(Path.Combine(folder, "wm_algorithm_id.h"), AlgorithmIds);
            File.WriteAllText(Path.Combine(folder, "gain.h"), GainHeader.Replace("offset[MAX_CHANNELS]", "offset[UNKNOWN_COUNT]"));
            HeaderParser parser = new HeaderParser(ReleaseVersion.CUSTOMER, new List<string>(), new Dictionary<string, string>());
            parser.BaseDirectoryPath = folder;
            parser.FillAlgorithmList(folder);
            string generated;
            parser.GenerateFromFiles(folder, Directory.GetFiles(folder, "*.h"), out generated);
            Assert.True(parser.ErrorCount > 0);
        }
    
        class Messages : IMessageReporter
        {
            public readonly List<string> Errors = new List<string>();

            public void Report(MessageClass messageClass, string text, long line, long column, string file)
            {
                Errors.Add(text);
            }

            public void MessageReport(string text, ReportSeverity severity)
            {
                Errors.Add(text);
            }
        }

        [Fact]
        public void ArrayCountsAddSubtractAndUseDefines()
        {
            DefineDictionary defines = new DefineDictionary();
            defines.HashedValues["N"] = 8;
            CountParser parser = new CountParser("test.h", new Messages());
            Assert.Equal(5, parser.ParseCount("2+3", defines));
            Assert.Equal(5, parser.ParseCount("8-3", defines));
            Assert.Equal(8, parser.ParseCount("N", defines));
            Assert.Equal(4, parser.ParseCount("N/2", defines));
            Assert.Equal(16, parser.ParseCount("0x10", defines));
        }
    }
}
