namespace Miratia.WISCE.AlgorithmPackager
{
    /// <summary>
    /// Message texts of the packager.
    /// </summary>
    public static class AlgorithmPackagerMessages
    {
        public const string guNoAccessAnnotation = "Field '{0}' has no access annotation.";
        public const string guInvalidAccessAnnotation = "Field '{0}': invalid access flag '{1}' in '{2}'; access annotation ignored.";
        public const string guDuplicateAccessFlag = "Field '{0}': access flag '{1}' given more than once.";
    }
}
