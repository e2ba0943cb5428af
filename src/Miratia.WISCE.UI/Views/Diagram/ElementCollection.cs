using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Miratia.WISCE.UI.Views.Diagram
{
    /// <summary>
    /// Manages a collection of model child elements.
    /// </summary>
    /// <remarks>
    /// <para>A collection of type <see cref="ElementCollection"/> manages all the child
    /// elements of a model that is owned by the same instance of the collection.
    /// The collection ensures that the correct model is amended whenever items are
    /// added or removed (that is, it sets the child's parent to the owner model
    /// when items are added, and sets the child's parent to <see langword="null"/>
    /// when items are removed). It also raises the <see cref="CollectionChanged"/> event
    /// when any change to the collection takes place.</para>
    /// </remarks>
    public class ElementCollection : IList<Element>, INotifyCollectionChanged
    {
        Element owner;
        List<Element> list;
        Dictionary<object, Element> dictionary;

        /// <summary>
        /// Occurs when the collection changes.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementCollection"/> class.
        /// </summary>
        public ElementCollection(Element owner)
        {
            if (owner == null)
                throw new ArgumentNullException("owner");

            this.owner = owner;
            this.list = new List<Element>();
            this.dictionary = new Dictionary<object, Element>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="Element"/> at the specified index.
        /// </summary>
        public Element this[int index]
        {
            get
            {
                return this.list[index];
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the <see cref="Element"/> with the specified key.
        /// </summary>
        public Element this[object key]
        {
            get
            {
                return this.dictionary[key];
            }
            set
            {
                Element element = (Element) value;

                this.RemoveByKey(key);
                this.AddWithKey(key, element);
            } // end set
        } 

        /// <summary>
        /// Gets the number of elements contained in this collection.
        /// </summary>
        public int Count
        {
            get
            {
                return this.list.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ElementCollection"/>
        /// is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Add

        /// <summary>
        /// Adds a child element to this model with a key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="element">The element.</param>
        public void AddWithKey(object key, Element element)
        {
            // Check for null. We can't use the table to check for null parameters
            // because null arguments are allowed when the value type of the table is a reference type.
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Parent != owner)
                element.Parent = owner;

            // Call Add on the key map.
            if (key != null)
            {
                dictionary.Add(key, element);
            } // end if

            this.list.Add(element);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, element, this.list.IndexOf(element)));
        }

        /// <summary>
        /// Adds the specified element object to the end of this collection.
        /// </summary>
        /// <param name="element">The element.</param>
        public void Add(Element element)
        {
            this.AddWithKey(null, element);
        }

        /// <summary>
        /// Adds the specified element objects to the end of this collection.
        /// </summary>
        /// <param name="elements">The elements.</param>
        public void AddRange(IEnumerable<Element> elements)
        {
            if (elements == null)
                throw new ArgumentNullException("elements");

            foreach (Element element in elements)
            {
                if (element == null)
                    throw new ArgumentNullException("element");

                if (element.Parent != owner)
                    element.Parent = owner;

                this.list.Add(element);
            }

            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion

        #region Insert

        /// <summary>
        /// Inserts a child element into the child items with the specified key.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="key">The key.</param>
        /// <param name="element">The element.</param>
        public void Insert(int index, object key, Element element)
        {
            // Check for null. We can't use the table to check for null parameters
            // because null arguments are allowed when the value type of the table is a reference type.
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Parent != owner)
                element.Parent = owner;

            // Call Add on the key map.
            if (key != null)
            {
                dictionary.Add(key, element);
            } // end if

            this.list.Insert(index, element);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, element, index));
        }

        /// <summary>
        /// Inserts a child element into the child items.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="element">The element.</param>
        public void Insert(int index, Element element)
        {
            this.Insert(index, null, element);
        } // end Insert

        #endregion

        #region Remove

        /// <summary>
        /// Removes the specified element object from this collection.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>True if the element was removed, otherwise false.</returns>
        public bool Remove(Element element)
        {
            int index = this.list.IndexOf(element);

            if (index != -1)
            {
                if (element.Key != null)
                    this.dictionary.Remove(element.Key);

                this.list.RemoveAt(index);
                element.Parent = null;
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, element, index));

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes element using the key
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>True if an element with the key was removed, otherwise false.</returns>
        public bool RemoveByKey(object key)
        {
            Element element;
            if (this.dictionary.TryGetValue(key, out element))
            {
                this.Remove(element);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the element with the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The element, or <see langword="null"/> if none has the key.</returns>
        public Element FindByKey(object key)
        {
            Element element;
            this.dictionary.TryGetValue(key, out element);
            return element;
        }

        /// <summary>
        /// Removes the child element at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveAt(int index)
        {
            Element element = this.list[index];

            if (element.Key != null)
                this.dictionary.Remove(element.Key);

            this.list.RemoveAt(index);
            element.Parent = null;
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, element, index));
        }

        private void CollectionElementRemoved(Element e)
        {
        }

        /// <summary>
        /// Removes all child elements from the collection.
        /// </summary>
        public void Clear()
        {
            var elements = list.ToList<Element>();
            
            list.Clear();
            
            if (dictionary != null)
                dictionary.Clear();

            foreach (var element in elements) element.Parent = null;

            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion

        #region Query

        /// <summary>
        /// Determines the index of a specific item in the collection.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The index of the element, or -1 if it is not found.</returns>
        public int IndexOf(Element element)
        {
            return this.list.IndexOf(element);
        }

        /// <summary>
        /// Determines whether the collection contains the given element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>True if the element exist in the collection, otherwise false.</returns>
        public bool Contains(Element element)
        {
            return this.list.Contains(element);
        }

        /// <summary>
        /// Determines whether the collection contains the given element.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>True if the element exist in the collection, otherwise false.</returns>
        public bool Contains(object key)
        {
            return this.dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Try to get the element with the specified key.
        /// </summary>
        /// <param name="key">The identifying key.</param>
        /// <param name="element">The <see cref="Element"/>.</param>
        /// <returns>True if an element with the key was found, otherwise false.</returns>
        public bool TryGetElement(object key, out Element element)
        {
            return this.dictionary.TryGetValue(key, out element);
        }
        #endregion

        #region Copy

        /// <summary>
        /// Copies the collection to an array, starting at a particular index.
        /// </summary>
        /// <param name="array">One-dimensional array that is the destination of the specified elements
        /// copied from the <see cref="ElementCollection"/>.</param>
        /// <param name="arrayIndex">The index to start from.</param>
        public void CopyTo(Element[] array, int arrayIndex)
        {
            this.list.CopyTo(array, arrayIndex);
        }

        #endregion

        #region Collection Changed

        /// <summary>
        /// Raises the <see cref="CollectionChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var handler = CollectionChanged;

            if (handler != null)
                handler(owner, e);
        }

        #endregion

        #region Enumeration

        /// <summary>
        /// Returns an enumerator that can iterate through a collection.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.</returns>
        public IEnumerator<Element> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that can iterate through a collection.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator"/> that can be used to iterate through the collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.list.GetEnumerator();
        }
        #endregion

        #region Other
        /// <summary>
        /// Moves the specified element to the front of the z order.
        /// </summary>
        /// <param name="element">The element.</param>
        public void BringToFront(Element element)
        {
            int index = this.list.IndexOf(element);
            if (index == (this.list.Count - 1))
                return;
            this.list.RemoveAt(index);
            this.list.Add(element);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, element, list.Count - 1, index));
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override string ToString()
        {
            return "Count = " + this.Count;
        }
        #endregion
    }
}
