/*
 * A named field of a DSP core as a panel reads and writes it: its type (from the field's width)
 * and its value, written to the device when set. GetFieldInfo/GetField find the field in a data
 * region, first under the core's prefix.
 */
using System;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.UI.Views.Panels
{
    public class TransactionField
    {
        public enum DataType { INT, UINT, BYTE, UBYTE, STRING, BOOL }

        private readonly IDataElement element;

        public TransactionField(IDataElement element)
        {
            this.element = element;
        }

        public bool Supported
        {
            get { return element != null && element.Exists; }
        }

        public DataType Type
        {
            get { return element.Width == 1 ? DataType.BOOL : element.Width <= 8 ? DataType.UBYTE : DataType.UINT; }
        }

        public object Value
        {
            get
            {
                ulong value = element.Read();
                switch (Type)
                {
                    case DataType.BOOL: return value != 0;
                    case DataType.UBYTE: return (byte)value;
                    default: return (uint)value;
                }
            }
            set
            {
                element.UserValue = value is bool ? ((bool)value ? 1UL : 0UL) : Convert.ToUInt64(value);
                element.Write();
            }
        }
    }

    public static class TransactionFieldExtensions
    {
        public static TransactionField GetFieldInfo(this IDataRegion region, IDSPCore core, string name)
        {
            return region.GetField(core, name);
        }

        public static TransactionField GetField(this IDataRegion region, IDSPCore core, string name)
        {
            return new TransactionField(region.LookupElement(core.Prefix + name) ?? region.LookupElement(name));
        }
    }
}
