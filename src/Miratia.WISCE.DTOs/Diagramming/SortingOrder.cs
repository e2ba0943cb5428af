using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs.Diagramming
{
    /// <summary>
    /// Represents the order of a <see cref="DiagrammingBaseDTO"/>.
    /// </summary>
    public struct SortingOrder : IXmlSerializable, IEquatable<SortingOrder>
    {
        #region Fields

        /// <summary>
        /// Never assigned, so Empty has a null Order and IsEmpty is true for it.
        /// </summary>
        private static SortingOrder _empty;
        /// <summary>
        /// Null means no order has been assigned; zero is a real order and is not empty.
        /// </summary>
        private int? _order;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SortingOrder" />
        /// struct.
        /// </summary>
        /// <param name="order">The order.</param>
        public SortingOrder(int? order)
        {
            _order = order;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        /// <value>The order.</value>
        [XmlAttribute]
        public int? Order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>True if <see cref="Order"/> is null; otherwise, False.</value>
        public bool IsEmpty
        {
            // Only null makes this empty; an Order of 0 or a negative value still counts as set.
            get { return !Order.HasValue; }
        }

        /// <summary>
        /// Gets an empty <see cref="SortingOrder"/>.
        /// </summary>
        /// <value>A <see cref="SortingOrder"/> with Order set to null.</value>
        public static SortingOrder Empty
        {
            get { return _empty; }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Determines whether the specified <see cref="SortingOrder" />
        /// instances are considered equal.
        /// </summary>
        /// <param name="a">First <see cref="SortingOrder" />.</param>
        /// <param name="b">Second <see cref="SortingOrder" />.</param>
        /// <returns>
        /// True if the specified <see cref="SortingOrder" /> instances are considered equal; otherwise, False.
        /// </returns>
        public static bool operator ==(SortingOrder a, SortingOrder b)
        {
            // Resolves to object.Equals(object, object), so both operands are boxed and the call
            // lands in the override below; the result is the same as Equals(SortingOrder).
            return Equals(a, b);
        }

        /// <summary>
        /// Determines whether the specified <see cref="SortingOrder" />
        /// instances are considered non-equal.
        /// </summary>
        /// <param name="a">First <see cref="SortingOrder" />.</param>
        /// <param name="b">Second <see cref="SortingOrder" />.</param>
        /// <returns>
        /// True if the specified <see cref="SortingOrder" /> instances are considered non-equal; otherwise, False.
        /// </returns>
        public static bool operator !=(SortingOrder a, SortingOrder b)
        {
            return !Equals(a, b);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            return obj is SortingOrder && Equals((SortingOrder)obj);
        }

        /// <summary>
        /// Returns true if the given <see cref="SortingOrder" />
        /// instance is equal to this <see cref="SortingOrder" />
        /// instance; otherwise, False.
        /// </summary>
        /// <param name="other"><see cref="SortingOrder" /> instance.</param>
        /// <returns>
        /// True if the given <see cref="SortingOrder" /> instance is equal to this <see cref="SortingOrder" /> instance; otherwise, False.
        /// </returns>
        public bool Equals(SortingOrder other)
        {
            // Lifted nullable comparison: two null Orders are equal, and null never equals a
            // value, including 0.
            return Order == other.Order;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // A null Order hashes to 0, the same as an Order of 0; they stay unequal, so only
            // lookup speed is affected.
            return Order.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // A null Order gives an empty string rather than throwing.
            return Order.ToString();
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // No attribute when empty.
            if (_order.HasValue)
            {
                writer.WriteAttributeString("Order", System.Xml.XmlConvert.ToString(_order.Value));
            }
        }

        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return null (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema is required, apply the <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute"/> to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            string order = reader.GetAttribute("Order");
            _order = order == null ? (int?)null : System.Xml.XmlConvert.ToInt32(order);
            // Skip moves past the element, empty or not.
            reader.Skip();
        }

        #endregion
    }
}
