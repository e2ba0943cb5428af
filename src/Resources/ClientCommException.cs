/*
 * A sealed VelriVia.CommException subtype with no fields, so callers can tell it apart only by its
 * type.
 */
namespace Resources
{
    internal sealed class ClientCommException : VelriVia.CommException
    {
        internal ClientCommException()
        {
        }
    }
}
