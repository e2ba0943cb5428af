namespace Miratia.WISCE.AlgorithmPackager
{
    using System;
    using Miratia.WISCE.Common;

    /// <summary>
    /// Reads the "visibility" annotation (User, System, Tuning, Private, FAE).
    /// </summary>
    public static class VisibilityAnnotationParser
    {
        public const string VisibilityAnnotationKey = "visibility";

        /// <summary>
        /// A missing annotation gives User; an unknown one is reported and gives User.
        /// </summary>
        public static VisibilityType GetUserVisibility(string annotationValue, HeaderParserTypes.IMessageReporter reporter)
        {
            VisibilityType visibility;
            if (string.IsNullOrEmpty(annotationValue))
                return VisibilityType.User;
            if (Enum.TryParse(annotationValue.Trim(), true, out visibility) && Enum.IsDefined(typeof(VisibilityType), visibility))
                return visibility;
            reporter.MessageReport("Unknown visibility '" + annotationValue + "'; User used.", HeaderParserTypes.ReportSeverity.WARNING);
            return VisibilityType.User;
        }
    }
}
