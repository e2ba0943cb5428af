using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Miratia.WISCE.Common.ICore
{
    /// <summary>
    /// A read-only collection of data elements on a device
    /// </summary>
    [ComVisible(false)]
    public class DataElementCollection : ReadOnlyCollection<IDataElement>, IDataElementCollection
    {
        /// <summary>
        /// Constructor - populate with all data elements supported by a device
        /// </summary>
        /// <param name="elements">The elements to be managed by the collection.</param>
        public DataElementCollection(IDataElement[] elements)
            : base(elements)
        {
        }

        /// <summary>
        /// Returns the element at the given index in the collection
        /// </summary>
        /// <param name="index">The index of the element required.</param>
        /// <returns>The element at <paramref name="index"/>.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if <paramref name="index"/> is out of
        /// range.</exception>
        IDataElement IDataElementCollection.this[int index]
        {
            get
            {
                return base[index];
            }
        }
    }

    /// <summary>
    /// A read-only collection of data elements on a device
    /// </summary>
    [ComVisible(false)]
    public class DataElementCollection2 : DataElementCollection, IDataElementCollection2
    {
        /// <summary>
        /// Constructor - populate with all data elements supported by a device
        /// </summary>
        /// <param name="elements">The elements to be managed by the collection.</param>
        public DataElementCollection2(IDataElement2[] elements)
            : base(System.Array.ConvertAll(elements, item => (IDataElement)item))
        {
        }

        /// <summary>
        /// Returns the element from its position in the collection (IDataElement2)
        /// </summary>
        /// <param name="index">The position of the element required.</param>
        /// <returns>The element at <paramref name="index"/>.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if <paramref name="index"/> is out of
        /// range.</exception>
        IDataElement2 IDataElementCollection2.this[int index]
        {
            get
            {
                return (IDataElement2)base[index];
            }
        }

        /// <summary>
        /// Returns the element from its position in the collection (IDataElement)
        /// </summary>
        /// <param name="index">The position of the element required.</param>
        /// <returns>The element at <paramref name="index"/>.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if <paramref name="index"/> is out of
        /// range.</exception>
        IDataElement IDataElementCollection.this[int index]
        {
            get
            {
                return base[index];
            }
        }
    }

    /// <summary>
    /// Texual and actual value of a listed data element value
    /// </summary>
    public class DataElementValue
    {
        ulong m_value;
        string m_label;

        /// <summary>
        /// Constructor - populate the data element value
        /// </summary>
        /// <param name="value">The actual value.</param>
        /// <param name="label">The text label corresponding to the value.</param>
        public DataElementValue(ulong value, string label)
        {
            m_label = label;
            m_value = value;
        }

        /// <summary>
        /// The actual value.
        /// </summary>
        public ulong Value
        {
            get { return m_value; }
        }

        /// <summary>
        /// The text label.
        /// </summary>
        public string Label
        {
            get { return m_label; }
        }
    }

    /// <summary>
    /// A read-only collection of data element values for a data element
    /// </summary>
    [ComVisible(false)]
    public class DataElementValueCollection : ReadOnlyCollection<DataElementValue>, IDataElementValueCollection
    {
        /// <summary>
        /// Constructor - populate with all data element values for a data element.
        /// </summary>
        /// <param name="elements">The values to be managed by the collection.</param>
        public DataElementValueCollection(DataElementValue[] elements)
            : base(elements)
        {
        }

        /// <summary>Index of the first value kept for an element.</summary>
        public const uint MinIndex = 0;

        /// <summary>The element's latest value, set or read.</summary>
        public ulong Latest { get; set; }

        /// <summary>The value the element held at its last write or read.</summary>
        public ulong PreviousValue { get; set; }

        /// <summary>Whether the latest value is the element's default.</summary>
        public bool IsDefault { get; set; }

        /// <summary>The values in the collection that equal <paramref name="value"/>.</summary>
        public DataElementValueCollection GetElementsByValue(ulong value)
        {
            return new DataElementValueCollection(FindAll(v => v.Value == value).ToArray());
        }

        /// <summary>The values in the collection that <paramref name="match"/> accepts.</summary>
        public System.Collections.Generic.List<DataElementValue> FindAll(System.Predicate<DataElementValue> match)
        {
            return new System.Collections.Generic.List<DataElementValue>(this).FindAll(match);
        }

        /// <summary>
        /// Returns the value at the given index in the collection
        /// </summary>
        /// <param name="index">The index of the value required.</param>
        /// <returns>The value at <paramref name="index"/>.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if <paramref name="index"/> is out of
        /// range.</exception>
        DataElementValue IDataElementValueCollection.this[int index]
        {
            get
            {
                return base[index];
            }
        }
    }
}
