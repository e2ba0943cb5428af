using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Threading;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Supports devices with DSP locking capabilities
    /// Derived classes may need to override some of this
    /// class's virtual methods in order to retrieve the
    /// correct data from a register and return a sensible
    /// reply (ie. true/false for GetRegionStatus())
    /// 
    /// This class is a per-region access control technique
    /// </summary>
    [LicenseProvider(typeof(ReliseLicenseProvider))]
    public partial class DSPLocking: IDSPLocking, IDisposable
    {
        #region Private Members

        private string                  m_prefix;
        private DataRegion              m_region;
        private int                     m_nMemoryLocks;
        private int                     m_nMaxAvailableBanks;
        private bool                    m_bMPUControllableFromSoftware;
        private List<string>            m_masterLockFieldNames;
        private List<string>            m_perFileLockFieldNames;
        private Dictionary<string,MPURegionBankDef> m_mpuDefaultLockCombinations;
        private string []               m_bankRegions;
        private Mutex                   m_busyPollingMutex;
        private int                     m_pollCount;
        private uint                    m_pollingInterval;
        private Thread                  m_pollingThread;
        private bool                    m_pollingThreadRunning;
        private ManualResetEvent        m_pollingThreadExitEvent;

        #endregion

        #region Constructors

        static DSPLocking()
        {
            LicenseManager.Validate(typeof(DSPLocking));
        }

        /// <summary>
        /// A new DSP Locking instance. 
        /// To insert, use DSPLocked extension method for the Device. 
        /// Note: MPU default lockcombinations are mandatory. 
        /// </summary>
        /// <param name="region">The DataRegion containing all the relevant memory locks and access control bitfields as DataElements</param>
        /// <param name="prefix">Prefix for various DataElement names</param>
        /// <param name="mpuRegionBanks">List of all the available MPU Banks and their respective regions </param>        
        public DSPLocking(DataRegion region, string prefix, List<MPURegionBankDef> mpuRegionBanks)
        {
            // SetupDSPLocking already sets these fields. The assignments below repeat it.
            SetupDSPLocking(region, prefix, mpuRegionBanks);
            m_prefix = prefix;
            m_region = region;
        }
        /// <summary>
        /// A new DSP Locking instance.
        /// A more basic instance, used when MPU Lock behaviour is not applicable. 
        /// </summary>
        /// <param name="region">The DataRegion containing all the relevant memory locks and access control bitfields as DataElements</param>
        /// <param name="prefix">Prefix for various DataElement names</param>
        /// <returns>DSPLocking instance</returns>
        public DSPLocking(DataRegion region, string prefix)
        {
            SetupDSPLocking(region, prefix, null);
        }
        /// <summary>
        /// A new and empty instance. This version will not be functional           
        /// </summary>
        /// <returns>DSPLocking instance</returns>
        public DSPLocking()
        {
            // This instance never calls SetupDSPLocking, so its lists, mutex and event stay null
            // and most members throw.
            m_region = new DataRegion();
        }
        /// <summary>
        /// Used internally by the constructors, it sets up a new DSPLocking instance
        /// </summary>
        /// <param name="region">The DataRegion containing all the relevant memory locks and access control bitfields as DataElements</param>
        /// <param name="prefix">Prefix for various DataElement names</param>
        /// <param name="mpuRegionBanks">List of MPURegionBankDef containing MPU lock states for bitfields</param>
        private void SetupDSPLocking(DataRegion region, string prefix, List<MPURegionBankDef> mpuRegionBanks)
        {

            // parse the region for lock fields and access assignment fields and store references
            m_prefix = prefix;
            m_region = region;
            m_nMemoryLocks = 0;
            m_nMaxAvailableBanks = 0;
            m_masterLockFieldNames = new List<string>();
            m_perFileLockFieldNames = new List<string>();
            m_mpuDefaultLockCombinations = new Dictionary<string, MPURegionBankDef>();
            m_bMPUControllableFromSoftware = false;

            // Later calls to SetPollingInterval raise any value at or below the fine limit up to
            // that limit.
            m_pollingInterval = 500;    // default = 500ms
            m_pollCount = 0;

            m_pollingThreadRunning = false;
            m_pollingThread = null;
            // Starts unsignalled. EndPolling waits on it until the polling thread signals that it
            // has left its loop.
            m_pollingThreadExitEvent = new ManualResetEvent(false);

            m_busyPollingMutex = new Mutex();
            // this will populate m_perFileLockFieldNames and m_masterLockFieldNames from region
            ParseRegion(m_region, m_prefix, mpuRegionBanks);
            // Number of Memory Locks will be the length of the LockFieldnames list
            m_nMemoryLocks = m_perFileLockFieldNames.Count+m_masterLockFieldNames.Count;

            // Index 0 is the write bank and index 1 the read bank. GetAvailableBanksMask uses this
            // position to choose the mask half.
            m_bankRegions = new string[] { Literals.StaticLiterals.kprogramW, Literals.StaticLiterals.kprogramR };


        }

        #endregion

        #region Public API


        /// <summary>
        /// sets or gets the prefix assigned to the underlying region & associated sub regions in the DPSLocking instance. 
        /// </summary>
        /// <value> The new prefix, as a string. Most likely something like "DSP", "HCIFSET" or "safeRead"</value>
        /// <returns> the current DSPLocking Prefix, as a string</returns>
        public string Prefix
        {
            get
            {
                return m_prefix;
            }
            set
            {
                this.m_prefix = value;
                // Reparses with no bank definitions, so the default lock states from the
                // constructor are lost from the rebuilt MPU map.
                ParseRegion(m_region, m_prefix, null);
            }
        }

        /// <summary>
        /// Queries the total number of possible Locks for this instance. 
        /// </summary>
        /// <value> Integer. Queries the total number of possible Locks for this instance</value>
        public virtual int NumberOfLocks { get { return m_perFileLockFieldNames.Count; } }

        /// <summary>
        /// Queries the total number of possible MPU Locks for this instance. 
        /// </summary>
        /// <value> Integer. Queries the total number of possible MPU Locks for this instance</value>
        public virtual int NumberOfAllAvailableBanks { get { return m_nMaxAvailableBanks; } }

        /// <summary>
        /// returns a reference to the underlying region
        /// </summary>
        /// <value>  returns a reference to the underlying region </value>
        public DataRegion Region 
        { 
            get
            {
                return m_region;
            }
        }


        /// <summary>
        /// Intended for internal use, used to initialise locks to default values if they are introduced late in product life.
        /// E.g. a MPU feature being added after product release date. 
        /// Best way to use is for a driver to create a new instance of DSPLocking and then pass register contents in as only creation parameter.
        /// This in turn will cause the class constructor to attempt to lock regions not already locked. 
        /// </summary>
        /// <returns>void</returns>
        public virtual void LockDefaultRegions()
        {
            bool bRereadRegions = false ;
            // Calls BeginPolling only when polling already runs, so here it returns an error
            // result and starts no second thread.
            if (m_pollingThreadRunning == true)
            {
                BeginPolling();
            }
            // NumberOfLocks counts only the per-file fields, so MPU bank bits are not visited by
            // this loop.
            for (int i=0; i < this.NumberOfLocks; i++)
            {
                if (GetRegionLockStatus(i) == false)
                {
                    LockRegion(i);
                    bRereadRegions = true;
                    Miratia.WA_RESULT logData = new Miratia.WA_RESULT(Miratia.Boards.Board.BoardId, 0x03010001);
                    logData.Add("GeneratedBy", "Miratia.WISCE.Core.DSPLocking.LockDefaultRegions()");
                    Miratia.ApplicationLogging.LoggerFactory.GetAppLogger().Log(logData);
                }
            }
            // One region read after all writes, rather than one per write, refreshes the cached
            // values before the MPU combinations are checked.
            if (bRereadRegions)
            {
                m_region.RefreshAll();
            }
            // Runs whether or not any lock was written, so the MPU default combinations are
            // applied every time.
            DSPLockCombinations.EnsureLockCombinationsMPU( m_masterLockFieldNames, m_perFileLockFieldNames, m_region, m_mpuDefaultLockCombinations);
        }

        /// <summary>
        /// Locks a single region, given its 0-based index.
        /// Performs no error checking. 
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="regionIndex">0-based index to region</param>
        /// <returns>WM_RESULT Object showing success/failure.</returns>
        public virtual WM_RESULT LockRegion(int regionIndex)
        {
            return LockUnLockRegion(regionIndex, true, false);
        }

        /// <summary>
        /// UnLocks a single region, given its 0-based index.
        /// Performs no error checking. 
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// <br/>
        /// Note: Returns success if register location does not support unlocking: eg. HWLOCK for MCS
        /// </summary>
        /// <param name="regionIndex">0-based index to region</param>
        /// <returns>WM_RESULT Object showing success/failure.</returns>
        public virtual WM_RESULT UnLockRegion(int regionIndex)
        {
            return(LockUnLockRegion(regionIndex, false, false));
        }

        /// <summary>
        /// Locks/UnLocks a single region, given its regionIndex.
        /// Performs no error checking. 
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// <br/>
        /// Note: Returns success if hardware does not support unlocking as well as locking: eg. HWLOCK for MCS
        /// </summary>
        /// <param name="regionIndex">0-based index to region</param>
        /// <param name="lock">true locks the file, false unlocks it.</param>
        /// <param name="defaultLock">whether this command is for setting or resetting the current default lock setting</param>
        /// <returns>WM_RESULT Object showing success/failure.</returns>
        public virtual WM_RESULT LockUnLockRegion(int regionIndex, bool @lock, bool defaultLock)
        {
            WM_RESULT result = new WM_RESULT();
            string conditionalLockFieldName = null;
            if (regionIndex >= m_perFileLockFieldNames.Count)
            {               
                // When regionIndex >m_perFileLockFieldNames means this is a MPU region
                ulong bitIndex = (ulong)(regionIndex - m_perFileLockFieldNames.Count);
                // m_masterLockFieldNames must hold at least one entry here, or this indexing
                // throws.
                conditionalLockFieldName = m_masterLockFieldNames[0];
                result = LockUnlockBank(conditionalLockFieldName ,bitIndex, @lock,defaultLock);
            }
            else
            {
                conditionalLockFieldName = m_perFileLockFieldNames[regionIndex];
                // The mutex is taken only while polling runs, so a caller that starts polling
                // between this check and the write can race the polling thread.
                if (m_pollingThreadRunning == false)
                {
                    result = m_region.WriteValueToElement(conditionalLockFieldName, @lock ? LockEnabledValue : DefaultLockValue);
                }
                else
                {
                    // ReleaseMutex is not in a finally block, so an exception from the write
                    // leaves the mutex held and later lock or read calls block.
                    m_busyPollingMutex.WaitOne();
                    result = m_region.WriteValueToElement(conditionalLockFieldName, @lock ? LockEnabledValue : DefaultLockValue);
                    m_busyPollingMutex.ReleaseMutex();
                }
            }
            
            return result;
        }
        /// <summary>
        /// A read of the register is done to determine the current lock status, which is then returned
        /// The read used can be optinally forced or not, with the use of the parameter readFromDevice
        /// This method was previously GetRegionStatus()
        /// </summary>
        /// <param name="int regionIndex">0-based index to region</param>
        /// <param name="bool readFromDevice">true/false flag to determine if a coherency read should be done</param>
        /// <returns>true if the region is locked</returns>
        public virtual bool GetRegionLockStatus(int regionIndex, bool readFromDevice)
        {
            WM_RESULT result;
            string conditionalLockFieldName = null;
            if (regionIndex >= m_perFileLockFieldNames.Count)
            {      
                // When regionIndex >m_perFileLockFieldNames means this is a MPU region
                uint bitIndex = (uint)(regionIndex - m_perFileLockFieldNames.Count);
                conditionalLockFieldName = m_masterLockFieldNames[0];
                result = getlockStatus(conditionalLockFieldName, bitIndex);
            }
            else
            {
                conditionalLockFieldName = m_perFileLockFieldNames[regionIndex];
                if (m_pollingThreadRunning == false)
                {
                    result = m_region.ReadElement(conditionalLockFieldName, readFromDevice);
                }
                else
                {
                    m_busyPollingMutex.WaitOne();
                    result = m_region.ReadElement(conditionalLockFieldName, readFromDevice);
                    m_busyPollingMutex.ReleaseMutex();
                }

            }
            // Logs the failure but still returns a boolean. Callers cannot tell a failed read from
            // an unlocked region.
            if (!WMResult.Succeeded(result))
            {
                result = WM_RESULT.WMR_READ_FAILED;  // unable to determine lock status of register
                WA_RESULT logData = new WA_RESULT(Miratia.Boards.Board.BoardId, 0x0301000C);
                logData.Add("RegionIndex",(uint)regionIndex );
                logData.Add("GeneratedBy", "Miratia.WISCE.Core.DSPLocking.IsRegionLocked()");
                Miratia.ApplicationLogging.LoggerFactory.GetAppLogger().Log(logData);
            }
            // Runs even when the read was invalid, so a failed read compares the last value the
            // field holds with LockEnabledValue.
            return (LockValue(conditionalLockFieldName, regionIndex) == LockEnabledValue);
        }
        /// <summary>
        /// A read of the register is done to determine the current lock status, which is then returned
        /// </summary>
        /// <param name="int regionIndex">0-based index to region</param>
        /// <returns>true if the region is locked</returns>
        public virtual bool GetRegionLockStatus(int regionIndex)
        {
            return GetRegionLockStatus(regionIndex, true);
        }

        /// <summary>
        ///Will update all the lock statuses by performing a read, with optional Coherency on each memory lock in turn. 
        /// This method will not return success/failure so errors will be dumbed
        /// </summary>
        /// <value> no paramaters </value>
        public void UpdateRegionLockStatuses()
        {
            bool prevpollingState = false;
            // With software reread, polling is started only for the update and stopped again if it
            // was not running before. The update then uses the cached master value and skips a
            // full read.
            if(SoftwareRereadAccessBits)
            {
                prevpollingState =  m_pollingThreadRunning;
                if (m_pollingThreadRunning == false)
                {
                    BeginPolling();
                }
                // This throws if no master field exists. Instances without MPU fields must not
                // call this.
                ulong masteraccess = Element(m_masterLockFieldNames[0], false).DeviceValue;
                DSPLockCombinations.UpdateLockCombinations(m_masterLockFieldNames[0], ref m_perFileLockFieldNames, m_prefix, m_bankRegions, masteraccess, m_region, m_mpuDefaultLockCombinations);
                if (prevpollingState == false) EndPolling();
            }
            else
            {
                // Without software reread, the whole region is read first so that DeviceValue is
                // current.
                Region.RefreshAll();
                DSPLockCombinations.UpdateLockCombinations(m_masterLockFieldNames[0], ref m_perFileLockFieldNames, m_prefix, m_bankRegions, Region.GetElement(m_masterLockFieldNames[0]).DeviceValue, m_region, m_mpuDefaultLockCombinations);
            }
        }


        /// <summary>
        /// Will update all the MPU Bank lock statuses by performing a register read, with optional Coherency on each memory lock in turn. 
        /// This method will not return success/failure so errors will be dumbed
        /// </summary>
        /// <value> no paramaters </value>
        public void UpdateBankLockStatuses()
        {
            UpdateRegionLockStatuses();
        }

        /// <summary>
        /// Compares an unsigned long against the reset or initial value of the lock in device. 
        /// A potential use is when combined with region.read(); to determine if all the locks on a device are intact (i.e. they are initial/reset).
        /// </summary>
        /// <value> Unsigned long containing the value to be compared. This mask deals with boolean bitfields only </value>
        /// <returns>true if the given value is "locked"</returns>
        public bool IsFinalLockingValue(ulong value)
        {
            if(SupportsBankLocking())
            {
                // Without bank locking these checks always return true, so every value counts as
                // final.
                return DSPLockCombinations.CheckForAllLockBitsLocked(value, NumberOfLocks);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Compares an unsigned long against the reset or default value of the lock in device. 
        /// A potential use is when combined with region.read(); to determine if all the locks on a device are default/initial/reset.
        /// </summary>
        /// <value> Unsigned long containing the value to be compared. This mask deals with boolean bitfields only </value>
        /// <returns>true if the given value is "unlocked"</returns>
        public bool IsFinalUnLockingValue(ulong value)
        {
            if (SupportsBankLocking())
            {
                return DSPLockCombinations.CheckForAllLockBitsUnLocked(value, NumberOfLocks);
            }
            else
            {
                return true;
            }            
        }
        /// <summary>
        /// Used by MPU access packs to determine when the lock bits have been updated. 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsFinalLockingValueMPU(ulong value)
        {
            if (SupportsBankLocking())
            {
                ulong bankmask = DSPLockCombinations.GetLockComboMask(m_masterLockFieldNames[0], m_region);
                return DSPLockCombinations.CheckForAllLockBitsLocked(value, NumberOfAllAvailableBanks, bankmask);                
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Used by MPU access packs to determine when the lock bits have been updated. 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsFinalUnLockingValueMPU(ulong value)
        {
            if (SupportsBankLocking())
            {
                ulong bankmask = DSPLockCombinations.GetLockComboMask(m_masterLockFieldNames[0], m_region);
                return DSPLockCombinations.CheckForAllLockBitsUnLocked(value, NumberOfAllAvailableBanks,bankmask);          
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Find the display name given to the 0-based index region given.
        /// Look into DataElement.DisplayName for more information about
        /// where it has come from.
        /// </summary>
        /// <param name="region">0-based index to region</param>
        /// <returns>Returns the display name given to the 0-based index region given. Will return null if the region is not found</returns>
        public string GetDisplayName(int region)
        {
            if (DSPLockCombinations.IsPerFileProtection(region, m_perFileLockFieldNames.Count))
            {
                return m_perFileLockFieldNames[region];
            }
            else  // is an MPU region 
            {
                ulong bankmask = DSPLockCombinations.GetLockComboMask(m_masterLockFieldNames[0], m_region);
                List<int> bits = DSPLockCombinations.GetAvailableBankBitfieldIndices(bankmask, NumberOfAllAvailableBanks);
                // Display indices beyond the set bits of the mask return null.
                if ((region - m_perFileLockFieldNames.Count) >= bits.Count)
                {
                    return null;
                }
                else
                {
                    // The name uses the bit's position in the mask, not its ordinal. Example: mask
                    // 0b1010 gives bits 1 and 3, so MPU index 1 is named with 3.
                    return DSPLockCombinations.dBankLockDisplayNameFmt + (bits[region - m_perFileLockFieldNames.Count]).ToString();
                }
            }
        }
        /// <summary>
        /// Find the Bitfield Lock Field Name given to the 0-based index region given.               
        /// </summary>
        /// <param name="int regionIndex">0-based index to region</param>
        /// <returns>Returns the lock field name given to the 0-based index region given. Will return null if the region is not found</returns>
        public string GetStatusFieldName(int region)        
        {
            if (DSPLockCombinations.IsPerFileProtection(region, m_perFileLockFieldNames.Count))
            {
                return m_perFileLockFieldNames[region];
            }
            else  // is an MPU Bank region 
            {
                return m_masterLockFieldNames[0];
            }
        }

        /// <summary>
        /// Find the lock field name of the 0-based index region given.
        /// </summary>
        /// <param name="region">0-based index to region</param>
        /// <returns>Returns the lock field name of the 0-based index region given</returns>
        public string GetLockFieldName(int region)
        {
            if (DSPLockCombinations.IsPerFileProtection(region, m_perFileLockFieldNames.Count))
            {
                return m_perFileLockFieldNames[region];
            }
            else  // is an MPU Bank region 
            {
                return m_masterLockFieldNames[0];
            }
        }

        /// <summary>
        /// retrieve the corresponding status field name for a bank (register+bit) access
        /// </summary>
        /// <param name="string bankRegion"> Selects if it is program read bank or program write bank</param>
        /// <param name="int accessIndex">0-based index to the register associated with hardware access for that bank. For MCS GFX, width would normally be 4 </param>
        /// <returns> returns a string value or NULL if the parameters are beyond the bounds. </returns>
        public string GetAccessFieldName(string bankRegion, int accessIndex)
        {
            // This is not bounds checked and throws when the index runs past the MPU lock fields,
            // instead of returning null.
            return m_masterLockFieldNames[GetRegionIndex(bankRegion) - m_perFileLockFieldNames.Count + accessIndex];
        }

        /// <summary>
        /// retrieve the appropriate Bank index for a given bank having looked at the register access mask.. 
        /// <br/>
        /// Eg. For a 64bit register, the lower 32bits could be the write register. Hence if accessMask is for a write, bankBitIndex values 0->31 could be returned.
        /// </summary>
        /// <param name="string bankRegion"> Selects if it is program read bank or program write bank</param>
        /// <param name="int bankIndex">0-based index to the bank within the bank region</param>
        /// <returns>The bank index, 0-based, as an int </returns>
        public int GetOverallBankIndex(string bankRegion, int bankIndex)
        {
            // Half the bank total is passed because the total is split equally between the write
            // and read regions.
            return (int)DSPLockCombinations.GetOVerallBankIndex(DSPLockCombinations.dBankLockUnalteredDefault, bankRegion, bankIndex, NumberOfAllAvailableBanks/2);
        }

        /// <summary>
        /// retrieve the maximum index value that would be used for accessIndex in the class methods for the bank concerned represented by region. 
        /// </summary>
        /// <param name="string bankRegion"> Selects if it is program read bank or program write bank</param>
        /// <returns>The maximum index value that would be used for accessIndex in the class methods for the bank concerned represented by region.. </returns>
        public int GetNumberOfAccessFields(string bankRegion)
        {
            UInt64 count = DSPLockCombinations.GetAvailableBankBitfieldMask(DSPLockCombinations.dBankLockUnalteredDefault, bankRegion, NumberOfAllAvailableBanks / 2);
            // Rounds up to whole 64-bit access registers. Example: 70 set bits need 2 registers.
            return (int)Math.Ceiling((double)WantedBitsFromInt.GetMaskBitsAsCount(count) / 64);
        }

        /// <summary>
        /// retrieve the wadm variable used by this instance for the MPU lock combinations
        /// </summary>
        /// <param name="none"> no parameters </param>
        /// <returns>returns specific wadm variable defined by access packs, designed to be overriden</returns>
        public string GetMPULockFieldName()
        {
            // Returns an empty string. Lookups built on these names find no element unless a
            // subclass overrides them.
            return "";
        }

        /// <summary>
        /// retrieve the wadm variable used by this instance to hold the lock state of the entire MPU
        /// </summary>
        /// <param name="none"> no parameters </param>
        /// <returns>returns specific wadm variable defined by access packs, designed to be overriden</returns>
        public string GetMPULockStateFieldName()
        {
            return "";
        }
        /// <summary>
        /// retrieve the wadm variable used by this instance for each register 
        /// </summary>
        /// <param name="int region"> 0-based index to the lock number who's status field name is required </param>
        /// <returns>returns a string. Returns null if region or regionIndex is outside the bounds acceptable to this instance</returns>
        public string GetErrorStatusFieldName(string region)
        {
            return m_prefix + "_" + region + "_ERR_STS";
        }
        /// <summary>
        /// retrieve the wadm variable used by this instance for each register.
        /// This function returns a single block of error status bits which are listed in order .
        /// </summary>
        /// <param name="int regionIndex"> 0-based index to the lock number who's staus field name is required </param>
        /// <returns>returns a string. Returns null if region or regionIndex is outside the bounds acceptable to this instance</returns>
        public string GetViolationStatusFieldName(string region)
        {
            return m_prefix + "_" + region + "_VIOL_STS";
        }
        /// <summary>
        /// retrieve the wadm variable used by this instance for each register
        /// </summary>
        /// <param name="int region"> 0-based index to the lock number who's staus field name is required </param>
        /// <returns>returns a string. Returns null if region or regionIndex is outside the bounds acceptable to this instance</returns>
        public string GetViolationAddressFieldName(string region)
        {
            return m_prefix + "_" + region + "_VIOL_ADDR";
        }
         /// <summary>
       /// retrieve the wadm variable used by this instance for each register
       /// </summary>
       /// <param name="int region"> 0-based index to the lock number who's staus field name is required </param>
       /// <returns>returns a string. Returns null if region or regionIndex is outside the bounds acceptable to this instance</returns>
        public string GetViolationSourceFieldName(string region)
        {
            return m_prefix + "_" + region + "_VIOL_SRC";
        }
         /// <summary>
       /// retrieve the wadm variable used by this instance for each register
       /// </summary>
       /// <param name="int region"> 0-based index to the lock number who's staus field name is required </param>
       /// <returns>returns a string. Returns null if region or regionIndex is outside the bounds acceptable to this instance</returns>
        public string GetViolationWriteFieldName(string region)
        {
            return m_prefix + "_" + region + "_VIOL_WR";
        }

        /// <summary>
        /// Given the name of a lock bitfield, retrieve the 0-based index of that field's associated region
        /// </summary>
        /// <param name="string lockFieldName"> a wadm variable name for the lock variable required </param>
        /// <returns>returns 0-based index of region. Returns -1 if no lock field was found</returns>
        public int GetRegionIndexForLockField(string lockFieldName)
        {
            return m_perFileLockFieldNames.IndexOf(lockFieldName);
        }
        /// <summary>
        /// Given the name of a lock status field, retrieve the 0-based index of that field's associated region
        /// </summary>
        /// <param name="string statusFieldName"> a wadm variable name for the lock status variable required </param>
        /// <returns>returns 0-based index of lock pair. Returns -1 if no lock pair was found</returns>
        public int GetRegionIndexForStatusField(string statusFieldName)
        {
            return m_perFileLockFieldNames.IndexOf(statusFieldName);
        }
        /// <summary>
        /// retrieve the value needed in an element to lock the field. 
        /// </summary>
        /// <value> value as an ulong that would be set into a bitfield for example to lock this specific memory region </value>
        public virtual ulong LockEnabledValue
        {
            get
            {
                return (ulong)LockEnabledLowerValue;
            }
        }
        
        #endregion 
        #region Public API for MPU banks

        /// <summary>
        /// retrieve if this instance and region supports banking lock control
        /// </summary>
        /// <param name="none"> no parameters </param>
        /// <returns>returns true if banks popluated</returns>
        public virtual bool SupportsBankLocking()
        {
            // Banks exist only if ParseRegion counted at least one bank lock field bit.
            return this.NumberOfAllAvailableBanks > 0?true:false;            
        }

        /// <summary>
        /// retrieve the names of the banks access field. 
        /// </summary>
        /// <value> value as an string[] that returns the Lock Bank Access regions.. </value>
        public virtual string [] GetBankRegions()
        {
            if(SupportsBankLocking())
            { 
                return m_bankRegions; 
            }
            else
            {   
                return new string[]{}; 
            }
            
        }
        /// <summary>
        /// retrieve the 0-indexed region index associated with a programmable access region (the first region in the list).
        /// </summary>
        /// <param name="string bankRegion"> Selects if it is program read bank or program write bank</param>
        /// <returns>The 0-based index to the required programmable access is returned as an int (System.Int32) </returns>
        public virtual int GetRegionIndex(string bankRegion)
        {
            if (SupportsBankLocking()==false) return -1;
            if (m_bankRegions.Contains(bankRegion))
            {
                // The per-file count is added as an offset, so the result falls in the MPU index
                // range used by LockUnLockRegion.
                return m_perFileLockFieldNames.Count + m_masterLockFieldNames.FindIndex(n => n.Contains(bankRegion));
            }
            else
            {
                return -1;
            }            
        }
        /// <summary>
        /// retrieve the number of banks/locks supported by the given region this instance represents. This method does not take into acccount the full length of the access registers.
        /// </summary>
        /// <param name="string bankRegion"> Selects if it is program read bank or program write bank</param>
        /// <returns>The number of banks supported by this instance and region</returns>
        public virtual int GetAvailableBanksCount(string bankRegion)
        {
            if (SupportsBankLocking() == false) return -1;
            // An empty bankRegion returns half the total. A named region counts the set bits in
            // its mask.
            return (int)(((NumberOfAllAvailableBanks/2) >0 && bankRegion =="")?NumberOfAllAvailableBanks/2:Math.Ceiling((double)DSPLockCombinations.GetAvailableBankBitfieldMask(DSPLockCombinations.dBankLockUnalteredDefault, bankRegion, NumberOfAllAvailableBanks / 2).CountOfSetBits()));                          
        }
        /// <summary>
        /// retrieve the bit mask of available banks for the given region this instance represents. This method does not take into acccount the full length of the access registers.
        /// <br/>
        /// If you call this and there is no MPU locking regions at all, a return of 0 means this function is not applicable and not that there is 0 banks available.       
        /// </summary>
        /// <param name="string bankRegion"> Selects if it is program read bank or program write bank</param>
        /// <param name="int accessIndex">0-based index to the register associated with hardware access for that bank. For MCS GFX, width would normally be 4 </param>
        /// <returns>The mask of existing banks and their respective bit indexes</returns>
        public virtual ulong GetAvailableBanksMask(string bankRegion, int accessIndex)
        {
            if (SupportsBankLocking() == false) return 0;
            // Builds a mask of ones up to the end of the chosen region, then narrows it per
            // region. Example: 64 banks with the read region (index 1) shift by 1*32+1 = 33,
            // giving 2^33 - 1 before narrowing.
            ulong maskToReturn = (((NumberOfAllAvailableBanks/2)==0)?DSPLockCombinations.dBankLockUnalteredDefault:DSPLockCombinations.GetAvailableBankBitfieldMask((DSPLockCombinations.dBankLockUnalteredDefault<<(((bankRegion == "" ? 1: Array.IndexOf(m_bankRegions, bankRegion))*this.NumberOfAllAvailableBanks / 2) + 1))-1, bankRegion, NumberOfAllAvailableBanks / 2));            
            // Shifting by accessIndex*64 moves the requested 64-bit access register down to bit 0.
            return (Element(GetAccessFieldName(bankRegion, accessIndex), false).MaxValue & maskToReturn)>>accessIndex*64; 
        }

        /// <summary>
        /// retrieve the appropriate lock index for a given bank having looked at the register access mask.. 
        /// <br/>
        /// Element reads are not intiated by this function. It is suggested at a minimum the appropriate DataElements is read before calling this function.
        /// <br/>
        /// Eg. For a 64bit register, the lower 32bits could be the write register. Hence if accessMask is for a write, bankBitIndex values 0->31 could be returned.
        /// <br/>
        /// This method can be overriden should the mechanism for setting of the lock/unlock enable values prove a special case.
        /// </summary>
        /// <param name="string bankRegion"> Selects if it is program read bank or program write bank</param>
        /// <param name="int accessIndex">0-based index to the register associated with hardware access for that bank. For MCS GFX, width would normally be 4 </param>
        /// <param name="int accessBitIndex"> 0-based index to the bit associated with each bank in the list of accesses </param>
        /// <returns>The 0-based lock index of the bank is returned.</returns>
        public virtual int GetBankIndex(string bankRegion, int accessIndex, int accessBitIndex)
        {
            // Flattens the access register and bit into one index: accessIndex 1, bit 5 gives 69
            // before mapping.
            return (int)(((NumberOfAllAvailableBanks / 2) == 0) ? 0 : DSPLockCombinations.GetOVerallBankIndex(DSPLockCombinations.dBankLockUnalteredDefault,bankRegion, accessBitIndex+accessIndex*64, NumberOfAllAvailableBanks / 2));                          
        }
        /// <summary>
        /// retrieve the name of the Memory bank. 
        /// </summary>
        /// <value> Name of the Memory bank, as a string</value>
        public virtual string GetBankName(string bankRegion, int bankIndex)
        {
            return DSPLockCombinations.dMPUBankDisplayNamePrefix +bankRegion + ','+ DSPLockCombinations.dMPUDisplayBankRangeFmt + '[' + bankIndex.ToString()+']';
        }
        /// <summary>
        /// retrieve if a given overall bank index for a given bank region of bank access settings is capable of being locked or unlocked. 
        /// </summary>
        /// <param name="string bankRegion"> Selects if it is program read bank or program write bank</param>
        /// <param name="int bankIndex">0-based index to the whole bank identified by the bank region. This is calcuated from the internal register masks </param>
        /// <returns>true if the bank can be locked</returns>
        public virtual bool BankIsLockable(string bankRegion, int bankIndex)
        {
            // Only a bank reached through the access combination can be locked, as in
            // LockUnLockMPUBank.
            if (ViaBankAccessCombo(bankIndex, 0x1))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Locks a bank of memory.
        /// Performs no error checking. 
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string bankRegion"> Selects if it is program read bank or program write bank</param>
        /// <param name="bankIndex">0-based index to the whole bank identified by the bank region. This is calcuated from the internal register masks </param>
        /// <returns>WM_RESULT Object showing success/failure.</returns>
        public virtual WM_RESULT LockBank(string bankRegion, int bankIndex)
        {
            return LockUnLockMPUBank(bankRegion ,bankIndex, true);
        }

        /// <summary>
        /// Unlocks a bank of memory. 
        /// Performs no error checking. 
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string bankRegion"> Selects if it is program read bank or program write bank</param>
        /// <param name="bankIndex">0-based index to the whole bank identified by the bank region. This is calcuated from the internal register masks </param>
        /// <returns>WM_RESULT Object showing success/failure.</returns>
        public virtual WM_RESULT UnLockBank(string bankRegion, int bankIndex)
        {
            return LockUnLockMPUBank(bankRegion, bankIndex, false);
        }

        /// <summary>
        /// retrieve the lock status of a memory bank.
        /// A read of the register is done to determine the current lock status, which is then returned
        /// The read used can be optinally forced or not, with the use of the parameter readFromDevice
        /// <br/>
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="int bankRegion"> Selects if it is program read or write bank</param>
        /// <param name="int bankIndex">0-based index to the whole bank identified by the bank region. This is calcuated from the internal register masks</param>
        /// <param name="bool readFromDevice">true/false flag to determine if a coherency read should be done</param>
        /// <returns>True if the register and field are locked and false if they are not, with the scope being within this DSPLocking instance only</returns>
        public virtual bool GetLockStatus(string bankRegion , int bankIndex, bool readFromDevice)
        {
            DataElement elementholdingbankcombo;
            if (ViaBankAccessCombo(bankIndex, 0x1))
            {
                elementholdingbankcombo = Element(GetAccessFieldName(bankRegion, bankIndex / 64), readFromDevice);
                // The bank's own bit of the field, whatever the other banks' bits hold.
                return (((1UL & (elementholdingbankcombo.DeviceValue >> (bankIndex % 64)))) == 1);
            }
            else
            {
                // Only applicable to Mask registers but ought to return if it is lockable or not in a generic way.
                return BankIsLockable(bankRegion, bankIndex);
            }
        }
        /// <summary>
        /// A read of the register is done to determine the current lock status, which is then returned
        /// <br/>
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="int bankRegion"> Selects if it is program read or write bank</param>
        /// <param name="int bankIndex">0-based index to the whole bank identified by the bank region. This is calcuated from the internal register masks</param>
        /// <returns>True if the register and field are locked and false if they are not, with the scope being within this DSPLocking instance only</returns>
        public virtual bool GetLockStatus(string bankRegion , int bankIndex)
        {
            return GetLockStatus(bankRegion, bankIndex,true);
        }
        
        #endregion

        #region Public MPU Override API

        /// <summary>
        /// Locks the MPU. 
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <return> WM_RESULT Object showing success/failure.</return>
        public virtual WM_RESULT LockMPU()
        {
            WM_RESULT result  = new WM_RESULT();
            if (!SoftwareRereadAccessBits)
            {             
                // When software reread is on, no write is made and an empty result is returned.
                // Unlocking has no such guard.
                result = LockUnLockRegion(m_perFileLockFieldNames.Count,  true, false);
            }
            return result;
        }

        /// <summary>
        /// Unlocks the MPU. 
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <return> WM_RESULT Object showing success/failure.</return>
        public virtual WM_RESULT UnLockMPU()
        {
            return LockUnLockRegion(m_perFileLockFieldNames.Count, false, false);
        }

        /// <summary>
        ///retrieve the lock status of the MPU and thus the bank access modification. 
        /// <br/>
        /// A read of the register is done to determine the current lock status, which is then returned
        /// The read used can be optinally forced or not, with the use of the parameter readFromDevice
        /// <br/>
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="bool readFromDevice">true/false flag to determine if a coherency read should be done</param>
        /// <returns>True if the MPU is locked and false if it is not, with the scope being within this DSPLocking instance only.</returns>
        public virtual bool GetMPULockStatus(bool readFromDevice)
        {
            return GetRegionLockStatus(m_perFileLockFieldNames.Count, readFromDevice);
        }

        /// <summary>
        /// retrieve the lock status of the MPU and thus the bank access modification. A read of the register is done to determine the current lock status, which is then returned
        /// <br/>
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param>none</param>
        /// <returns>True if the MPU is locked and false if it is not, with the scope being within this DSPLocking instance only.</returns>
        public virtual bool GetMPULockStatus()
        {
            return GetMPULockStatus(true);
        }
        /// <summary>
        /// Retrieve the multiple memory types the Region spans
        /// </summary>
        /// <returns>String array with memory types</returns>
        public virtual string[] GetMemoryTypes()
        {
            return m_bankRegions;
        }

        /// <summary>
        /// Determine if a MPU violation has occured
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string region">name of the lock field to make this determination upon</param>
        /// <param name="string type">name of the field holding the type of error to make this judgement upon</param>
        /// <param name="readFromDevice">true/false flag to determine if a coherency read should be done. This has an impact on which register is used.</param>
        /// <returns>true if the accessed memory region was violated when the type was attempted with the given layout and state of the lock memory, false if otherwise</returns>
        public virtual bool ViolationOccurred(string region, string type, bool readFromDevice)
        {
            DataElement regionElement = Element(region, readFromDevice);

            // A violation needs the region to be locked and the type field to be non-zero.
            return((regionElement.UserValue == LockEnabledValue) && (Element(type, readFromDevice).UserValue > 0));
        }

        /// <summary>
        /// Determine if a MPU violation has occured
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string region">name of the lock field to make this determination upon</param>
        /// <param name="string type">name of the field holding the type of error to make this judgement upon</param>
        /// <returns>true if the accessed memory region was violated when the type was attempted with the given layout and state of the lock memory, false if otherwise</returns>
        public virtual bool ViolationOccurred(string region, string type)
        {
            return ViolationOccurred(region, type, true);
        }

        /// <summary>
        /// Determine if a MPU violation has occured
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string region">name of the lock field to make this determination upon</param>
        /// <param name="bool readFromDevice">true/false flag to determine if a coherency read should be done. This has an impact on which register is used</param>
        /// <returns>true if the accessed memory region was violated</returns>
        public virtual bool ViolationOccurred(string region, bool readFromDevice)
        {           
            // The address field name comes from GetViolationAddressFieldName, which returns an
            // empty string here unless overridden.
            return ((Element(region, readFromDevice).UserValue == LockEnabledValue) && (Element(GetViolationAddressFieldName(region), readFromDevice).UserValue > 0));
        }

        /// <summary>
        /// Determine if a MPU violation has occured
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string region">name of the lock field to make this determination upon</param>
        /// <returns>true if the accessed memory region was violated</returns>
        public virtual bool ViolationOccurred(string region)
        {
            return ViolationOccurred(region, true);
        }

        /// <summary>
        /// Clears down all MPU violation (and lock) status flags for a given region
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string region">name of the lock field to clear</param>
        /// <returns>WM_RESULT Object showing success/failure.</returns>
        public virtual WM_RESULT ClearViolationStatus(string region)
        {
            return new WM_RESULT();
        }

        /// <summary>
        /// Clears down all MPU violation (and lock) status flags
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <returns>WM_RESULT Object showing success/failure.</returns>
        public virtual WM_RESULT ClearViolationStatus()
        {
            return new WM_RESULT();
        }

        /// <summary>
        /// Retrieve the address that resulted in the memory violation
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string region">name of the lock field to make this determination upon</param>
        /// <param name="bool readFromDevice">true/false flag to determine if a coherency read should be done</param>
        /// <returns>the address that resulted in the memory violation</returns>
        public virtual ulong GetViolationAddress(string region, bool readFromDevice)
        {
            return Element(GetViolationAddressFieldName(region), readFromDevice).UserValue;
        }
        
        /// <summary>
        /// Retrieve the address that resulted in the memory violation
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string region">name of the lock field to make this determination upon</param>
        /// <returns>the address that resulted in the memory violation</returns>
        public virtual ulong GetViolationAddress(string region)
        {
            return GetViolationAddress(region, true);
        }

        /// <summary>
        /// Retrieve the Source bits that resulted in the memory violation
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string region">name of the lock field to make this determination upon</param>
        /// <param name="bool readFromDevice">true/false flag to determine if a coherency read should be done</param>
        /// <returns>the Source bits that resulted in the memory violation</returns>
        public virtual ulong GetViolationSource(string region, bool readFromDevice)
        {
            return Element(GetViolationSourceFieldName(region), readFromDevice).UserValue;
        }
        
        /// <summary>
        /// Retrieve the Source bits that resulted in the memory violation
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string region">name of the lock field to make this determination upon</param>
        /// <returns>the Source bits that resulted in the memory violation</returns>    
        public virtual ulong GetViolationSource(string region)
        {
            return GetViolationSource(region, true);
        }

        /// <summary>
        /// Determine the type of operation that caused the memory violation of a locked region
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string region">name of the lock field to make this determination upon</param>
        /// <param name="bool readFromDevice">true/false flag to determine if a coherency read should be done</param>
        /// <returns>True if the offending activity is a write. False if the offending access is a read</returns>  
        public virtual bool ViolationWasWrite(string region, bool readFromDevice)
        {
            return true;
        }

        /// <summary>
        /// Determine the type of operation that caused the memory violation of a locked region
        /// This method is virtual and can be overriden, where appropriate, to deal with special lock/unlock instructions.
        /// </summary>
        /// <param name="string region">name of the lock field to make this determination upon</param>
        /// <returns>True if the offending activity is a write. False if the offending access is a read</returns>  
        public virtual bool ViolationWasWrite(string region)
        {
            return ViolationWasWrite(region, true);
        }

        #endregion

        #region api Polling extensions
        /// <summary>
        /// Starts Polling on a new thread to keep MPU Lock statuses updated regularly.
        /// <br/>
        /// Useful if actions are time-snesitive such as the need to lock and unlock around a burst write or sequence of writes where excessive reads on each write will cause the test steps to run too slowly.
        /// <br/>
        /// Best practice is to ensure no reads to the hardware are in process and the lock state is suitably known prior to beginning the co-ordination of activity that will rely upon the polling thread state.
        /// <br/>
        /// </summary>
        /// <return> WM_RESULT Object showing success/failure for thread creation and starting also</return>
        public virtual WM_RESULT BeginPolling()
        {
            WM_RESULT result = new WM_RESULT();

            if (SoftwareRereadAccessBits == false)
            {
                 // Polling needs software reread. Otherwise this call does nothing except return
                 // the error.
                 result = WM_RESULT.WMR_UNSUPPORTED;  // Not Applicalble for hardware rereads.
            }
            else
            {
                if (m_pollingThreadRunning == false)
                { 
                    // starting thread code here with maximum polling thread priority.
                    m_pollingThreadRunning = true;
                    m_pollingThread = new Thread(new ThreadStart(MPUPollingThreadLoop));
                    m_pollingThread.IsBackground = true;
                    m_pollingThread.Name = this.Prefix + "MPUThread";
                    // The highest priority lets polls keep to their interval while tests produce
                    // heavy foreground load.
                    m_pollingThread.Priority = ThreadPriority.Highest;
                    UpdateBankLockStatuses();
                    m_pollingThread.Start();
                }
                else
                {
                    result = WM_RESULT.WMR_BUSY;  // attempt to begin another thread failed
                }
            }
            return result; 
        }

        /// <summary>
        /// Stops Polling on the polling thread to discontinue keeping MPU Lock statuses updated at the set interval. 
        /// </summary>
        /// <return> WM_RESULT Object showing success/failure for thread termination.</return>
        public virtual WM_RESULT EndPolling()
        {
            WM_RESULT result = new WM_RESULT();

            if (SoftwareRereadAccessBits == false)
            {
                result = WM_RESULT.WMR_UNSUPPORTED;  // Not Applicalble for hardware rereads.
            }
            else
            {
                if (m_pollingThreadRunning == true)
                {
                    // terminating thread code here.
                    m_pollingThreadRunning = false;
                    // This blocks until the thread leaves its loop, which can take up to one
                    // polling interval.
                    m_pollingThreadExitEvent.WaitOne();
                    // Reset, so the next EndPolling waits for the next thread.
                    m_pollingThreadExitEvent.Reset();
                    m_pollingThread = null;
                }
                else
                {
                    result = WM_RESULT.WMR_NOT_FOUND;   // attempt to terminate an non-existant thread
                }
            }
            return result; 
        }
        /// <summary>
        /// Determines if Polling on the polling thread is actively in progress
        /// </summary>
        /// <param name="none"> no parameters </param>
        /// <returns>true if polling thread is running </returns>
        public virtual bool IsPolling()
        {
            return m_pollingThreadRunning; 
        }
        /// <summary>
        /// Retrieves the value in milliseconds that the polling thread sleeps in between polls when the polling thread is running. 
        /// </summary>
        /// <param name="none"> no parameters </param>
        /// <returns>The value in milliseconds that the polling thread sleeps in between polls when the polling thread is running. </returns>            
        public virtual int GetPollingInterval()
        {
            // Intervals at or below the default fall back to the fine clock. Only larger set
            // values are used.
            return (InternalStaticLiterals.kdefaultLockingPollClockms < m_pollingInterval)?(int)m_pollingInterval:(int)InternalStaticLiterals.kfineLockingPollClockms;
        }
        /// <summary>
        /// sets the value in milliseconds that the polling thread sleeps in between polls when the polling thread is running. 
        /// <br/>
        /// This value should not be too small because of the MPU Locking driver processing and HW Reread processing interfering with eachother and not allowing enough time for setting/access of the MPU and registers.
        /// </summary>
        /// <param name="interval"> The value in milliseconds that the polling thread sleeps in between polls </param>
        public virtual void SetPollingInterval(int interval)            
        {
            // Raises any request at or below the fine limit, including zero and negative values,
            // to that limit.
            m_pollingInterval = (InternalStaticLiterals.kfineLockingPollClockms < interval)?(uint)interval:(uint)InternalStaticLiterals.kfineLockingPollClockms;
            
        }
        /// <summary>
        /// Retrieves the value of the number of polls conducted since the counter was last reset. This method can be used to confirm assited DSP locking is in use.
        /// </summary>
        /// <param name="none"> no parameters </param>
        /// <returns>The number of polls conducted since the counter was last reset.</returns>            
        public int GetPollCount()
        {
            int reply = m_pollCount;
            return reply;
        }
        /// <summary>
        /// Resets the counter of polls conducted since the counter was last reset.
        /// </summary>
        /// <param name="none"> no parameters </param>
        /// <returns>No return.</returns>            
        public void ResetPollCount()
        {
            m_pollCount = 0; 
        } 

        #endregion
        #region Private Methods

        //===========================================================================
        // Parse Lock Register
        //===========================================================================
        private void ParseRegion(DataRegion region, string prefix, List<MPURegionBankDef> mpuRegionBanks )
        {
            // Holds the shared combinations lock for the whole parse, so parses from several
            // instances, and EnsureLockCombinationsMPU, never overlap.
            lock (DSPLockCombinations.GetLockCombinationsSync())
            {
                // process locks
                m_masterLockFieldNames.Clear();
                m_perFileLockFieldNames.Clear();
                m_nMaxAvailableBanks = 0;
                List<DataElement> lockFields = null;
                List<DataElement> statusFields = null;
                Dictionary<string, MPURegionBankDef> newMPUmap = new Dictionary<string, MPURegionBankDef>();

                // Uses the fields m_region and m_prefix, not the parameters. Callers must set both
                // fields before calling.
                if (!DSPLockCombinations.OrganiseElements(m_region, m_prefix, out lockFields, out statusFields))
                {
                    WA_RESULT logData = new WA_RESULT(0, 201356195);
                    // If OrganiseElements leaves either list null, these Count reads throw before
                    // the log is written.
                    logData.Add("Lock Fields", (uint)lockFields.Count);
                    logData.Add("Status Fields", (uint)statusFields.Count);
                    logData.Add("GeneratedBy", System.Reflection.MethodBase.GetCurrentMethod().ToString());
                    Miratia.ApplicationLogging.LoggerFactory.GetAppLogger().Log(logData);
                    // On failure the lists stay cleared and the bank count stays zero, so the
                    // instance acts as if it has no locks.
                    return;
                }

                foreach (DataElement statusfield in statusFields)
                {
                    // Once set, this flag is not cleared by later parses.
                    if (m_bMPUControllableFromSoftware == false )
                    {
                        // A status field that protects no other lock and whose name contains a
                        // program read or write marker marks the MPU as controllable from
                        // software.
                        if((!ProtectsAnotherLock(statusfield))&&(statusfield.Name.Contains(Literals.StaticLiterals.kprogramW)||statusfield.Name.Contains(Literals.StaticLiterals.kprogramR)))
                        { 
                            m_bMPUControllableFromSoftware = true;
                        }                        
                    }

                    // Status fields that protect no other lock become master fields. The first one
                    // added becomes m_masterLockFieldNames[0], which all MPU-region calls use.
                    if (!ProtectsAnotherLock(statusfield))
                    {
                       m_masterLockFieldNames.Add(statusfield.Name);
                    }                   
                    else
                    {
                        m_perFileLockFieldNames.Add(statusfield.Name);
                    }                    
                }
  
                foreach (DataElement lockField in lockFields)
                {
                    // if this bitfield is a bank field then we must add it to the bank field list
                    if (lockField.Name.Contains(DSPLockCombinations.dbanklockname[0]) || lockField.Name.Contains(DSPLockCombinations.dbanklockname[1]))
                    {
                        // Each bank lock field adds its bit width. Example: two 32-bit bank fields
                        // give 64 available banks, read as 32 per bank region elsewhere.
                        m_nMaxAvailableBanks += (int)lockField.Width;
                        m_masterLockFieldNames.Add(lockField.Name);
                    }
                    else
                    {
                        // otherwise this is a resource file ie - Remapping/Wrapper/etc
                        if ((m_region.GetElement(lockField.Name) != null) && (m_masterLockFieldNames.Count == 0 || lockField.Name != m_masterLockFieldNames[0]))
                        {
                            // Skips names already added from the status fields, so a field listed
                            // as both status and lock appears once.
                            if (!m_perFileLockFieldNames.Contains(lockField.Name))
                            {
                                m_perFileLockFieldNames.Add(lockField.Name);
                            }                            
                            if (MPURegionID.dictClassesForResourceRelativeLocks.ContainsKey(lockField.Name))
                            {                              
                                    MPURegionID temprid = MPURegionID.dictClassesForResourceRelativeLocks[lockField.Name];
                                    MPURegionBankDef bankDef = new MPURegionBankDef(temprid.ID, temprid.File, temprid.Offset);

                                if (mpuRegionBanks != null)
                                {
                                    foreach (MPURegionBankDef x in mpuRegionBanks)
                                    {                                    
                                        if (bankDef.CompareTo(x) == 0)
                                        {
                                            // The default lock state is copied from the matching
                                            // definition. Both branches of this condition yield
                                            // x.RegionDefaultLockState.
                                            bankDef.RegionDefaultLockState = ((x.RegionDefaultLockState == (ulong)Literals.MpuRegiondefaultLockState.unlocked)?(ulong)Literals.MpuRegiondefaultLockState.unlocked: x.RegionDefaultLockState);                                     
                                            break;
                                        }                              
                                    }
                                }
                                // Dictionary.Add throws on a duplicate key, so two lock fields
                                // mapping to the same bank definition name abort the parse while
                                // the lock is still held.
                                newMPUmap.Add(bankDef.Name,bankDef);
                            }
                            else
                            {
                                newMPUmap.Add(lockField.Name, null);
                            }
                        }
                    }
                }
                // The map is swapped in whole, so a failed parse before this point leaves the
                // previous map in place.
                m_mpuDefaultLockCombinations = newMPUmap;
                DSPLockCombinations.EnsureLockCombinationsMPU(m_masterLockFieldNames, m_perFileLockFieldNames, m_region, newMPUmap);
            }
        }


        //===========================================================================
        // Parse Lock Register
        //===========================================================================
        private void ParseRegion(DataRegion region, string prefix)
        {
            // process locks
            m_perFileLockFieldNames.Clear();
            m_nMaxAvailableBanks = 0;
            List<DataElement> lockFields = null;
            List<DataElement> statusFields = null;

            if (!DSPLockCombinations.OrganiseElements(m_region, m_prefix, out lockFields, out statusFields))
            {
                WA_RESULT logData = new WA_RESULT(0, 201356195);
                logData.Add("Lock Fields", (uint)lockFields.Count);
                logData.Add("Status Fields", (uint)statusFields.Count);
                logData.Add("GeneratedBy", System.Reflection.MethodBase.GetCurrentMethod().ToString());
                Miratia.ApplicationLogging.LoggerFactory.GetAppLogger().Log(logData);
                return;
            }
            foreach (DataElement lockField in lockFields)
            {
                // if this bitfield is a bank field then we must add it to the bank field list
                if(lockField.Name.Contains(DSPLockCombinations.dbanklockname[0])|| lockField.Name.Contains(DSPLockCombinations.dbanklockname[1]))
                {                
                    m_nMaxAvailableBanks += (int)lockField.Width;
                }
                else
                {
                    // otherwise this is a resource file ie - Remapping/Wrapper/etc but no ordering notion needed.
                    if ((m_region.GetElement(lockField.Name) != null) && (lockField.Name != m_masterLockFieldNames[0]))
                    {
                        m_perFileLockFieldNames.Add(lockField.Name);
                    }
                }
            }       
        }
        #endregion
        #region api DSP Locking MPU support Modifications (*do not use/internal use only)

        /// <summary>
        ///  helper for LockUnLockMPUBank() 
        /// </summary>
        /// <param name="string conditionalLockFieldName"> Selects lock field name relevant to lock accessed</param>
        /// <param name="ulong bitIndex">0-based index to the whole bank identified by the bank region. This is calcuated from the internal register masks </param>
        /// <param name="bool forLock"> whether the sequence is locking or unlocking instruction</param>
        /// <returns>WM_RESULT Object showing success/failure.</returns>
        private WM_RESULT LockUnlockBank(string conditionalLockFieldName, ulong bitIndex, bool forLock)
        {
            return LockUnlockBank(conditionalLockFieldName, bitIndex, forLock, false);
        }

        /// <summary>
        ///  helper for LockUnLockMPUBank() 
        /// </summary>
        /// <param name="string conditionalLockFieldName"> Selects lock field name relevant to lock accessed</param>
        /// <param name="ulong bitIndex">0-based index to the whole bank identified by the bank region. This is calcuated from the internal register masks </param>
        /// <param name="bool forLock"> whether the sequence is locking or unlocking instruction</param>
        /// <param name="bool defaultLock"> whether this command is for setting or resetting the current default lock setting</param>
        /// <returns>WM_RESULT Object showing success/failure.</returns>
        private WM_RESULT LockUnlockBank(string conditionalLockFieldName, ulong bitIndex, bool forLock, bool defaultLock)
        {
            UInt64 valueToWrite;
            if (m_pollingThreadRunning == true)
            {
                m_busyPollingMutex.WaitOne();
                // Uses the cached value, not a fresh read, so the result is only as current as the
                // last read of this field, whether by the polling thread or by a caller.
                ulong regvalue =  Element(conditionalLockFieldName, false).DeviceValue;
                // Unlocking clears only bit bitIndex of the last read value and keeps the other
                // bits. Example: regvalue 0b1011 with bitIndex 1 gives 0b1011 - 0b0010 = 0b1001.
                // Locking instead writes a word with at most one bit set, 1 << bitIndex when
                // defaultLock is true and 0 otherwise, so every other bit of the field is written
                // as zero.
                valueToWrite = forLock == true ? ((UInt64)((defaultLock ? (ulong)1ul : (ulong) 0ul) << (int)bitIndex)) : ((UInt64)(regvalue - (regvalue & (ulong)(1ul << (int)bitIndex))));
                WM_RESULT result = m_region.WriteValueToElement(conditionalLockFieldName, valueToWrite);
                m_busyPollingMutex.ReleaseMutex();
                return result;
            }
            else
            {
                ulong regvalue =  Element(conditionalLockFieldName, false).DeviceValue;
                valueToWrite = forLock == true ? ((UInt64)((defaultLock ? (ulong)1ul : (ulong) 0ul) << (int)bitIndex)): ((UInt64)(regvalue - (regvalue & (ulong)(1ul << (int)bitIndex))));
            }            
            return m_region.WriteValueToElement(conditionalLockFieldName,valueToWrite);
        }

        /// <summary>
        ///  helper for GetRegionLockStatus(): reads the lock field and extracts a single lock bit
        /// </summary>
        /// <param name="s">name of the lock field</param>
        /// <param name="bit">0-based index to the lock bit</param>
        /// <returns>WM_RESULT Object showing success/failure.</returns>
        private WM_RESULT getlockStatus(string s, uint bit)
        {
            return getlockStatus(s, bit, true);
        }

        /// <summary>
        ///  helper for GetRegionLockStatus(): reads the lock field; LockValue takes the lock bit from it
        /// </summary>
        /// <param name="s">name of the lock field</param>
        /// <param name="bit">0-based index to the lock bit</param>
        /// <param name="readFromDevice">true/false flag to determine if a coherency read should be done</param>
        /// <returns>WM_RESULT Object showing success/failure.</returns>
        private WM_RESULT getlockStatus(string s, uint bit, bool readFromDevice)
        {
            WM_RESULT result;
            if (m_pollingThreadRunning == false)
            {
                result =  m_region.ReadElement(s, readFromDevice);
            }
            else
            {
                m_busyPollingMutex.WaitOne();
                result = m_region.ReadElement(s, readFromDevice);
                m_busyPollingMutex.ReleaseMutex();
            }
            if (!WMResult.Succeeded(result))
            {
                result = WM_RESULT.WMR_READ_FAILED;  // unable to determine lock status of register
                WA_RESULT logData = new WA_RESULT(Miratia.Boards.Board.BoardId, 0x0301000A);
                logData.Add("GeneratedBy", "Miratia.WISCE.Core.DSPLocking.getlockStatus()");
                Miratia.ApplicationLogging.LoggerFactory.GetAppLogger().Log(logData);
            }
            return result;
        }
        /// <summary>
        /// Designed to work with Access packs only. 
        /// This function will update lock statuses or perform a dummy hardware lock read depending on the setting of UseNativeLockReread.
        /// Internal use only. Use an Update function from a high level tester instead of this.
        /// </summary>
        private void MPUPollingThreadLoop()
        {
            while (m_pollingThreadRunning == true)
            {
                // Sleeping first means the first poll comes one interval after start. BeginPolling
                // has already refreshed the values.
                Thread.Sleep(GetPollingInterval());
                // The increment is not atomic, and reads from other threads may see an older
                // value.
                m_pollCount++;
                if (UseNativeLockReread == false)
                { 
                    UpdateRegionLockStatuses();
                }
                else
                { 
                    // Bank 0 of the first bank region makes a hardware read that keeps the lock
                    // state fresh.
                    GetLockStatus(m_bankRegions[0] ,0);                    
                }
            }
            // This signals the exit event that EndPolling waits for.
            FinishMPUPollingThreadLoop();
            return; 
        }
        /// <summary>
        /// Designed to work with Access packs only. Applies a lock state to an MPU bank.
        /// Internal use only. Use an Update function from a high level tester instead of this.
        /// </summary>
        /// <param name="string bankRegion"> Selects if it is program read bank or program write bank</param>
        /// <param name="int bankIndex">0-based index to the whole bank identified by the bank region. This is calcuated from the internal register masks</param>
        /// <param name="bool @lock"> lock instruction or unlock instr i.e. true for lock</param>
        /// <returns>WM_RESULT Object showing success/failure.</returns>
        private WM_RESULT LockUnLockMPUBank(string bankRegion, int bankIndex, bool @lock)
        {
            if (ViaBankAccessCombo(bankIndex, 0x1))
            {
                // Splits the bank index into a register and a bit: bank 70 maps to register 1, bit
                // 6.
                return LockUnlockBank(GetAccessFieldName(bankRegion, bankIndex / 64), (UInt64)(bankIndex % 64), @lock);
            }
            else
            {
                WM_RESULT bankvalid = WM_RESULT.WMR_UNSUPPORTED;            // no bank locking for registers not featuring a lockwhen access bit is modifiable
                WA_RESULT logData = new WA_RESULT(Miratia.Boards.Board.BoardId, 0x03010002);
                logData.Add("GeneratedBy", "Miratia.WISCE.Core.DSPLocking.LockUnlockMPUBank()");
                Miratia.ApplicationLogging.LoggerFactory.GetAppLogger().Log(logData);
                return bankvalid;
            }
        }
        
        #endregion

        #region IDisposable

        /// <summary>
        /// Stops any polling and releases the synchronisation objects.
        /// </summary>
        /// <param name="disposing">true when called from Dispose()</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Polling must stop before the mutex and event close, or the thread would use
                // closed handles.
                if (m_pollingThreadRunning)
                {
                    EndPolling();
                }
                if (m_busyPollingMutex != null)
                {
                    m_busyPollingMutex.Close();
                }
                if (m_pollingThreadExitEvent != null)
                {
                    m_pollingThreadExitEvent.Close();
                }
            }
        }

        /// <summary>
        /// Releases the resources held by this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Holds a set of status fields together with their region.
        /// </summary>
        [LicenseProvider(typeof(ReliseLicenseProvider))]
        private class StatusFieldSet : IDisposable
        {
            private int                 m_index;
            private List<IDataElement>  m_statusFields;
            private DataRegion          m_region;

            static StatusFieldSet()
            {
                LicenseManager.Validate(typeof(StatusFieldSet));
            }

            public StatusFieldSet(List<DataElement> statusFields, DataRegion region, int index)
            {
                // Copies the input list, so later changes to the caller's list do not reach this
                // set. A null input gives an empty set.
                m_statusFields = (statusFields != null) ? new List<IDataElement>(statusFields) : new List<IDataElement>();
                m_region = region;
                m_index = index;
            }

            public int Index
            {
                get { return m_index; }
                set { m_index = value; }
            }

            public List<IDataElement> StatusFields
            {
                get { return m_statusFields; }
            }

            public DataRegion Region
            {
                get { return m_region; }
            }

            protected virtual void Dispose(bool disposing)
            {
                if (disposing && m_statusFields != null)
                {
                    m_statusFields.Clear();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

    }
}
