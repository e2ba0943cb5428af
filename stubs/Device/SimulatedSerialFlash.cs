// Stand-in for the serial flash (Macronix MX25R6435F) that VegaFlashDevice reaches behind a device's EEPROM
// transport. It answers the raw streams VegaFlashDevice sends (opcode, 3-byte address where the command takes one,
// then data) from a flash held in memory, sized as VegaFlashDevice's constants give it: 8388608 bytes, erased to
// 0xFF, 1048576-byte erase sectors, 256-byte program pages. Program and erase need a write enable first and
// finish at once, so the status register's busy bit (WIP, bit 0) never shows; bit 1 is the write-enable latch.
using System.Collections.Generic;
using System.Linq;

namespace Miratia.WISCE.Stubs.Device
{
    public class SimulatedSerialFlash
    {
        public const uint Capacity = 8388608, SectorSize = 1048576, PageSize = 256;
        public const byte ManufacturerId = 0xC2, MemoryType = 0x28, DeviceId = 0x17;
        private readonly Dictionary<uint, byte> m_programmed = new Dictionary<uint, byte>();
        private bool m_writeEnabled;

        public byte this[uint address] { get { byte b; return m_programmed.TryGetValue(address % Capacity, out b) ? b : (byte)0xFF; } }

        /// <summary>Runs one command; rx receives what the flash returns, rxSize in: room for it, out: bytes returned.</summary>
        public WM_RESULT Transfer(byte[] tx, byte[] rx, ref uint rxSize)
        {
            uint address = tx.Length >= 4 ? (uint)(tx[1] << 16 | tx[2] << 8 | tx[3]) % Capacity : 0;
            byte[] answer = new byte[0];
            switch (tx[0])
            {
                case 0x06: m_writeEnabled = true; break;                                                  // WREN
                case 0x05: answer = new[] { (byte)(m_writeEnabled ? 2 : 0) }; break;                      // RDSR
                case 0x9F: answer = new[] { ManufacturerId, MemoryType, DeviceId }; break;                // RDID
                case 0x90: answer = new[] { ManufacturerId, DeviceId }; break;                            // REMS
                case 0x03: answer = Enumerable.Range(0, (int)rxSize).Select(i => this[address + (uint)i]).ToArray(); break; // READ
                case 0x02:                                                                                // PP: bits go 1 to 0 only, wrapping in the page
                    for (uint i = 4; m_writeEnabled && i < tx.Length; i++)
                    {
                        uint at = address - address % PageSize + (address + i - 4) % PageSize;
                        m_programmed[at] = (byte)(this[at] & tx[i]);
                    }
                    m_writeEnabled = false;
                    break;
                case 0x20:                                                                                // SE
                    foreach (uint at in m_programmed.Keys.Where(a => m_writeEnabled && a / SectorSize == address / SectorSize).ToList())
                        m_programmed.Remove(at);
                    m_writeEnabled = false;
                    break;
                case 0xC7: if (m_writeEnabled) m_programmed.Clear(); m_writeEnabled = false; break;        // CE
                default: return WM_RESULT.WMR_INVALID_COMMAND;
            }
            rxSize = (uint)System.Math.Min(answer.Length, System.Math.Min(rxSize, rx.Length));
            System.Array.Copy(answer, rx, rxSize);
            return WM_RESULT.WMR_SUCCESS;
        }
    }
}
