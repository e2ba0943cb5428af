namespace Resources
{
    /// <summary>
    /// Hands the resource strings their cached ResourceManager (ResourceStrings.ResourceManager).
    /// </summary>
    internal static class SingletonHolder13
    {
        internal static global::System.Resources.ResourceManager GetInstance()
        {
            return ResourceStrings.ResourceManager;
        }

        internal static global::System.Resources.ResourceManager GetResourceManager()
        {
            return ResourceStrings.ResourceManager;
        }
    }
}
