/*
 * Adapts a pair of typed delegates to the untyped IConverter interface by casting each incoming
 * object to the delegate's parameter type before calling it.
 */
using System;


namespace Miratia.WISCE.MVVM.Bindings
{
    public class DelegateConverter<TIn, TOut>: IConverter
    {
        private Func<TIn, TOut> m_convert;
        private Func<TOut, TIn> m_convertBack;

        /// <summary>
        /// convertBack may be left out for one-way use, and ConvertBack then has no delegate to
        /// call.
        /// </summary>
        public DelegateConverter(Func<TIn, TOut> convert, Func<TOut, TIn> convertBack = null)
        {
            m_convert = convert;
            m_convertBack = convertBack;
        }

        #region IConverter Members
        public object Convert(object value, Type type)
        {
            // The requested type is not used, and the cast to TIn throws when the value is of
            // another type.
            return m_convert((TIn)value);
        }

        public object ConvertBack(object value, Type type)
        {
            return m_convertBack((TOut)value);
        }
        #endregion
    }
}
