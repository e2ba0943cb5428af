/*
 * Describes one region bank: a prefix, the data region it belongs to, a type, a name, a mask
 * width, a region index and a list of MPUAccessInfoDef entries. It is built either from a prefix,
 * a DataRegion and an MPURegionBankDTO, or empty. The public Get methods all take and return plain
 * ints, strings or ulong masks, while the only indexer over the MPUAccessInfoDef entries is
 * private, so the entries never leave the class. Like the other licensed types, it checks its
 * licence once, before first use.
 */
using System;
using System.Collections.Generic;
using Miratia.WISCE.DTOs.MPU;
using System.ComponentModel;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(LicenceProviders.WISCELicenceProvider))]
    public class MPURegionBankDef
    {
        private int _MaskWidth;
        private string _Type;
        private string _RegionBankName;
        /// <summary>
        /// Holds MPUAccessInfoDef entries, which are only reached through the private indexer at
        /// the end of the class and are never returned directly.
        /// </summary>
        private List<MPUAccessInfoDef> _AccessFieldDefs;
        private DataRegion _Region;
        private string _Prefix;
        private int _RegionIndex;
        private string _Name;

        /// <summary>
        /// The bank of an MPU region (MPURegionID), named by its id, file and offset.
        /// </summary>
        public MPURegionBankDef(int id, string file, uint offset)
        {
            _Name = id + ":" + file + "+" + offset;
        }

        public string Name { get { return _Name; } }

        public ulong RegionDefaultLockState { get; set; }

        public int CompareTo(MPURegionBankDef other) { return string.CompareOrdinal(_Name, other._Name); }

        /// <summary>
        /// The prefix is passed in apart from the DTO, so the same MPURegionBankDTO can be paired
        /// with different prefixes or regions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MPURegionBankDef(String prefix, DataRegion region, MPURegionBankDTO mpuRegionBankDTO)
        {
        }

        /// <summary>
        /// Leaves every field at its default, so _AccessFieldDefs is null rather than an empty
        /// list, and the strings and Region are null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MPURegionBankDef()
        {
        }

        public String MemoryRegionName
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Prefix and RegionIndex are the only properties with setters; every other property is
        /// read-only from outside the class.
        /// </summary>
        public String Prefix
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public DataRegion Region
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public String Type
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public String RegionBankName
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public int NumberOfAccessFields
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
        }

        public int RegionIndex
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Takes an access index and returns a ulong, the same 64-bit type as the mask held by each
        /// MPUAccessInfoDef.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ulong GetAvailableBanksMask(int accessIndex)
        {
            return default(ulong);
        }

        /// <summary>
        /// GetAccessIndex and GetAccessBitIndex both take the same bank index and each return an
        /// int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetAccessIndex(int bankIndex)
        {
            return default(int);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetAccessBitIndex(int bankIndex)
        {
            return default(int);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public String GetBankName(int bankIndex)
        {
            return default(String);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public String GetAccessFieldName(int accessIndex)
        {
            return default(String);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetAccessFieldWidth()
        {
            return default(int);
        }

        /// <summary>
        /// This overload takes an access index; the parameterless one below takes none, and the
        /// caller picks between them by whether an access field is named.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetAvailableBanksCount(int accessIndex)
        {
            return default(int);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetAvailableBanksCount()
        {
            return default(int);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean BankIsLockable(int bankIndex)
        {
            return true;
        }

        /// <summary>
        /// Private, so code outside this class works only through the int-based Get methods above.
        /// </summary>
        private MPUAccessInfoDef this[int index]
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return default(MPUAccessInfoDef); }
        }

        /// <summary>
        /// Checked once per application domain before the first use of MPURegionBankDef; if the
        /// licence is refused, this type fails with TypeInitializationException from then on,
        /// whatever the state of the other licensed types.
        /// </summary>
        static MPURegionBankDef()
        {
            LicenseManager.Validate(typeof(MPURegionBankDef));
        }
    }
}
