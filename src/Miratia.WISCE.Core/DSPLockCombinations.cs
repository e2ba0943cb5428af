/*
 * The lock combinations of DSP locking, shared by every DSPLocking. A region's lock fields are its
 * leaf elements named <prefix>..LOCK..; those that read back, bar the MPU bank locks, are status
 * fields too. An MPU bank lock field (..PM_W_BANK.. or ..PM_R_BANK..) holds one bit per bank: the
 * write banks are bank region 0, the read banks region 1. MPURegionID names the MPU region that a
 * resource lock stands in, and the default states of those regions are kept set in the MPU lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Core
{
    public static class DSPLockCombinations
    {
        private static readonly object s_sync = new object();
        private static readonly string[] s_bankRegions = { Literals.StaticLiterals.kprogramW, Literals.StaticLiterals.kprogramR };

        public static readonly string[] dbanklockname = { Literals.StaticLiterals.kprogramW + "_BANK", Literals.StaticLiterals.kprogramR + "_BANK" };
        public const string dBankLockDisplayNameFmt = "Bank ";
        public const string dMPUBankDisplayNamePrefix = "MPU ";
        public const string dMPUDisplayBankRangeFmt = "Bank";
        /// <summary>
        /// The bank mask that leaves every bank of a region available.
        /// </summary>
        public const ulong dBankLockUnalteredDefault = 1;

        public static object GetLockCombinationsSync() { return s_sync; }

        public static bool OrganiseElements(DataRegion region, string prefix, out List<DataElement> lockFields, out List<DataElement> statusFields)
        {
            lockFields = region.Registers.SelectMany(r => r.Fields.Count == 0 ? new List<DataElement> { r } : r.Fields)
                .Where(e => e.Name != null && e.Name.StartsWith(prefix) && e.Name.Contains("LOCK")).ToList();
            statusFields = lockFields.FindAll(e => (e.Definition.Flags & DataElementFlags.Readable) != 0 && !dbanklockname.Any(e.Name.Contains));
            return lockFields.Count > 0;
        }

        private static ulong DefaultLocks(Dictionary<string, MPURegionBankDef> defaults)
        {
            return defaults.Values.Where(d => d != null).Aggregate(0UL, (locks, d) => locks | d.RegionDefaultLockState);
        }

        /// <summary>
        /// Sets in the MPU lock field (the first master lock field) the default lock states it lacks.
        /// </summary>
        public static void EnsureLockCombinationsMPU(List<string> masterLockFieldNames, List<string> perFileLockFieldNames, DataRegion region, Dictionary<string, MPURegionBankDef> defaults)
        {
            ulong locks = DefaultLocks(defaults);
            DataElement master = masterLockFieldNames.Count == 0 ? null : region.GetElement(masterLockFieldNames[0]);
            if (master != null && (master.UserValue & locks) != locks)
                region.WriteValueToElement(master.Name, master.UserValue | locks);
        }

        /// <summary>
        /// Reads each region lock from the device, and sets the default lock states again when the
        /// MPU's access value lacks them.
        /// </summary>
        public static void UpdateLockCombinations(string masterLockFieldName, ref List<string> perFileLockFieldNames, string prefix, string[] bankRegions, ulong masterAccess, DataRegion region, Dictionary<string, MPURegionBankDef> defaults)
        {
            perFileLockFieldNames.ForEach(name => region.ReadElement(name, true));
            if ((masterAccess & DefaultLocks(defaults)) != DefaultLocks(defaults))
                EnsureLockCombinationsMPU(new List<string> { masterLockFieldName }, perFileLockFieldNames, region, defaults);
        }

        private static ulong Ones(int bits) { return bits >= 64 ? ulong.MaxValue : (1UL << bits) - 1; }

        public static bool CheckForAllLockBitsLocked(ulong value, int numberOfLocks) { return CheckForAllLockBitsLocked(value, numberOfLocks, ulong.MaxValue); }

        public static bool CheckForAllLockBitsLocked(ulong value, int numberOfLocks, ulong mask)
        {
            mask &= Ones(numberOfLocks);
            return (value & mask) == mask;
        }

        public static bool CheckForAllLockBitsUnLocked(ulong value, int numberOfLocks) { return CheckForAllLockBitsUnLocked(value, numberOfLocks, ulong.MaxValue); }

        public static bool CheckForAllLockBitsUnLocked(ulong value, int numberOfLocks, ulong mask) { return (value & mask & Ones(numberOfLocks)) == 0; }

        /// <summary>
        /// The banks the MPU lock field holds, one bit each.
        /// </summary>
        public static ulong GetLockComboMask(string masterLockFieldName, DataRegion region) { return region.GetElement(masterLockFieldName).MaxValue; }

        public static bool IsPerFileProtection(int region, int numberOfPerFileLocks) { return region < numberOfPerFileLocks; }

        public static List<int> GetAvailableBankBitfieldIndices(ulong mask, int numberOfBanks)
        {
            return Enumerable.Range(0, Math.Min(numberOfBanks, 64)).Where(i => ((mask >> i) & 1) != 0).ToList();
        }

        /// <summary>
        /// The bits of mask that fall in the bank region ("" for both regions).
        /// </summary>
        public static ulong GetAvailableBankBitfieldMask(ulong mask, string bankRegion, int banksPerRegion)
        {
            int index = Array.IndexOf(s_bankRegions, bankRegion);
            ulong regionBits = index < 0 ? Ones(2 * banksPerRegion) : Ones(banksPerRegion) << (index * banksPerRegion);
            return (mask == dBankLockUnalteredDefault ? ulong.MaxValue : mask) & regionBits;
        }

        /// <summary>
        /// The overall index of the bankIndex'th available bank of the region.
        /// </summary>
        public static ulong GetOVerallBankIndex(ulong mask, string bankRegion, int bankIndex, int banksPerRegion)
        {
            List<int> banks = GetAvailableBankBitfieldIndices(GetAvailableBankBitfieldMask(mask, bankRegion, banksPerRegion), 64);
            return (ulong)(bankIndex < banks.Count ? banks[bankIndex] : Math.Max(0, Array.IndexOf(s_bankRegions, bankRegion)) * banksPerRegion + bankIndex);
        }
    }

    /// <summary>
    /// The MPU region a resource lock (remapping, wrapper...) stands in, by the lock field's name.
    /// </summary>
    public class MPURegionID
    {
        public static readonly Dictionary<string, MPURegionID> dictClassesForResourceRelativeLocks = new Dictionary<string, MPURegionID>();
        public int ID;
        public string File;
        public uint Offset;
    }

    public static class WantedBitsFromInt
    {
        public static int GetMaskBitsAsCount(ulong mask)
        {
            int count = 0;
            for (; mask != 0; mask &= mask - 1)
                count++;
            return count;
        }

        public static int CountOfSetBits(this ulong mask) { return GetMaskBitsAsCount(mask); }
    }
}
