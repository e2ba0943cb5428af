using System;
using System.Linq;

namespace Miratia.WISCE.MVVM.Bindings
{
    /// <summary>
    /// A converter that converts an array of objects to "true" if any of the values is not null and not equal to 0,
    /// or "false" otherwise.
    /// </summary>
    public class ORObjectsToBoolConverter : IMultiConverter
    {
        /// <summary>
        /// Filled by the static constructor, so Default returns one shared instance whose Negated
        /// setting is seen by every user of it.
        /// </summary>
        static ORObjectsToBoolConverter Instance;

        public bool Negated { get; set; }

        public object Convert(object[] values, Type destType)
        {
            // Numeric zeros of any primitive type and false count as zero. An empty array gives
            // false, or true when Negated.
            return Negated
                       ? !values.Any(IsNonZero)
                       : values.Any(IsNonZero);
        }

        static bool IsNonZero(object item)
        {
            if (item == null)
                return false;
            TypeCode code = Type.GetTypeCode(item.GetType());
            if (code >= TypeCode.Boolean && code <= TypeCode.Decimal && code != TypeCode.Char)
                return System.Convert.ToDouble(item) != 0;
            return true;
        }

        /// <summary>
        /// Returns null, so this converter cannot push a value back to the sources.
        /// </summary>
        public object[] ConvertBack(object value, Type[] destTypes)
        {
            return null;
        }

        /// <summary>
        /// Gets the default instance of this converter.
        /// </summary>
        public static ORObjectsToBoolConverter Default
        {
            get { return Instance; }
        }

        static ORObjectsToBoolConverter()
        {
            Instance = new ORObjectsToBoolConverter();
        }
    }

    /// <summary>
    /// A converter that converts any object to a boolean, using "exists" logic.
    /// </summary>
    public class ObjectToBoolConverter : IConverter
    {
        bool Negated;

        public ObjectToBoolConverter()
        { }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="negated">if true invert the boolean result</param>
        public ObjectToBoolConverter(bool negated)
        {
            this.Negated = negated;
        }

        public object Convert(object value, Type destType)
        {
            // Only null counts as absent; zero, false and empty strings all convert to true unless
            // negated.
            return this.Negated ? (value == null) : (value != null);
        }

        /// <summary>
        /// Returns null, so values are never written back through this converter.
        /// </summary>
        public object ConvertBack(object value, Type destType)
        {
            return null;
        }
    }

    /// <summary>
    /// A converter that uses the static System.Convert methods on the bound value.
    /// </summary>
    public class SystemConverter : IConverter
    {
        static SystemConverter Instance;

        public object Convert(object value, Type destType)
        {
            return this.ConvertValue(value, destType);
        }

        public object ConvertBack(object value, Type destType)
        {
            return this.ConvertValue(value, destType);
        }

        object ConvertValue(object value, Type destType)
        {
            // A null value yields null even for value-type destinations, unlike the failure path
            // below, which yields a default.
            if (destType == null || value == null)
                return null;

            try
            {
                // Strings are handled before ChangeType so any object, not just IConvertible ones,
                // can be shown as text.
                if (destType == typeof(string))
                    return value.ToString();

                if (destType == typeof(bool))
                {
                    try
                    {
                        // ToBoolean accepts "True"/"False" text and numbers, where any non-zero
                        // number is true.
                        return System.Convert.ToBoolean(value);
                    }
                    catch
                    {
                        // Fallback for text ToBoolean rejects: "1" gives true and anything else,
                        // "0" included, gives false.
                        return value.ToString() == "1"; // VB style :)
                    }
                }

                // Also serves ConvertBack, so destType must then be the source member's type.
                return System.Convert.ChangeType(value, destType);
            }
            catch
            {
                // Any conversion failure is swallowed; an int destination gets 0 and a reference
                // type gets null.
                if (destType.IsValueType)
                    return Activator.CreateInstance(destType);
                else
                    return null;
            }
        }

        /// <summary>
        /// Gets the default instance of this converter.
        /// </summary>
        public static SystemConverter Default
        {
            get { return Instance; }
        }

        static SystemConverter()
        {
            Instance = new SystemConverter();
        }
    }
}
