using System;

namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Marks which API layer a type belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class Scope : Attribute
    {
        public enum ScopeExtent
        {
            Common,
            CommonInterfaces
        }

        public Scope(ScopeExtent extent)
        {
            Extent = extent;
        }

        public ScopeExtent Extent { get; private set; }
    }
}
