using System;
using System.Reflection;


namespace Miratia.WISCE.MVVM.Bindings
{
    public class PropertyAccessor<T> : IAccessor
    {
        /// <summary>
        /// Delegate fields for reading and writing the member; SetSubject binds them to the subject.
        /// </summary>
        private Action<T> m_setter;
        private Func<T> m_getter;
        private string m_name;
        private string m_typeName;
        private string m_path;
        private PropertyInfo m_propInfo;

        /// <summary>
        /// The delegates stay null, and the value null, until SetSubject names a subject.
        /// </summary>
        public PropertyAccessor(PropertyInfo m_propInfo)
        {
            this.m_propInfo = m_propInfo;
            this.m_name = m_propInfo.Name;
        }

        public object GetValue()
        {
            return m_getter == null ? null : (object)m_getter();

        }


        public void SetValue(object value)
        {
            if (m_setter != null)
                m_setter((T)value);
        }

        public void SetSubject(object subject)
        {
            MethodInfo getter = m_propInfo.GetGetMethod(), setter = m_propInfo.GetSetMethod();
            m_getter = subject == null || getter == null ? null : (Func<T>)Delegate.CreateDelegate(typeof(Func<T>), subject, getter);
            m_setter = subject == null || setter == null ? null : (Action<T>)Delegate.CreateDelegate(typeof(Action<T>), subject, setter);
        }


        public Type GetValueType()
        {
            return typeof(T);

        }

        public string GetName()
        {
            return m_name;
        }
    }
}
