using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Miratia.WISCE.Common.ICore
{
    /// <summary>
    /// A read-only collection of names DSP memory regions for a single algorithm.
    /// </summary>
    [ComVisible(false)]
    public class MemoryRegionCollection : ReadOnlyCollection<IMemoryRegion>, IMemoryRegionCollection
    {
        /// <summary>
        /// Constructor - populate with all the DSP memory regions present in an algorithm
        /// </summary>
        /// <param name="memoryRegions">The memory regions to be managed by the collection.</param>
        public MemoryRegionCollection(IMemoryRegion[] memoryRegions)
            : base(memoryRegions)
        {
        }

        /// <summary>
        /// Returns the DSP memory region matching the given index in the collection
        /// </summary>
        /// <param name="index">The index of item to return.</param>
        /// <returns>The item corresponding to <paramref name="index"/>.</returns>
        IMemoryRegion IMemoryRegionCollection.this[int index]
        {
            get
            {
                return base[index];
            }
        }
    }
}
