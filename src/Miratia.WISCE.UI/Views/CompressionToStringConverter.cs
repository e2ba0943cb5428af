/*
 * Declares a converter between compression values and text that takes an integer flat value when
 * it is constructed. Convert and ConvertBack both return null.
 */
using System;
using SourceGrid.Cells;
using Miratia.WISCE.Entities;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.MVVM.Bindings;

namespace Miratia.WISCE.UI.Views
{
    public class CompressionToStringConverter : IConverter
    {
        /// <summary>
        /// The flat value starts at 0 and its text starts empty before any conversion runs.
        /// </summary>
        private int _flatValue = 0;
        private string _flatText = string.Empty;

        public CompressionToStringConverter(int flatValue)
        {
        }

        public object Convert(object value, Type destType)
        {
            return null;
        }

        public object ConvertBack(object value, Type destType)
        {
            return null;
        }
    }
}
