#region Using directives

using System;

using System.Windows.Forms;

#endregion

namespace Miratia.WISCE.UIComponents
{
  /// <summary>
  /// This converter converts a fixed point value (an Int64) into a double that can be drawn on a chart
  /// or similar control.
  /// </summary>
  public class FixedPointToDoubleConverter :
    IFieldConverter<double>,
    IValueConverter
  {
    #region Private Fields

    /// <summary>
    /// The signedness, integer bits and fractional bits are the three values that the constructor
    /// and SetFixedPointType take to describe one fixed point format.
    /// </summary>
    private bool
      isSigned;

    private int
      numberOfIntegerBits;

    private int
      numberOfFractionalBits;

    /// <summary>
    /// This field holds that same format as a single FixedPointType, the type that carries the
    /// limits and resolution for it.
    /// </summary>
    private FixedPointType
      fixedPointType;

    #endregion

    #region Constructors

    /// <summary>
    /// This constructor creates a converter for the fixed point format with the given signedness,
    /// number of integer bits and number of fractional bits.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public FixedPointToDoubleConverter(Boolean isSigned, int numberOfIntegerBits, int numberOfFractionalBits)
    {   
      SetFixedPointType(isSigned, numberOfIntegerBits, numberOfFractionalBits);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Specifies whether the fixed point type used by the converter is signed (true) or 
    /// unsigned (false).
    /// </summary>
    public Boolean IsSigned
    {
      get { return isSigned; }
      set { SetFixedPointType(value, numberOfIntegerBits, numberOfFractionalBits); }
    }

    /// <summary>
    /// Specifies the number of integer bits used by the fixed point converter. In a signed fixed point
    /// type, there is no minus bit.
    /// </summary>
    public int NumberOfIntegerBits
    {
      get
      {
        return numberOfIntegerBits;
      }

      set { SetFixedPointType(isSigned, value, numberOfFractionalBits); }
    }

    /// <summary>
    /// Specifies the weight of each increment of the value (therefore, the resolution), in terms of the number of 
    /// fractional bits, where the Least Significant Bit (LSB) of a value with N integer bits and F fractional 
    /// bits is 2 -(F).
    /// </summary>
    /// <example>
    /// U8.0 - eight integer bits and no fractional bits, so F = 0 and LSB = 2 0 = 1
    /// U0.8 - no integer bits and eight fractional bits, so F = 8 and LSB = 2 -8 = 1/256
    /// </example>
    public int NumberOfFractionalBits
    {
      get
      {
        return numberOfFractionalBits;
      }

      set { SetFixedPointType(isSigned, numberOfIntegerBits, value); }
    }

    /// <summary>
    /// The number of bits of a raw value: the sign bit (when signed), integer and fractional bits.
    /// </summary>
    private int TotalBits
    {
      get { return (isSigned ? 1 : 0) + numberOfIntegerBits + numberOfFractionalBits; }
    }

    #endregion

    #region Private Methods

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SetFixedPointType(bool signed, int integerBits, int fractionalBits)
    {
      isSigned = signed;
      numberOfIntegerBits = integerBits;
      numberOfFractionalBits = fractionalBits;
      fixedPointType = new FixedPointType(signed, integerBits, fractionalBits);
    }

    #endregion

    #region IFieldConverter<Double> Members

    /// <summary>
    /// See <see cref="IFieldConverter{T}.Convert"/> for a full description.
    /// </summary>
    public Double Convert(Object value)
    {
      long fixedPoint = value is UInt64 ? unchecked((long)(UInt64)value) : System.Convert.ToInt64(value);
      if (TotalBits < 64)
      {
        fixedPoint &= (1L << TotalBits) - 1;
        if (isSigned && (fixedPoint >> (TotalBits - 1)) != 0)
          fixedPoint -= 1L << TotalBits;
      }
      return (Double)fixedPointType.FixedPointToDecimal(fixedPoint);
    }

    /// <summary>
    /// See <see cref="IFieldConverter{T}.ConvertBack"/> for a full description.
    /// </summary>
    public Object ConvertBack(Object value)
    {
      long fixedPoint = fixedPointType.DecimalToFixedPointClipped(System.Convert.ToDecimal(value));
      UInt64 raw = unchecked((UInt64)fixedPoint);
      return TotalBits < 64 ? raw & ((1UL << TotalBits) - 1) : raw;
    }

    #endregion
  }
}
