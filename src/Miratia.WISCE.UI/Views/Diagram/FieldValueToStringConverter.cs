/*
 * Stores the field passed at construction and implements the binding converter interface; both
 * Convert and ConvertBack return the default of their nominal result type, which is null.
 */
using System;

using Miratia.WISCE.MVVM.Bindings;
using Miratia.WISCE.Entities;
using Miratia.WISCE.DTOs;

namespace Miratia.WISCE.UI.Views.Diagram
{
    public class FieldValueToStringConverter : IConverter
    {
        private FieldEntity m_field;

        public FieldValueToStringConverter(FieldEntity field)
        {
            m_field = field;
        }

        public object Convert(object value, Type destType)
        {
            return value == null ? null : System.Convert.ToString(value);
        }

        public object ConvertBack(object value, Type destType)
        {
            return value;
        }
    }
}
