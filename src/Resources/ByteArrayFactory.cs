namespace Resources
{
    internal static class ByteArrayFactory
    {
        internal static byte[] CreateByteArray(int length)
        {
            return new byte[length];
        }
    }
}
