#region Using directives


using System.Windows.Forms;

#endregion

namespace Miratia.WISCE.UIComponents
{
  /// <summary>
  /// This class provides some very useful routines for manipulating decimal values.
  /// 
  /// These routines extend the decimal type so they may be called from a decimal
  /// as if they are native methods on the decimal type.
  /// </summary>
  public static class DecimalRoutines
  {
    #region Extension Methods

    /// <summary>
    /// This method rounds a decimal to the specified number of decimal places.
    /// </summary>
    /// <param name="valueToRound">
    /// 1.5
    /// </param>
    /// <param name="numberOfDecimalPlaces">
    /// 0
    /// </param>
    public static decimal StandardRound(this decimal valueToRound, int numberOfDecimalPlaces)
    {
      return System.Math.Round(valueToRound, numberOfDecimalPlaces, System.MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// This method rounds a decimal to the nearest whole number.
    /// </summary>
    public static int StandardRound(decimal valueToRound)
    {
      return (int)StandardRound(valueToRound, 0);
    }

    /// <summary>
    /// Rounds a decimal to the specified resolution (ie nearest 0.1, 0.2 or 50.0)
    /// </summary>
    /// <param name="value">80.0</param>
    /// <param name="resolution">50.0</param>
    public static decimal RoundToNearest(this decimal value, decimal resolution)
    {
      return StandardRound(value / resolution, 0) * resolution;
    }

    /// <summary>
    /// This method ensures that the decimal value is between the given minimum and maximum values.
    /// </summary>
    /// <param name="value">25.375678</param>
    /// <param name="min">30.1</param>
    /// <param name="max">40.0</param>
    public static decimal ClipToLimits(this decimal value, decimal min, decimal max)
    {
      return System.Math.Min(System.Math.Max(value, min), max);
    }

    #endregion
  }
}
