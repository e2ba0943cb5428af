/*
 * The members DSPLocking.cs uses beside its own: the lock and unlock values of a lock field, how a
 * region lock is told from an MPU access field, the polling settings, and reads of the region.
 */
using System.ComponentModel;

namespace Miratia.WISCE.Core
{
    public partial class DSPLocking
    {
        private const uint LockEnabledLowerValue = 1; // a lock field holds 1 when locked
        private const ulong DefaultLockValue = 0;     // and 0, its reset, when unlocked

        private static class InternalStaticLiterals
        {
            public const uint kdefaultLockingPollClockms = 500;
            public const uint kfineLockingPollClockms = 100;
        }

        /// <summary>
        /// The MPU's program access is set from software, so this instance re-reads the access bits
        /// (and may poll them).
        /// </summary>
        public bool SoftwareRereadAccessBits { get { return m_bMPUControllableFromSoftware; } }

        /// <summary>
        /// Polling makes a hardware lock read instead of updating the lock states.
        /// </summary>
        public bool UseNativeLockReread { get; set; }

        /// <summary>
        /// A lock over a region of its own, not over the MPU's program read or write access.
        /// </summary>
        private bool ProtectsAnotherLock(DataElement field)
        {
            return !field.Name.Contains(Literals.StaticLiterals.kprogramW) && !field.Name.Contains(Literals.StaticLiterals.kprogramR);
        }

        /// <summary>
        /// The bank is reached through the MPU's lock combination: its bits there match bits.
        /// </summary>
        private bool ViaBankAccessCombo(int bankIndex, ulong bits)
        {
            return SupportsBankLocking() && ((DSPLockCombinations.GetLockComboMask(m_masterLockFieldNames[0], m_region) >> (bankIndex % 64)) & bits) == bits;
        }

        private void FinishMPUPollingThreadLoop()
        {
            m_pollingThreadExitEvent.Set();
        }

        /// <summary>
        /// The named element of the region, read from the device first when asked.
        /// </summary>
        private DataElement Element(string name, bool readFromDevice)
        {
            m_region.ReadElement(name, readFromDevice);
            return m_region.GetElement(name);
        }

        /// <summary>
        /// The lock value of a region: its lock field's, or for an MPU region its bank's bit of the
        /// MPU lock field (value 0b0100, bank 2: 1).
        /// </summary>
        private ulong LockValue(string fieldName, int regionIndex)
        {
            ulong value = m_region.GetElement(fieldName).UserValue;
            int bit = regionIndex - m_perFileLockFieldNames.Count;
            return bit < 0 ? value : (value >> bit) & 1;
        }
    }
}
