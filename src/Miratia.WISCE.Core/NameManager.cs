using System;
using System.Collections.Generic;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    /// <summary>Manages the list of all defined data elements, and provides
    /// functionality to perform dictionary-type searches based on name or address.
    /// </summary>
    public class NameManager : IDisposable
    {
        /// <summary>
        /// Called first by the constructor, so any setup placed here runs before the instance is
        /// used.
        /// </summary>
        private void InitializeDeclarations()
        {
            m_elementNameDictionary = new Dictionary<string, List<DataElement>>();
            m_regionCounts = new Dictionary<DataRegion, uint>();
        }
        /// <summary>
        /// Maps a name to every element that carries it, because more than one element can share a
        /// name. The string indexer returns the first element in such a list.
        /// </summary>
        private Dictionary<string, List<DataElement>> m_elementNameDictionary;
        /// <summary>
        /// Unsigned, so it can never go negative. Any code that decrements it on removal must first
        /// check that the count is above zero.
        /// </summary>
        private uint m_count;
        /// <summary>
        /// Keeps a separate count for each region, so the count for one region can be read without
        /// walking the name dictionary.
        /// </summary>
        private Dictionary<DataRegion, uint> m_regionCounts;

        /// <summary>The types of data element to search for</summary>
        [Flags]
        public enum ElementType
        {
            /// <summary>
            /// Flag bits, so the types can be combined. Field | Register gives 0x03, which asks for
            /// both kinds at once.
            /// </summary>
            Field    = 0x01,
            /// <summary>
            /// Must stay a distinct power of two, or combining it with Field would be ambiguous.
            /// </summary>
            Register = 0x02
        }

        /// <summary>Specifies the options for matching names, as per the MATCH keyword of
        /// the SEARCH command:
        /// <pre>
        /// EXACT   - the search string must match the entire name
        /// SUBSTR  - the search string must match a substring any part of the name
        ///           (the default option)
        /// </pre></summary>
        public enum MatchType
        {
            /// <summary>
            /// These are sequential values, not flags, so they must not be OR-ed together.
            /// MatchPrefixed (0x03) has the same bits as MatchExact | MatchSubstring.
            /// </summary>
            MatchExact     = 0x01,
            /// <summary>
            /// The overloads that take no match type pass this value, so substring matching is the
            /// default.
            /// </summary>
            MatchSubstring = 0x02,
            /// <summary>
            /// MatchPrefixed is not one of the SEARCH keywords listed in the summary above.
            /// </summary>
            MatchPrefixed  = 0x03
        }

        /// <summary>Create a data structure to hold all registers and fields, supporting
        /// a number of access mechanisms.
        /// </summary>
        public NameManager() { InitializeDeclarations(); }

        /// <summary>Count of target registers and memories</summary>
        public uint Count { get { return m_count; } }

        /// <summary>Test whether the specified element is of the specified type</summary>
        public bool IsOfType(ElementType type, DataElement element)
        {
            bool isRegister = element.Base() == element;
            return ((type & ElementType.Register) != 0 && isRegister) || ((type & ElementType.Field) != 0 && !isRegister);
        }

        /// <summary>Subscript accessor, which looks for an exactl name match (case-sensitive)
        /// when called with one argument; if more than one data element with the
        /// supplied name exists, the first one found will be returned.
        /// </summary>
        /// <param name="name">A full or partial element name</param>
        /// <returns><c>null</c> on error or match not found</returns>
        public DataElement this[string name] { get { return Lookup(name); } }

        /// <summary>Search for a specific element using the given name.
        /// <para>A new region may be optionally requested; if none is supplied, it
        /// is assumed the current region is being searched.</para>
        /// </summary>
        /// <param name="region">The memory region representing the scope being searched</param>
        /// <param name="name">The full or partial data element name to search for</param>
        /// <param name="matchType">The type of match required</param>
        /// <returns><c>null</c> on error or nothing found, otherwise the data element</returns>
        public DataElement Lookup(DataRegion region, string name, MatchType matchType) { List<DataElement> all = LookupAll(region, name, matchType); return all.Count > 0 ? all[0] : null; }

        /// <summary>Search for a specific element using the given name, while
        /// excluding internal elements.
        /// </summary>
        /// <param name="region">The memory region representing the scope being searched</param>
        /// <param name="name">The full or partial data element name to search for</param>
        /// <param name="exposeInternal">True if internal elements may be returned, false if not</param>
        /// <returns><c>null</c> on error or nothing found, otherwise the data element</returns>
        public DataElement Lookup(DataRegion region, string name, bool exposeInternal) { List<DataElement> all = LookupAll(region, name, MatchType.MatchExact, exposeInternal); return all.Count > 0 ? all[0] : null; }

        /// <summary>Search for a specific element using the given name.
        /// </summary>
        /// <param name="region">The memory region representing the scope being searched</param>
        /// <param name="name">The full or partial data element name to search for</param>
        /// <param name="elementDef">The data element definition for this element</param>
        /// <returns><c>null</c> on error or nothing found, otherwise the data element</returns>
        public DataElement Lookup(DataRegion region, string name, DataElementDef elementDef) { return LookupAll(region, name, MatchType.MatchExact, true).Find(e => e.Definition == elementDef); }

        /// <summary>Search for a specific element using the given name.
        ///
        /// <para>If the name cannot be found, this function uses the entered name
        /// to lookup it's address. Then returns the element or registers at
        /// that address</para>
        /// </summary>
        /// <param name="region">The memory region representing the scope being searched</param>
        /// <param name="name">The full or partial data element name to search for</param>
        /// <returns><c>null</c> on error or nothing found, otherwise the data element</returns>
        public DataElement Lookup(DataRegion region, string name) { return Lookup(region, name, MatchType.MatchExact); }

        /// <summary>Search for a specific element at the given address.
        /// </summary>
        /// <param name="region">The memory region representing the scope being searched</param>
        /// <param name="address">The address to search for</param>
        /// <returns><c>null</c> on error or nothing found, otherwise the data element</returns>
        public DataElement Lookup(DataRegion region, uint address) { return LookupAll(address).Find(e => RegionIsMatch(e.Region, region) && e.Base() == e); }

        /// <summary>Search for a specific data element or register which appears at the
        /// given address in the given session.
        /// </summary>
        /// <param name="session">The session in which to search</param>
        /// <param name="address">The address to search for</param>
        /// <returns><c>null</c> on error or nothing found, otherwise the data element</returns>
        public unsafe DataElement Lookup(void * session, uint address) { return null; }

        /// <summary>Search for a specific element using the given name.</summary>
        /// <param name="name">The full or partial data element name to search for</param>
        /// <param name="matchType">The type of match required</param>
        /// <returns>The data element, or null if none can be found</returns>
        public DataElement Lookup(string name, MatchType matchType) { return Lookup(null, name, matchType); }

        /// <summary>Search for a specific element using the given name.</summary>
        /// <param name="name">The data element name to search for</param>
        /// <param name="elementDef">The data element definition for this element</param>
        /// <returns>The data element, or null if none can be found</returns>
        public DataElement Lookup(string name, DataElementDef elementDef) { return Lookup(null, name, elementDef); }

        /// <summary>Search for a specific element using the given name.</summary>
        /// <param name="name">The data element name to search for</param>
        /// <returns>The data element, or null if none can be found</returns>
        public DataElement Lookup(string name) { return Lookup(null, name, MatchType.MatchExact); }

        /// <summary>Search for all elements using the given name.</summary>
        /// <param name="region">The memory region representing the scope being searched</param>
        /// <param name="name">The full or partial data element name to search for</param>
        /// <param name="matchType">The type of match required</param>
        /// <param name="exposeInternal">True if internal elements may be returned, false if not</param>
        /// <returns>A list of one or more matching data elements, or null on error</returns>
        public List<DataElement> LookupAll(DataRegion region, string name,
                                           MatchType matchType,
                                           bool exposeInternal) { return LookupAllInternal(region, name, matchType, exposeInternal); }

        /// <summary>Search for all elements using the given name, where the name is
        /// in the current region.</summary>
        /// <param name="region">The memory region representing the scope being searched</param>
        /// <param name="name">The full or partial data element name to search for</param>
        /// <param name="matchType">The type of match required</param>
        /// <returns>A list of one or more matching data elements, or null on error</returns>
        public List<DataElement> LookupAll(DataRegion region, string name,
                                           MatchType matchType)
        {
            // Internal elements are hidden unless a caller asks for them through the four-argument
            // overload.
            return LookupAll(region, name, matchType, false);
        }

        /// <summary> Search for all elements using the given name, where the name is
        /// in the current region.</summary>
        /// <param name="region">The memory region representing the scope being searched</param>
        /// <param name="name">The full or partial data element name to search for</param>
        /// <param name="exposeInternal">True if internal elements may be returned, false if not</param>
        /// <returns>A list of one or more matching data elements, or null on error</returns>
        public List<DataElement> LookupAll(DataRegion region, string name,
                                           bool exposeInternal)
        {
            // Uses the default substring match, so a short name can return many elements.
            return LookupAll(region, name, MatchType.MatchSubstring, exposeInternal);
        }

        /// <summary> Search for all elements using the given name, where the name is
        /// in the current region.</summary>
        /// <param name="region">The memory region representing the scope being searched</param>
        /// <param name="name">The full or partial data element name to search for</param>
        /// <returns>A list of one or more matching data elements, or null on error</returns>
        public List<DataElement> LookupAll(DataRegion region, string name)
        {
            // Both defaults apply here: substring matching, with internal elements excluded.
            return LookupAll(region, name, MatchType.MatchSubstring, false);
        }

        /// <summary>Search for all elements using the given address.</summary>
        /// <param name="address">The address optionally followed by the repeat count.</param>
        /// <returns>A list of one or more matching data elements, or null on error</returns>
        public List<DataElement> LookupAll(uint address)
        {
            List<DataElement> found = new List<DataElement>();
            foreach (List<DataElement> elements in m_elementNameDictionary.Values)
                found.AddRange(elements.FindAll(e => e.Address == address && !found.Exists(f => f == e)));
            return found;
        }

        /// <summary>Search for all elements using the given name.</summary>
        /// <param name="name">The full or partial data element name to search for</param>
        /// <param name="matchType">The type of match required</param>
        /// <returns>A list of one or more matching data elements, or null on error</returns>
        public List<DataElement> LookupAll(string name, MatchType matchType) { return LookupAll(null, name, matchType); }

        /// <summary> Search for all elements using the given name.</summary>
        /// <param name="name">The full or partial data element name to search for</param>
        /// <returns>A list of one or more matching data elements, or null on error</returns>
        public List<DataElement> LookupAll(string name) { return LookupAll(null, name); }

        /// <summary> Search for all elements using the given name.</summary>
        /// <param name="name">The full or partial data element name to search for</param>
        /// <returns>A list of one or more matching data elements, or null on error</returns>
        public virtual List<IDataElement> LookupAllElements(string name) { return LookupAll(name).ConvertAll(e => (IDataElement)e); }

        /// <summary>Return the list of all names in the name manager.</summary>
        /// <param name="region"> The memory region representing the scope being searched</param>
        /// <param name="type"> The element type to search for</param>
        /// <param name="exposeInternal"> Should the internal types be exposed</param>
        /// <returns>An array of strings, the result of the search</returns>
        public string[] LookupAllNames(DataRegion region, ElementType type,
                                       bool exposeInternal)
        {
            List<string> names = new List<string>();
            foreach (List<DataElement> elements in m_elementNameDictionary.Values)
                foreach (DataElement element in elements)
                    if (RegionIsMatch(element.Region, region) && IsOfType(type, element) && (exposeInternal || (element.Definition.Flags & Common.DataElementFlags.Internal) == 0) && !names.Contains(element.Name))
                        names.Add(element.Name);
            return names.ToArray();
        }

        /// <summary>Return the list of all names in the name manager</summary>
        /// <param name="region"> The memory region representing the scope being searched</param>
        /// <param name="type"> The element type to search for</param>
        public string[] LookupAllNames(DataRegion region, ElementType type) { return LookupAllNames(region, type, false); }

        /// <summary> Return the list of all names in the name manager</summary>
        /// <param name="region"> The memory region representing the scope being searched</param>
        /// <param name="exposeInternal"> Should the internal types be exposed</param>
        public string[] LookupAllNames(DataRegion region, bool exposeInternal) { return LookupAllNames(region, ElementType.Field | ElementType.Register, exposeInternal); }

        /// <summary> Return the list of all names in the name manager</summary>
        /// <param name="region"> The memory region representing the scope being searched</param>
        public string[] LookupAllNames(DataRegion region) { return LookupAllNames(region, false); }

        /// <summary>Does the name manager contain the supplied element?</summary>
        /// <param name="region">The region</param>
        /// <param name="name">The name to find</param>
        /// <returns>Whether the name manager contains the name</returns>
        public bool Contains(DataRegion region, string name) { return Lookup(region, name, true) != null; }

        /// <summary>Does the name manager contain the supplied element?</summary>
        /// <param name="name">The name to find</param>
        /// <returns>Whether the name manager contains the name</returns>
        public bool Contains(string name) { return Contains(null, name); }

        /// <summary> Find the region corresponding to a particular session.</summary>
        /// <param name="session">The session for which to find the region for</param>
        /// <returns>The region, or null on error</returns>
        public unsafe DataRegion LookupRegion(void * session) { return null; }

        /// <summary>Get the number of regions</summary>
        public uint RegionCount { get { return (uint)m_regionCounts.Count; } }

        /// <summary>Get the regions</summary>
        public ICollection<DataRegion> Regions { get { return m_regionCounts.Keys; } }

        /// <summary>Is the given region a match for another region</summary>
        /// <param name="region">The  target region</param>
        /// <param name="requestedRegion">The requested region</param>
        public bool RegionIsMatch(DataRegion region, DataRegion requestedRegion)
        {
            // A null requested region matches every region.
            return requestedRegion == null || region == requestedRegion;
        }

        /// <summary>Add an element name</summary>
        /// <param name="element">The element whose name is to be added. The Name field of the element
        /// determines the name to be added</param>
        public void Add(DataElement element)
        {
            string key = m_convertToUpper(element.Name);
            List<DataElement> elements;
            if (!m_elementNameDictionary.TryGetValue(key, out elements))
                m_elementNameDictionary[key] = elements = new List<DataElement>();
            if (elements.Exists(e => e == element))
                return;
            elements.Add(element);
            m_count++;
            if (element.Region != null)
            {
                uint regionCount;
                m_regionCounts.TryGetValue(element.Region, out regionCount);
                m_regionCounts[element.Region] = regionCount + 1;
            }
        }

        /// <summary>Remove a name</summary>
        /// <param name="element">A data element defining the name to be removed</param>
        /// <returns>True if the element was removed, false if the element was not present</returns>
        public bool Remove(DataElement element)
        {
            List<DataElement> elements;
            if (!m_elementNameDictionary.TryGetValue(m_convertToUpper(element.Name), out elements) || elements.RemoveAll(e => e == element) == 0)
                return false;
            m_count--;
            if (element.Region != null && m_regionCounts.ContainsKey(element.Region) && --m_regionCounts[element.Region] == 0)
                m_regionCounts.Remove(element.Region);
            return true;
        }

        // convert to upper-case regardless of current locale
        private string m_convertToUpper(string s)
        {
            // Upper-casing does not depend on the current locale, so names compare the same way on
            // every machine. Under some cultures, ToUpper maps 'i' to a dotted capital I.
            return s == null ? "" : s.ToUpperInvariant();
        }

        /// <summary>
        /// Private worker. The public LookupAll overloads supply their defaults before the search
        /// reaches here.
        /// </summary>
        private List<DataElement> LookupAllInternal(DataRegion region, string name,
                                                MatchType matchType, bool exposeInternal)
        {
            string key = m_convertToUpper(name);
            List<DataElement> found = new List<DataElement>();
            foreach (KeyValuePair<string, List<DataElement>> entry in m_elementNameDictionary)
            {
                bool match = matchType == MatchType.MatchExact ? entry.Key == key : matchType == MatchType.MatchPrefixed ? entry.Key.StartsWith(key) : entry.Key.Contains(key);
                if (match)
                    found.AddRange(entry.Value.FindAll(e => RegionIsMatch(e.Region, region) && (exposeInternal || (e.Definition.Flags & Common.DataElementFlags.Internal) == 0)));
            }
            return found;
        }

        /// <summary>Verified call to Dispose all resources which this class uses.</summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>Release all resources which this class uses.</summary>
        public void Dispose()
        {
        }
    } // class NameManager
} // namespace Miratia.WISCE.Core
