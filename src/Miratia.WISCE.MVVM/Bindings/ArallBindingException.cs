using System;

namespace Miratia.WISCE.MVVM.Bindings
{
    /// <summary>
    /// Exception thrown when a binding is set up or updated wrongly.
    /// </summary>
    public class ArallBindingException : Exception
    {
        public ArallBindingException(string message, Exception innerException = null)
            : base(message, innerException)
        { }
    }
}
