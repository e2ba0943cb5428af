using System.Collections;
using System.Collections.Generic;

namespace VelriVia
{
    /// <summary>
    ///     Read only dictionary normally used to add additional cell parameters to a Flexcel report
    /// </summary>
    public sealed class ReadOnlyDictionary : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly Dictionary<string, object> m_dictionary = new Dictionary<string, object>();

        /// <summary>
        ///     Create a new read only dictionary
        /// </summary>
        /// <param name="dictionary">The data to be settled in the readonly dictionary</param>
        public ReadOnlyDictionary(Dictionary<string, object> dictionary)
        {
            SetDictionaryData(dictionary);
        }

        private void SetDictionaryData(Dictionary<string, object> m_dictionary)
        {
            if (m_dictionary == null) return;
            foreach (var keyvalue in m_dictionary)
                this.m_dictionary.Add(keyvalue.Key, keyvalue.Value);
        }

        /// <summary>
        ///     Returns true if the key exists in this dictionary
        /// </summary>
        /// <param name="key">The key to lookup</param>
        public bool ContainsKey(string key)
        {
            return m_dictionary.ContainsKey(key);
        }

        /// <summary>
        ///     Returns true if the value exists in this dictionary
        /// </summary>
        /// <param name="obj">The value to lookup </param>
        public bool ContainsValue(object obj)
        {
            return m_dictionary.ContainsValue(obj);
        }

        /// <summary>
        ///     The number of entries in this dictionary
        /// </summary>
        public int Count
        {
            get { return m_dictionary.Count; }
        }

        /// <summary>
        ///     Returns an iterator (IEnumerable) with all keys
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, object>.KeyCollection Keys()
        {
            return m_dictionary.Keys;
        }

        /// <summary>
        ///     Returns an iterator (IEnumerable) with all values
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, object>.ValueCollection Values()
        {
            return m_dictionary.Values;
        }

        private bool TryGetValue(string key, out object value)
        {
            return m_dictionary.TryGetValue(key, out value);
        }

        /// <summary>
        ///     Returns an enumerator over the key/value pairs of this dictionary
        /// </summary>
        /// <returns>A value enumerator that itererates through the ReadOnlyDictionary</returns>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            foreach (var key in m_dictionary)
                yield return key;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<KeyValuePair<string, object>>) this).GetEnumerator();
        }
    }
}
