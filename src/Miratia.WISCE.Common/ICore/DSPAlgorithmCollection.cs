using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Miratia.WISCE.Common.ICore
{
    /// <summary>
    /// A read-only collection of algorithms running on a device
    /// </summary>
    [ComVisible(false)]
    public class DSPAlgorithmCollection : ReadOnlyCollection<IDSPAlgorithm>, IDSPAlgorithmCollection
    {
        /// <summary>
        /// Constructor - populate with all algorithms running on the DSP at the time of population
        /// </summary>
        /// <param name="algorithms">The algorithms with which to populate the collection.</param>
        public DSPAlgorithmCollection(IDSPAlgorithm[] algorithms)
            : base(algorithms)
        {
        }

        /// <summary>
        /// Returns the algorithms in the collection
        /// </summary>
        /// <param name="index">The index for the algorithm</param>
        /// <returns>The algorithm matching <paramref name="index"/>.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if <paramref name="index"/> is out of
        /// range.</exception>
        IDSPAlgorithm IDSPAlgorithmCollection.this[int index]
        {
            get
            {
                return base[index];
            }
        }
    }
}
