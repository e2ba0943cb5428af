using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Miratia.WISCE.Common.ICore
{
    /// <summary>
    /// A read-only collection of DSP cores on a device.
    /// </summary>
    [ComVisible(false)]
    public class DSPCoreCollection : ReadOnlyCollection<IDSPCore>, IDSPCoreCollection
    {
        /// <summary>
        /// Constructor - populate with all DSP cores supported by a device
        /// </summary>
        /// <param name="cores">The DSP cores to be managed by the collection.</param>
        public DSPCoreCollection(IDSPCore[] cores)
            : base(cores)
        {
        }

        /// <summary>
        /// Returns the DSP core matching the given index in the collection. This method
        /// returns an IDSPCore object. If IDSPCore3 is desired, it should be cast
        /// or DSPCoreCollection2 used instead. 
        /// </summary>
        /// <param name="index">The index of item to return.</param>
        /// <returns>The item corresponding to <paramref name="index"/>.</returns>
        IDSPCore IDSPCoreCollection.this[int index]
        {
            get
            {
                return base[index];
            }
        }
    }

    /// <summary>
    /// A read-only collection of DSP cores on a device, with methods for compability with COM/VB6
    /// </summary>
    [ComVisible(false)]
    public class DSPCoreCollection2 : DSPCoreCollection, IDSPCoreCollection2
    {
        /// <summary>
        /// Constructor - populate with all DSP cores supported by a device
        /// </summary>
        /// <param name="regions">The DSP cores to be managed by the collection.</param>
        public DSPCoreCollection2(IDSPCore3[] regions)
            : base(System.Array.ConvertAll(regions, item => (IDSPCore)item))
        {
        }

        /// <summary>
        /// Returns the DSP core matching the given index in the collection. This method returns
        /// an IDSPCore3 item. Prefer this method over the indexer, as it will avoid the need to
        /// cast between IDSPCore and IDSPCore3 - it provides type-safety where the indexer does not.
        /// </summary>
        /// <param name="index">The index of the item to return.</param>
        /// <returns>The DSP core matching <paramref name="index"/>.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if <paramref name="index"/> is out of
        /// range.</exception>
        IDSPCore3 IDSPCoreCollection2.this[int index]
        {
            get
            {
                return (IDSPCore3)base[index];
            }
        }

        /// <summary>
        /// Returns the DSP core matching the given index in the collection. This method
        /// returns an IDSPCore object. If IDSPCore3 is desired, it should be cast
        /// or DSPCoreCollection2 used instead. 
        /// </summary>
        /// <param name="index">The index of item to return.</param>
        /// <returns>The item corresponding to <paramref name="index"/>.</returns>
        IDSPCore IDSPCoreCollection.this[int index]
        {
            get
            {
                return base[index];
            }
        }
    }
}
