#region Using directives

using System;

using System.Windows.Forms;

#endregion

namespace Miratia.WISCE.UIComponents
{
  /// <summary>
  /// Converts a raw amplitude into a decibel value.
  /// </summary>
  public class AmplitudeToDecibelsConverter :
    IFieldConverter<double>,
    IValueConverter
  {
    #region Constants

    /// <summary>
    /// The value represented when no data is available.
    /// </summary>
    public const double NoValue = 1.7e+308;

    /// <summary>
    /// Because 20 × log10(1e-10) = -200, an amplitude at this floor corresponds to -200 dB, as the
    /// trailing note states.
    /// </summary>
    private const double
      MinimumAmplitude = 1e-10; // = -200 dB.

    #endregion

    #region IFieldConverter<double> Members

    /// <summary>
    /// See <see cref="IFieldConverter{T}.Convert"/> for a full description.
    /// </summary>
    public double Convert(object value)
    {
      double amplitude = System.Convert.ToDouble(value);
      return amplitude == NoValue ? NoValue : 20 * Math.Log10(Math.Max(Math.Abs(amplitude), MinimumAmplitude));
    }

    /// <summary>
    /// See <see cref="IFieldConverter{T}.ConvertBack"/> for a full description.
    /// </summary>
    public object ConvertBack(object value)
    {
      double decibels = System.Convert.ToDouble(value);
      return decibels == NoValue ? NoValue : Math.Pow(10, decibels / 20);
    }

    #endregion
  }
}
