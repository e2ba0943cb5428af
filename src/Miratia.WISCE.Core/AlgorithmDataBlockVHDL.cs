using System;
using System.Text;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Algorithm information read from the text blocks of a VHDL register dump. A block holds
    /// the ASCII text "GUID;description;signal;value;sample;filter;filter type;data offset;xscript;extra".
    /// </summary>
    public partial class AlgorithmDataBlock
    {
        public string AlgorithmGUID { get; set; }
        public string Description { get; set; }
        public string SignalName { get; set; }
        public string AlgorithmValue { get; set; }
        public string AlgorithmSample { get; set; }
        public string AlgorithmFilter { get; set; }
        public string AlgorithmFilterType { get; set; }
        public uint DataOffset { get; set; }
        public string XScript { get; set; }
        public string Extra { get; set; }

        private AlgorithmDataBlock()
        {
        }

        /// <summary>
        /// Parses the algorithm information of a VHDL text block
        /// </summary>
        /// <returns>The algorithm data, or null if the text is no algorithm information</returns>
        public static AlgorithmDataBlock ParseISSDIString(byte[] buffer, Firmware firmware)
        {
            string[] parts = Encoding.ASCII.GetString(buffer).TrimEnd('\0').Split(';');
            Guid guid;
            uint offset;
            if (parts.Length < 10 || !Guid.TryParse(parts[0], out guid) || !UInt32.TryParse(parts[7], System.Globalization.NumberStyles.HexNumber, null, out offset))
                return null;

            AlgorithmDataBlock block = new AlgorithmDataBlock();
            block.AlgorithmGUID = parts[0];
            block.Description = parts[1];
            block.SignalName = parts[2];
            block.AlgorithmValue = parts[3];
            block.AlgorithmSample = parts[4];
            block.AlgorithmFilter = parts[5];
            block.AlgorithmFilterType = parts[6];
            block.DataOffset = offset;
            block.XScript = parts[8];
            block.Extra = parts[9];
            return block;
        }
    }
}
