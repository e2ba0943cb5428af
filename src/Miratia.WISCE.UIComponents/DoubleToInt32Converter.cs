#region Using directives

using System;

using System.Windows.Forms;

#endregion

namespace Miratia.WISCE.UIComponents
{
  /// <summary>
  /// This class allows a double, parsed from some set of data into a double, to be converted into
  /// an Int32, which is a more general data item that can easily be displayed on a UI.
  /// </summary>
  public class DoubleToInt32Converter :
    IFieldConverter<Int32>,
    IValueConverter
  {
    #region IFieldConverter<Int32> Members

    /// <summary>
    /// See <see cref="IFieldConverter{T}.Convert"/> for a full description.
    /// </summary>
    public Int32 Convert(object value)
    {
      return System.Convert.ToInt32(value);
    }

    /// <summary>
    /// See <see cref="IFieldConverter{T}.ConvertBack"/> for a full description.
    /// </summary>
    public object ConvertBack(object value)
    {
      return System.Convert.ToDouble(value);
    }

    #endregion
  }
}
