using System.Runtime.InteropServices;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE
{
    /// <summary>
    /// Flash device driver
    /// </summary>
    [ComVisible(true)]
    public interface IFlashDevice
    {
        WM_RESULT Open(IDataRegion aDataRegion);
        WM_RESULT Close();
        WM_RESULT Read(uint aAddress, ref byte[] aBuffer);
        WM_RESULT Write(uint aAddress, byte[] aBuffer);
        WM_RESULT EraseSectors(uint aAlignedSector, uint aSectorCount);
        WM_RESULT ChipErase();
        WM_RESULT GetDeviceFlags(ref uint aValue);
        WM_RESULT SetDeviceFlags(uint aValue);
        WM_RESULT GetCapacity(ref uint aValue);
        WM_RESULT GetManufactureAndDeviceId(ref byte aManufacturerId, ref byte aDeviceId);
        WM_RESULT GetSilentLoggingMode(ref bool aValue);
        WM_RESULT SetSilentLoggingMode(bool aValue);
    }
}
