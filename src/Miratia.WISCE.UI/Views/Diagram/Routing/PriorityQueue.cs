/*
 * Holds elements that can be ranked against each other, as the IComparable<T> constraint requires.
 * It offers Enqueue, Dequeue and Peek, plus Remove and Update, which take an element by value, and
 * Clear. Its only instance field is the public List<T> m_list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.UI.Views.Diagram.Routing
{
    public class PriorityQueue<T> 
        where T : System.IComparable<T>
    {
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_list.Count;
            }
        }

        /// <summary>
        /// m_list is public, so code outside the class can read or change this list directly
        /// without going through Enqueue, Dequeue, Remove or Update.
        /// </summary>
        public List<T> m_list;

        public bool IsEmpty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_list.Count == 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Enqueue(T element)
        {
            // after the elements that rank equal, so equal ones leave in the order they came
            int index = m_list.FindIndex(e => e.CompareTo(element) > 0);
            m_list.Insert(index < 0 ? m_list.Count : index, element);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T Dequeue()
        {
            T element = m_list[0];
            m_list.RemoveAt(0);
            return element;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T Peek()
        {
            return m_list[0];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(T element)
        {
            return m_list.Remove(element);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update(T element)
        {
            // re-places an element whose rank changed
            if (Remove(element))
                Enqueue(element);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            m_list.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PriorityQueue()
        {
            m_list = new List<T>();
        }
    }
}
