/*
 * A byte buffer with its used and allocated sizes, shared by reference between block reads and
 * writes.
 */
namespace Miratia.WISCE.Core.TextFiles
{
    public class CmdDataBlock
    {
        public byte[] data;
        public uint datalen;
        public uint allocated;

        public CmdDataBlock(CmdDataBlock other)
        {
            // Clones the buffer, so the copy changes independently; other.data must not be null.
            data = (byte[])other.data.Clone();
            datalen = other.datalen;
            allocated = other.allocated;
        }
        
        public CmdDataBlock(byte[] data, uint datalen, uint allocated)
        {
            this.data = data;
            this.datalen = datalen;
            this.allocated = allocated;
        }

        public static CmdDataBlock NoDataBlock()
        {
            return null;
        }
    }
}
