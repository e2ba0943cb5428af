namespace Miratia.WISCE.AlgorithmPackager.HeaderParserTypes
{
    using System.Collections.Generic;
    using Miratia.WISCE.DTOs.Algorithms;

    /// <summary>
    /// Kind of a message tied to a place in a header.
    /// </summary>
    public enum MessageClass
    {
        emcPackagerWarning,
        emcPackagerError
    }

    public enum ReportSeverity
    {
        INFO,
        WARNING,
        ERROR
    }

    /// <summary>
    /// Receives the packager's messages.
    /// </summary>
    public interface IMessageReporter
    {
        void Report(MessageClass messageClass, string text, long line, long column, string file);

        void MessageReport(string text, ReportSeverity severity);
    }

    /// <summary>
    /// The DSP structures built from the headers, by struct name.
    /// </summary>
    public class StructDictionary : Dictionary<string, DSPStructureDef>
    {
    }
}
