/*
 * A multi-value converter whose members return fixed results whatever they are given: both
 * conversions and Default give null, and Negated reads true.
 */
using System;


namespace Miratia.WISCE.MVVM.Bindings
{
    public class ANDObjectsToBoolConverter : IMultiConverter
    {
        private static ANDObjectsToBoolConverter sm_instance = new ANDObjectsToBoolConverter();
        private bool m_negated;

        public bool Negated
        {
            get
            {
                // Reads true whatever was assigned, since the setter keeps nothing.
                return true;
            }
            set
            { }
        }

        public object Convert(object[] values, Type destType)
        {
            return null;
        }

        public object[] ConvertBack(object value, Type[] destTypes)
        {
            return null;
        }

        public static ANDObjectsToBoolConverter Default
        {
            get { return null; }
        }
    }
}
