/*
 * Provides the binding library's multi-value converter for comparison results; in both directions
 * it returns null for every input.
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
            // Returns null whatever values and destType are passed, including a null or empty
            // values array.
            return null;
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
