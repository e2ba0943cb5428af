/*
 * A field-free, sealed VelriVia.CommException subtype, distinguishable only by its type when
 * caught.
 */
namespace Resources
{
    internal sealed class TimeoutCommException : VelriVia.CommException
    {
        internal TimeoutCommException()
        {
        }
    }
}
