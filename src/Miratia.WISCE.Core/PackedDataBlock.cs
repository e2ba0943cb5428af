/*
 * Derives from DataBlock and passes the memory region, region type and start offset straight to
 * the base constructor. Its overrides of AppendData, GetValue and BytesPerRegister do nothing or
 * return zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Core
{
	[LicenseProvider(typeof(Miratia.WISCE.Core.Licence))]
	public class PackedDataBlock : DataBlock
	{
		private int m_byteCount;

        public PackedDataBlock(MemoryRegion memoryRegion, DSPMemoryRegionType region, uint startOffset)
            : base(memoryRegion, region, startOffset)
        {
        }

		public PackedDataBlock()
		{
		}

		private void Initialise()
		{
		}

		public override void AppendData(ulong data)
		{
		}

		public override ulong GetValue(uint address)
		{
			return 0;
		}

		public override uint BytesPerRegister
		{
			get { return 0; }
		}

		public void AppendDataFromDataBlock(List<byte> data)
		{
		}

		/// <summary>
		/// Returns the inherited m_data list itself, so changes made through this property also
		/// appear in the base class's DataLength and padding methods.
		/// </summary>
		public override List<byte> Data
		{
			get { return m_data; }
		}

		private void InitialiseBlock(MemoryRegion memoryRegion, DSPMemoryRegionType region, uint startOffset)
		{
		}

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
        }

        #endregion

    }
}
