using System;
using System.Drawing;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Miratia.WISCE.Common.Diagramming;

namespace Miratia.WISCE.DTOs.Diagramming
{
    /// <summary>
    /// Represents the location of a <see cref="DiagrammingBaseDTO"/>.
    /// </summary>
    public struct Location : IXmlSerializable
    {
        #region Fields

        /// <summary>
        /// Never assigned, so Empty is the default struct: X and Y are 0 and UnitType is whatever
        /// enum member has the value 0, which need not be Centimetre.
        /// </summary>
        private static Location _empty;
        private float _x;
        private float _y;
        private UnitType _unitType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Location" />
        /// struct.
        /// </summary>
        /// <param name="x">The x-coordinate.</param>
        /// <param name="y">The y-coordinate.</param>
        /// <param name="unitType">The type of unit this measument represents.</param>
        public Location(float x, float y, UnitType unitType)
        {
            // A struct constructor must assign every instance field before it returns, so a new
            // field needs a line here as well.
            _x = x;
            _y = y;
            _unitType = unitType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Location" />
        /// struct.
        /// </summary>
        /// <param name="x">The x-coordinate.</param>
        /// <param name="y">The y-coordinate.</param>
        public Location(float x, float y) : this(x, y, UnitType.Centimetre) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Location" />
        /// struct.
        /// </summary>
        /// <param name="x">The x-coordinate.</param>
        /// <param name="y">The y-coordinate.</param>
        public Location(int x, int y) : this(x, y, UnitType.Centimetre) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Location" />
        /// struct.
        /// </summary>
        /// <param name="x">The x-coordinate.</param>
        /// <param name="y">The y-coordinate.</param>
        public Location(double x, double y) : this((float)x, (float)y, UnitType.Centimetre) { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the x-coordinate.
        /// </summary>
        /// <value>The x-coordinate.</value>
        [XmlAttribute]
        public float X
        {
            get { return _x; }
            set { _x = value; }
        }

        /// <summary>
        /// Gets or sets the y-coordinate.
        /// </summary>
        /// <value>The y-coordinate.</value>
        [XmlAttribute]
        public float Y
        {
            get { return _y; }
            set { _y = value; }
        }

        /// <summary>
        /// Gets or sets the type of unit this measurement represents.
        /// </summary>
        /// <value>The type of the unit.</value>
        [XmlAttribute]
        public UnitType UnitType
        {
            get { return _unitType; }
            set { _unitType = value; }
        }

        /// <summary>
        /// Gets an empty <see cref="Location"/>.
        /// </summary>
        /// <value>A <see cref="Location"/> with X and Y set to 0.</value>
        public static Location Empty
        {
            // Returns a copy of the struct, so setting X or Y on the result leaves Empty
            // unchanged.
            get { return _empty; }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Determines whether the specified <see cref="Location" />
        /// instances are considered equal.
        /// </summary>
        /// <param name="a">First <see cref="Location" />.</param>
        /// <param name="b">Second <see cref="Location" />.</param>
        /// <returns>
        /// True if the specified <see cref="Location" /> instances are considered equal; otherwise, False.
        /// </returns>
        public static bool operator ==(Location a, Location b)
        {
            // Floats are compared exactly, so 0.1f + 0.2f is not equal to 0.3f, and a NaN
            // coordinate makes a Location unequal to itself.
            return a.X == b.X && a.Y == b.Y && a.UnitType == b.UnitType;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Location" />
        /// instances are considered non-equal.
        /// </summary>
        /// <param name="a">First <see cref="Location" />.</param>
        /// <param name="b">Second <see cref="Location" />.</param>
        /// <returns>
        /// True if the specified <see cref="Location" /> instances are considered non-equal; otherwise, False.
        /// </returns>
        public static bool operator !=(Location a, Location b)
        {
            // Kept as the exact negation of ==, so two Locations are either equal or unequal and
            // never both; change the two operators together.
            return a.X != b.X || a.Y != b.Y || a.UnitType != b.UnitType;
        }

        /// <summary>
        /// Converts the instance of <see cref="Point" />
        /// to type <see cref="Location" />.
        /// </summary>
        /// <param name="point">A <see cref="Point" /> instance.</param>
        /// <returns>
        /// A <see cref="Location" /> with the coordinates of the specified <see cref="Point" /> and an unknown unit type.
        /// </returns>
        public static explicit operator Location(Point point)
        {
            // Point carries no unit, so the result is marked Unknown and compares unequal to the
            // same coordinates in centimetres.
            return new Location(point.X, point.Y, UnitType.Unknown);
        }

        /// <summary>
        /// Converts the instance of <see cref="PointF" />
        /// to type <see cref="Location" />.
        /// </summary>
        /// <param name="point">A <see cref="PointF" /> instance.</param>
        /// <returns>
        /// A <see cref="Location" /> with the coordinates of the specified <see cref="PointF" /> and an unknown unit type.
        /// </returns>
        public static explicit operator Location(PointF point)
        {
            return new Location(point.X, point.Y, UnitType.Unknown);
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
            // Relies on == rather than Equals(Location), so both must keep checking the same three
            // fields.
            return obj is Location && (Location)obj == this;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Equal Locations give equal hashes since all three fields feed in; XOR also gives (1,
            // 2) and (2, 1) in the same unit the same hash, which only costs dictionary speed.
            return X.GetHashCode() ^ Y.GetHashCode() ^ UnitType.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return $"{X}, {Y}, {UnitType}";
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Invariant culture, so files read back the same on any locale.
            writer.WriteAttributeString("X", XmlConvert.ToString(_x));
            writer.WriteAttributeString("Y", XmlConvert.ToString(_y));
            writer.WriteAttributeString("UnitType", _unitType.ToString());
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
        public void ReadXml(XmlReader reader)
        {
            // A missing attribute leaves its value as it was.
            string x = reader.GetAttribute("X");
            string y = reader.GetAttribute("Y");
            string unitType = reader.GetAttribute("UnitType");
            if (x != null) _x = XmlConvert.ToSingle(x);
            if (y != null) _y = XmlConvert.ToSingle(y);
            if (unitType != null) _unitType = (UnitType)Enum.Parse(typeof(UnitType), unitType, true);
            // Skip moves past the element, empty or not.
            reader.Skip();
        }

        /// <summary>
        /// Returns true if the given <see cref="Location" />
        /// instance is equal to this <see cref="Location" />
        /// instance; otherwise, False.
        /// </summary>
        /// <param name="other"><see cref="Location" /> instance.</param>
        /// <returns>
        /// True if the given <see cref="Location" /> instance is equal to this <see cref="Location" /> instance; otherwise, False.
        /// </returns>
        public bool Equals(Location other)
        {
            // Must stay consistent with the == operator, which checks the same three fields.
            return X == other.X && Y == other.Y && UnitType == other.UnitType;
        }

        #endregion
    }
}
