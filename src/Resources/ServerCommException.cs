/*
 * A field-free, sealed VelriVia.CommException subtype, distinguishable only by its type when
 * caught.
 */
namespace Resources
{
    internal sealed class ServerCommException : VelriVia.CommException
    {
        internal ServerCommException()
        {
        }
    }
}
