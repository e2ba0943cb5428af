/*
 * Describes one access field: its index, a 64-bit mask of available banks, a mask width, a stored
 * bank count and a table of bank names keyed by bank index. Three constructors build it from plain
 * values, from an MPUAccessDTO, or empty, and a licence check runs once before the type is first
 * used.
 */
using System;
using System.Collections.Generic;
using Miratia.WISCE.DTOs.MPU;
using System.ComponentModel;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(LicenceProviders.WISCELicenceProvider))]
    public class MPUAccessInfoDef
    {
        private int _AccessIndex;
        private int _AvailbleBankCount;
        private int _MaskWidth;
        private ulong _bankMask;
        /// <summary>
        /// Keyed by int rather than held in a list, so names can be stored for any set of bank
        /// indices, with gaps between them.
        /// </summary>
        private Dictionary<int, String> _BankNames;

        /// <summary>
        /// Takes the mask as a ulong and the names as a dictionary, the same types as _bankMask and
        /// _BankNames.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MPUAccessInfoDef(int accessIndex, ulong availableBanks, Dictionary<int, String> banks)
        {
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MPUAccessInfoDef(MPUAccessDTO accessDTO)
        {
        }

        /// <summary>
        /// Leaves every field at its default value: zero for the index, counts, width and mask, and
        /// null for the name table.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MPUAccessInfoDef()
        {
        }

        public int AccessIndex
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
        }

        public ulong AvailableBanksMask
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 0UL;
            }
        }

        /// <summary>
        /// The int index is the same kind of key as the one used by _BankNames.
        /// </summary>
        public string this[int index]
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public int AvailableBanksCount
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
        }

        public int CountOfDefinedBankNames
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean BankIsLockable(int bankBitIndex)
        {

            return true;

        }

        /// <summary>
        /// Checked once per application domain on first use, as in the other licensed types; if the
        /// licence is refused, every later use of MPUAccessInfoDef fails with
        /// TypeInitializationException.
        /// </summary>
        static MPUAccessInfoDef()
        {
            LicenseManager.Validate(typeof(MPUAccessInfoDef));
        }
    }
}
