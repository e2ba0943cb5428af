/*
 * Provides the binding library's multi-value converter for comparison results: Convert gives one
 * line per result, ConvertBack returns null for every input.
 */
namespace Miratia.WISCE.UI.WISCE.Commands
{
    using System;
    using MVVM.Bindings;
    using Miratia.WISCE.Entities;

using System.Runtime.CompilerServices;

    /// <summary>
    /// Handles the conversion of comparison results into strings and vice-versa.
    /// </summary>
    public class CompareDeviceMultiConverter : IMultiConverter
    {
        /// <summary>
        /// Takes the values from each of the controls and does the appropriate conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public object Convert(object[] values, Type destType)
        {
            // Each result reads "name: value on the first device / value on the second"; a value
            // a device lacks reads "-".
            Func<ulong?, string> text = value => value.HasValue ? "0x" + value.Value.ToString("X") : "-";
            return values.Length == 0 ? "No differences" : string.Join("\n", Array.ConvertAll(values, value =>
                ((CompareResultEntity)value).Name + ": " + text(((CompareResultEntity)value).Difference.FirstValue) + " / " + text(((CompareResultEntity)value).Difference.SecondValue)));
        }

        /// <summary>
        /// Performs the reverse of the Convert method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public object[] ConvertBack(object value, Type[] destTypes)
        {
            // Returns null instead of an array for any value and destTypes.
            return null;
        }

        /// <summary>
        /// Cheeky blank instantiation since we don't want to do anything here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public CompareDeviceMultiConverter()
            
        {
        }
    }
}
