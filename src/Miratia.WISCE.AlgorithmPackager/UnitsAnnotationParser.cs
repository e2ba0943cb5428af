namespace Miratia.WISCE.AlgorithmPackager
{
    /// <summary>
    /// Reads the "units" annotation of a field (e.g. units=dB).
    /// </summary>
    public static class UnitsAnnotationParser
    {
        public const string UnitsAnnotationKey = "units";

        /// <summary>
        /// Gives the units text, or null with false when the field has none.
        /// </summary>
        public static bool TryTranslateUnitsFromAttribute(string annotationValue, HeaderParserTypes.IMessageReporter reporter, string fieldName, out string units)
        {
            units = string.IsNullOrEmpty(annotationValue) ? null : annotationValue.Trim();
            return units != null;
        }
    }
}
