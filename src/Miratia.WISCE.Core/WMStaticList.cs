using System;
using System.Collections;
using System.Collections.Generic;
using CoreCom = Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// A read-only list of items.
    /// </summary>
    public class WMStaticList<T> : CoreCom.IWMStaticList, IDisposable
    {
        private List<T> m_list;

        public virtual int Count => m_list.Count;

        /// <summary>
        /// No setter or add method is public; the contents can change only through BaseList in a
        /// derived class.
        /// </summary>
        public T this[int index] => m_list[index];

        protected List<T> BaseList
        {
            get { return m_list; }
            private set { m_list = value; }
        }

        #region IWMList Interface implementation
        object CoreCom.IWMStaticList.this[int index] => m_list[index];
        #endregion

        public WMStaticList() : base()
        {
            BaseList = new List<T>();
        }
        private void dw()
        {

        }
        #region Inherited methods overriden
        /// <summary>
        /// Returns the enumerator that can be used to enumerate the elements of the collection
        /// </summary>
        /// <returns>An enumerator instance</returns>
        public virtual IEnumerator GetEnumerator()
        {
            return BaseList.GetEnumerator();
        }

        /// <summary>
        /// Checks if the list contains a value
        /// </summary>
        /// <param name="value">The value to be looked for</param>
        /// <returns>True if found, false otherwise</returns>
        public virtual bool Contains(T value)
        {
            foreach (T item in BaseList)
            {
                if (EqualityComparer<T>.Default.Equals(item, value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if the list contains a GUI management object
        /// </summary>
        /// <param name="object">The GUI management object to be looked for</param>
        /// <returns>True if found, false otherwise</returns>
        public virtual bool Contains(object @object)
        {
            foreach (T item in BaseList)
            {
                // Matches by equality; a null argument matches only a null item.
                if (object.Equals(item, @object))
                    return true;
            }
            return false;
        }
        #endregion

        #region IDisposable Members
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose only empties the list; the instance stays usable and reports Count 0.
                BaseList.Clear();
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
