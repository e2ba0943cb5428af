/*
 * Translates between an entry of a sequence and its zero-based position: Convert scans the entries
 * with Equals, and ConvertBack looks the entry up again by its position.
 */
using System.Collections.Generic;
using System.Linq;

using Miratia.WISCE.MVVM;

namespace Miratia.WISCE.MVVM.Bindings.Converters
{
    public class EntryToIndexConverter<T> : IConverter
    {
        IEnumerable<T> enumerableSource;
        bool reverse;

        public EntryToIndexConverter(IEnumerable<T> table, bool reverse = false)
        {
            this.enumerableSource = table;
            this.reverse = reverse;
        }

        public virtual object Convert(object value, System.Type destType)
        {
            int currIndex = 0;
            foreach (T entry in enumerableSource)
                if (entry.Equals(value))
                    break;
                else ++currIndex;

            // A miss leaves currIndex equal to the count, which gives -1; for entries a, b, c,
            // value b gives 1 and value z gives -1.
            return (currIndex >= enumerableSource.Count()) ? -1 : currIndex;
        }

        public virtual object ConvertBack(object value, System.Type destType)
        {
            return enumerableSource.ElementAtOrDefault((int)value);
        }
    }
}
