using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Miratia.WISCE.Common.ICore
{
    /// <summary>
    /// A read-only collection of data regions on a device
    /// </summary>
    [ComVisible(false)]
    public class DataRegionCollection : ReadOnlyCollection<IDataRegion>, IDataRegionCollection
    {
        /// <summary>
        /// Constructor - populate with all data regions supported by a device
        /// </summary>
        /// <param name="regions">The regions to be managed by the collection.</param>
        public DataRegionCollection(IDataRegion[] regions)
            : base(regions)
        {
        }

        /// <summary>
        /// Gets the data regions matching the given index in the collection. This method
        /// returns an IDataRegion object. If IDataRegion2 is desired, it should be cast
        /// or DataRegionCollection2 used instead.
        /// </summary>
        /// <param name="index">The index of item to return.</param>
        /// <returns>The item corresponding to <paramref name="index"/>.</returns>
        IDataRegion IDataRegionCollection.this[int index]
        {
            get
            {
                return base[index];
            }
        }
    }

    /// <summary>
    /// A read-only collection of data regions on a device, with methods for compability with COM/VB6
    /// </summary>
    [ComVisible(false)]
    public class DataRegionCollection2 : DataRegionCollection, IDataRegionCollection2
    {
        /// <summary>
        /// Constructor - populate with all data regions supported by a device
        /// </summary>
        /// <param name="regions">The regions to be managed by the collection.</param>
        public DataRegionCollection2(IDataRegion2[] regions)
            : base(System.Array.ConvertAll(regions, item => (IDataRegion)item))
        {
        }

        /// <summary>
        /// Returns the region corresponding to a position in the region list. Prefer this method
        /// over the normal indexer, since the IDataRegion2 type is returned directly rather than
        /// having to cast it from IDataRegion.
        /// </summary>
        /// <param name="index">The index of the item to return</param>
        /// <returns>The element matching <paramref name="index"/>.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if <paramref name="index"/> is out of
        /// range.</exception>
        IDataRegion2 IDataRegionCollection2.this[int index]
        {
            get
            {
                return (IDataRegion2)base[index];
            }
        }

        /// <summary>
        /// Gets the data regions matching the given index in the collection. This method
        /// returns an IDataRegion object. If IDataRegion2 is desired, it should be cast
        /// or DataRegionCollection2 used instead.
        /// </summary>
        /// <param name="index">The index of item to return.</param>
        /// <returns>The item corresponding to <paramref name="index"/>.</returns>
        IDataRegion IDataRegionCollection.this[int index]
        {
            get
            {
                return base[index];
            }
        }
    }

    /// <summary>
    /// The difference in value between two data elements, including the notional value after a write
    /// </summary>
    public class ValueDifference
    {
        System.Nullable<ulong> m_firstValue;
        System.Nullable<ulong> m_secondValue;
        IDataElement m_firstElement;
        IDataElement m_secondElement;

        /// <summary>
        /// Constructor - populate the value difference
        /// </summary>
        /// <param name="firstValue">Initial value of the element and, if appropriate, the data shadow (after a write).</param>
        /// <param name="secondValue">Final value of the element.</param>
        /// <param name="firstElement">The data element itself</param>
        /// <param name="secondElement">The comparison with data element</param>
        public ValueDifference(System.Nullable<ulong> firstValue, System.Nullable<ulong> secondValue, IDataElement firstElement, IDataElement secondElement)
        {
            m_firstValue = firstValue;
            m_secondValue = secondValue;
            m_firstElement = firstElement;
            m_secondElement = secondElement;
        }

        /// <summary>
        /// Retrieves initial element value (and possibly immediately written value)
        /// </summary>
        public System.Nullable<ulong> FirstValue
        {
            get { return m_firstValue; }
        }

        /// <summary>
        /// Retrieves final element value
        /// </summary>
        public System.Nullable<ulong> SecondValue
        {
            get { return m_secondValue; }
        }

        /// <summary>
        /// Retrieves first data element
        /// </summary>
        public IDataElement FirstElement
        {
            get { return m_firstElement; }
        }

        /// <summary>
        /// Retrieves second data element
        /// </summary>
        public IDataElement SecondElement
        {
            get { return m_secondElement; }
        }
    }

    /// <summary>
    /// A collection of register differences for a (sub)set of device mnemonics.
    /// </summary>
    [ComVisible(false)]
    public class CompareResultDictionary : Dictionary<string, ValueDifference> { }
}
