/*
 * Turns a boolean-like value into an image index when an int is requested: true gives 0, false
 * gives 1, and any other target type gives null.
 */
using System;
using Miratia.WISCE.MVVM.Bindings;

namespace Miratia.WISCE.UI.Views
{
    public class BoolToImageIndexConverter : IConverter
    {
        public object Convert(object value, Type destType)
        {
            if(destType == typeof(int))
            {
                // System.Convert.ToBoolean accepts bools, numbers and strings such as "True", and
                // null becomes false, so a null value gives index 1.
                if(System.Convert.ToBoolean(value))
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type destType)
        {
            return null;
        }
    }
}
