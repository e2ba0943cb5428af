namespace Miratia.WISCE.AlgorithmPackager
{
    using System;
    using Miratia.WISCE.DTOs.Fields;

    /// <summary>
    /// Reads the read/write part of the "access" annotation (read,write,volatile).
    /// </summary>
    public static class ReadWriteAccessAnnotationParser
    {
        public const string ReadWriteAccessAnnotationKey = AccessAnnotationParser.AccessAnnotationKey;

        /// <summary>
        /// A missing annotation gives ReadWrite and false. An unknown flag is reported and gives
        /// ReadWrite and false.
        /// </summary>
        public static bool TryGetReadWriteAccessSpecification(string annotationValue, HeaderParserTypes.IMessageReporter reporter,
            out ReadWriteAccess access, out bool areLowerRateSettingsOnScalerPermitted)
        {
            access = ReadWriteAccess.ReadWrite;
            areLowerRateSettingsOnScalerPermitted = false;
            if (string.IsNullOrEmpty(annotationValue))
                return false;

            ReadWriteAccess flags = 0;
            foreach (string flag in annotationValue.Split(','))
            {
                switch (flag.Trim().ToLowerInvariant())
                {
                    case "read": flags |= ReadWriteAccess.Read; break;
                    case "write": flags |= ReadWriteAccess.Write; break;
                    case "volatile": case "": break;
                    default:
                        reporter.MessageReport("Unknown access flag '" + flag.Trim() + "' in '" + annotationValue + "'; read/write used.", HeaderParserTypes.ReportSeverity.WARNING);
                        return false;
                }
            }
            if (flags != 0)
                access = flags;
            return flags != 0;
        }
    }
}
