namespace Miratia.WISCE.MVVM.Bindings
{
    /// <summary>
    /// Supplies placeholder arguments for method expressions used to describe bindings.
    /// </summary>
    public static class Arg
    {
        /// <summary>
        /// Returns a placeholder value of the given type.
        /// </summary>
        public static T Pass<T>()
        {
            // Only stands in for an argument inside an expression tree that is read, not run, so
            // the returned default is never used.
            return default(T);
        }
    }
}
