/*
 * A multi-value converter whose constructors accept conversion delegates but store none of them,
 * so Convert and ConvertBack return null for any input.
 */
using System;


namespace Miratia.WISCE.MVVM.Bindings
{
    public class DelegateMultiConverter:IMultiConverter
    {
        private Func<object[], Type, object> m_convert;
        private Func<object, Type[], object[]> m_convertBack;

        public DelegateMultiConverter(Func<object[], Type, object> convert)
        {

        }


        public DelegateMultiConverter(Func<object[], Type, object> convert, Func<object, Type[], object[]> convertBack)
        {

        }
        #region converters
        /// <summary>
        /// Returns null whatever values and target type are passed.
        /// </summary>
        public object Convert(object[] values, Type type)
        {
            return null;
        }

        public object[] ConvertBack(object value, Type[] types)
        {
            return null;
        }
        #endregion
    }
}
