/*
 * Translates between a name among a ValueRange's names and its zero-based position, matching names
 * by string equality.
 */
using System.Linq;
using Miratia.WISCE.MVVM;

namespace Miratia.WISCE.MVVM.Bindings.Converters
{
    public class RangeToIndexConverter : IConverter
    {
        ValueRange valueRange;
        bool reverse;

        public RangeToIndexConverter(ValueRange range, bool reverse = false)
        {
            this.valueRange = range;
            this.reverse = reverse;
        }

        public virtual object Convert(object value, System.Type destType)
        {
            int currIndex = 0;

            foreach (string entry in valueRange.names)
                if (entry == (string)value)
                    break;
                else ++currIndex;

            // A name that matches none leaves currIndex at the count, which gives -1.
            return (currIndex >= valueRange.names.Count()) ? -1 : currIndex;
        }

        public virtual object ConvertBack(object value, System.Type destType)
        {
            // An index of -1 or one past the end gives the default value instead of throwing.
            return valueRange.names.ElementAtOrDefault((int)value);
        }
    }
}
