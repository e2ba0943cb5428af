#region Using directives

using System;

using System.Windows.Forms;

#endregion

namespace Miratia.WISCE.UIComponents
{
  /// <summary>
  /// This converter is for converting a double value, extracted from some data, into a string 
  /// value that may be displayed.
  /// </summary>
  public class DoubleToStringConverter :
    IFieldConverter<String>,
    IValueConverter
  {
    #region IFieldConverter<String> Members

    /// <summary>
    /// See <see cref="IFieldConverter{T}.Convert"/> for a full description.
    /// </summary>
    public String Convert(Object value)
    {
      return value == null ? null : System.Convert.ToDouble(value).ToString();
    }

    /// <summary>
    /// See <see cref="IFieldConverter{T}.ConvertBack"/> for a full description.
    /// </summary>
    public Object ConvertBack(Object value)
    {
      return Double.Parse(value.ToString());
    }
  }

  #endregion
}
