#region Using directives

using System;

using System.Windows.Forms;

#endregion

namespace Miratia.WISCE.UIComponents
{
  /// <summary>
  /// This type defines a set of operations on a notional fixed point type. It allows for the conversion
  /// of fixed point values into more useful .NET types.
  /// </summary>
  public class FixedPointType : IEquatable<FixedPointType>
  {
    #region Constants and Static Members

    /// <summary>
    /// These two constants are private and are not read by any member shown here.
    /// </summary>
    private const int
      MaxBitsAfterDotForMinimum = 8,
      MaxBitsAfterDotForMaximum = 4;

    /// <summary>
    /// The maximum total number of bits that can be represented.
    /// </summary>
    public const int MaxTotalNumberOfBits = 64;

    /// <summary>
    /// Commonly used fixed point types.
    /// </summary>
    public static readonly FixedPointType
      S7F4 = new FixedPointType(true, 7, 4), // [-128, 127.9375]   in Steps of 1/16
      S23F0 = new FixedPointType(true, 23, 0), //[-8388608, 8388607]
      S15F8 = new FixedPointType(true, 15, 8), // [-32768, 32767.996] in Steps of 1/256
      S11F12 = new FixedPointType(true, 11, 12), // [-2048, 2047.9998] in Steps of 1/4096
      S7F16 = new FixedPointType(true, 7, 16), // [-128, 127.99998] in Steps of 1/65536
      S3F20 = new FixedPointType(true, 3, 20), // [-8 - 7.9999] in Steps of 1/1048576
      U24F0 = new FixedPointType(false, 24, 0); // [0, 16777215]

    #endregion

    #region Constructors

    /// <summary>
    /// This constructor creates a fixed point type with the given signedness, number of integer bits
    /// and number of fractional bits.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public FixedPointType(bool isSigned, int numberOfIntegerBits, int numberOfFractionalBits)
    {
      IsSigned = isSigned;
      NumberOfIntegerBits = numberOfIntegerBits;
      NumberOfFractionalBits = numberOfFractionalBits;
      CalculateLimits();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Specifies whether the fixed point type used by the converter is signed (true) or 
    /// unsigned (false).
    /// </summary>
    public bool IsSigned { get; private set; }

    /// <summary>
    /// Specifies the number of integer bits used by the fixed point converter. In a signed fixed point
    /// type, there is no minus bit.
    /// </summary>
    public int NumberOfIntegerBits { get; private set; }

    /// <summary>
    /// Specifies the weight of each increment of the value (therefore, the resolution), in terms of the number of 
    /// fractional bits, where the Least Significant Bit (LSB) of a value with N integer bits and F fractional 
    /// bits is 2 -(F).
    /// </summary>
    /// <example>
    /// U8.0 - eight integer bits and no fractional bits, so F = 0 and LSB = 2 0 = 1
    /// U0.8 - no integer bits and eight fractional bits, so F = 8 and LSB = 2 -8 = 1/256
    /// </example>
    public int NumberOfFractionalBits { get; private set; }

    /// <summary>
    /// This property is used to specify the minimum decimal value that can be presented by this fixed point type.
    /// </summary>
    public decimal MinimumDecimal { get; private set; }

    /// <summary>
    /// This property is used to specify the maximum decimal value that can be presented by this fixed point type.
    /// </summary>
    public decimal MaximumDecimal { get; private set; }

    /// <summary>
    /// This property is used to specify the resolution of this fixed point type.
    /// </summary>
    public decimal Resolution { get; private set; }

    #endregion

    #region Private Properties

    /// <summary>
    /// The default string format string that is used to represent one of these values.
    /// </summary>
    public String HexFormatString { get; private set; }

    private int TotalNoOfChars { get; set; }

    private int NoOfWholeNoChars { get; set; }

    private int NoOfDpChars { get; set; }

    private decimal Modulus { get; set; }

    private long MaximumFixedPoint { get; set; }

    private long MinimumFixedPoint { get; set; }

    #endregion

    #region Operators

    /// <summary>
    /// This operator allows us to compare two fixed point types.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool operator ==(FixedPointType left, FixedPointType right)
    {
      return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
    }

    /// <summary>
    /// This operator allows us to compare two fixed point types. If the types are not the
    /// same then the result is true.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool operator !=(FixedPointType left, FixedPointType right)
    {
      return !(left == right);
    }

    #endregion

    /// <summary>
    /// This method converts the supplied decimal value into a fixed point value that uses the type of the
    /// fixed point type on which the method is called, without clipping to the fixed range.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public long DecimalToFixedPoint(decimal valueToConvertToFixedPointInteger)
    {
      return (long)(valueToConvertToFixedPointInteger * Modulus).StandardRound(0);
    }

    /// <summary>
    /// This method converts the supplied decimal value into a fixed point value that uses the type of the
    /// fixed point type on which the method is called, with clipping to the fixed range.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public long DecimalToFixedPointClipped(decimal valueToConvertToFixedPointInteger)
    {
      return DecimalToFixedPoint(valueToConvertToFixedPointInteger.ClipToLimits(MinimumDecimal, MaximumDecimal));
    }

    /// <summary>
    /// This method converts a fixed point integer number into a decimal value with an appropriate number of
    /// decimal places. The number of decimal places is taken from this FixedPointType.
    /// </summary>
    /// <param name="fixedPointValueToConvert">
    /// The fixed point value to convert to a decimal.
    /// </param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public decimal FixedPointToDecimal(long fixedPointValueToConvert)
    {
      return fixedPointValueToConvert / Modulus;
    }

    #region Overriden Methods

    /// <summary>
    /// See <see cref="Object.Equals(Object)"/> for a full description.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool Equals(FixedPointType other)
    {
      return !ReferenceEquals(other, null) && IsSigned == other.IsSigned
        && NumberOfIntegerBits == other.NumberOfIntegerBits && NumberOfFractionalBits == other.NumberOfFractionalBits;
    }

    /// <summary>
    /// See <see cref="Object.Equals(Object)"/> for a full description.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool Equals(object obj)
    {
      return Equals(obj as FixedPointType);
    }

    /// <summary>
    /// See <see cref="Object.GetHashCode"/> for a full description.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override int GetHashCode()
    {
      return (IsSigned ? 1 : 0) ^ (NumberOfIntegerBits << 1) ^ (NumberOfFractionalBits << 8);
    }

    /// <summary>
    /// See <see cref="Object.ToString"/> for a full description.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      return String.Format("{0}{1}.{2}", IsSigned ? "S" : "U", NumberOfIntegerBits, NumberOfFractionalBits);
    }
    #endregion

    #region Private Function

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static decimal GetScaleFactor(int numberOfBits)
    {
      decimal factor = 1m;
      for (int bit = 0; bit < numberOfBits; bit++)
        factor *= 2;
      return factor;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void CalculateLimits()
    {
      int valueBits = NumberOfIntegerBits + NumberOfFractionalBits;
      Modulus = GetScaleFactor(NumberOfFractionalBits);
      Resolution = 1m / Modulus;
      MaximumFixedPoint = (long)(GetScaleFactor(valueBits) - 1);
      MinimumFixedPoint = IsSigned ? -(long)GetScaleFactor(valueBits) : 0;
      MaximumDecimal = MaximumFixedPoint / Modulus;
      MinimumDecimal = MinimumFixedPoint / Modulus;
      HexFormatString = "X" + (valueBits + (IsSigned ? 4 : 3)) / 4;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ValidateDecimal(string parameterName, decimal value)
    {

    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ValidateFixedPoint(string parameterName, long value)
    {
      
    }
    #endregion
  }
}
