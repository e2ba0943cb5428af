using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Miratia.WISCE.Common;
using Miratia.WISCE.Plugins;
using System.IO;

namespace Miratia.WISCE.Core
{
	[LicenseProvider(typeof(Miratia.WISCE.Core.Licence))]
	// Class to represent a block of hardware data, either loaded from file, or used for outputting to files
    public class DataBlock : IDisposable
    {
        protected MemoryRegion m_memoryRegion = null;
		protected Firmware m_firmware = null;
		protected DSPMemoryRegionType m_regionType;
		protected uint m_startOffset = 0;

		protected List<byte> m_data = new List<byte>();

        // Load a data block from a file
        public DataBlock(Firmware firmware, BinaryReader reader)
        {
			// The firmware argument is stored so FirmwareFile reports the source firmware.
			m_firmware = firmware;
			ReadFromFile(reader);
        }

		public DataBlock(Firmware firmware, string text)
		{
		}

		public DataBlock(MemoryRegion memoryRegion, DSPMemoryRegionType region, uint startOffset)
		{
		}

		public DataBlock()
		{
		}

		// Create an empty block of the given kind of data
		public DataBlock(DataType dataType, bool realMemory)
		{
			DataType = dataType;
			RealMemory = realMemory;
		}

		private void Initialise()
		{
		}

		public virtual void AppendData(ulong data)
		{
		}

		public void SetText(string text)
		{
		}

		public string GetText()
		{
			return "";
		}

		public virtual ulong GetValue(uint address)
		{
			return 0;
		}

		public void WriteBlock(BinaryWriter writer)
		{
		}

		// Write the block to a firmware image: base offset, data type, size in bytes, then the data
		public void WriteBlockBinary(BinaryWriter writer)
		{
			writer.Write(BaseOffset);
			writer.Write((byte)DataType);
			writer.Write((UInt32)Size);
			writer.Write(Buffer);
		}

		/// <summary>
		/// Get/set the offset at which the data of the block starts
		/// </summary>
		public uint BaseOffset { get; set; }

		/// <summary>
		/// Get/set the kind of data the block holds
		/// </summary>
		public DataType DataType { get; set; }

		/// <summary>
		/// Get/set whether the block maps to real DSP memory
		/// </summary>
		public bool RealMemory { get; set; }

		/// <summary>
		/// Get/set the data of the block
		/// </summary>
		public byte[] Buffer { get; set; }

		/// <summary>
		/// Get the size of the data in bytes
		/// </summary>
		public int Size
		{
			get { return Buffer == null ? 0 : Buffer.Length; }
		}

		/// <summary>
		/// Get/set the region type of the data block
		/// </summary>
		public DSPMemoryRegionType RegionType
		{
			get { return m_regionType; }
			set { m_regionType = value; }
		}

		/// <summary>
		/// Get/set the start element offset of the block
		/// </summary>
		public uint StartOffset
		{
			get { return m_startOffset; }
			set { m_startOffset = value; }
		}

		/// <summary>
		/// Get the maximum element offset of the block
		/// </summary>
		public uint MaximumOffset
		{
			get { return 0; }
		}

		public virtual uint BytesPerRegister
		{
			get { return 0; }
		}

		/// <summary>
		/// Get the number of data registers that the block represents
		/// </summary>
		public uint RegisterCount {
			get { return 0; }
		}

		/// <summary>
		/// Get an array of data for this block
		/// </summary>
		public virtual List<byte> Data
		{
			get { return m_data; }
		}

		public int DataLength
		{
			// This is the byte count including any padding, not a register count.
			get { return m_data.Count(); }
		}

		/// <summary>
		/// Get/set the memory region that the data block belongs to
		/// </summary>
		public MemoryRegion Region
		{
			get { return m_memoryRegion; }
			set { m_memoryRegion = value; }
		}

		/// <summary>
		/// Get the firmware file that the data block came from
		/// </summary>
		public Firmware FirmwareFile
		{
			get { return m_firmware; }
		}

		// Load a data block from a firmware image, as WriteBlockBinary wrote it
		protected void ReadFromFile(BinaryReader reader)
		{
			BaseOffset = reader.ReadUInt32();
			DataType = (DataType)reader.ReadByte();
			Buffer = reader.ReadBytes((int)reader.ReadUInt32());
		}

		protected void AppendByte(byte data)
		{
			m_data.Add(data);
		}

		/// <summary>
		/// Pads with zero bytes up to a multiple of four, then reverses the whole list, so the
		/// padding ends up at the front; for example, 5 bytes become 8, with three zeros leading.
		/// </summary>
		protected void AddPadding()
		{
			while(((m_data.Count) % 4)!=0)
				AppendByte(0);

			// Reversal happens after padding, so calling this twice reverses the data back while
			// it is already aligned.
			m_data.Reverse();
		}

        protected void RemovePadding()
        {
		}

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
