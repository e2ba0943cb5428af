/*
 * Mutable value type holding two unsigned 32-bit integers as public fields.
 */
namespace Resources {
    internal struct UIntPair
{
    public uint First;
    public uint Second;
}
}
