using System;
using System.Reflection;


namespace Miratia.WISCE.MVVM.Bindings
{
    public class PropertyAccessor<T> : IAccessor
    {
        /// <summary>
        /// Delegate fields for reading and writing the member; nothing shown assigns them.
        /// </summary>
        private Action<T> m_setter;
        private Func<T> m_getter;
        private string m_name;
        private string m_typeName;
        private string m_path;

        /// <summary>
        /// The parameter is accepted but not stored, so every accessor built here starts with null
        /// delegates.
        /// </summary>
        public PropertyAccessor(PropertyInfo m_propInfo)
        {
        }

        public object GetValue()
        {
            return null;

        }


        public void SetValue(object value)
        {
        }

        public void SetSubject(object subject)
        { }


        public Type GetValueType()
        {
            return null;

        }

        public string GetName()
        {
            return null;
        }
    }
}
