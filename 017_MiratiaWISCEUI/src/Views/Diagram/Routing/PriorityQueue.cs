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
                return 0;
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
                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Enqueue(T element)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T Dequeue()
        {
            return default(T);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T Peek()
        {
            return default(T);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(T element)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update(T element)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PriorityQueue()
        {
        }
    }
}
