namespace Miratia.WISCE.AlgorithmPackager
{
    /// <summary>
    /// The "alias" annotation gives a field's short name.
    /// </summary>
    public static class AliasAnnotationParser
    {
        public const string AliasAnnotationKey = "alias";
    }
}
