using System;
using System.Collections.Generic;

using Miratia.WISCE.Common;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// How a region's registers are paged: which key selects the page and when the page base
    /// register is written. A region without paging has Mode None.
    /// </summary>
    public class PageBase
    {
        public enum PageMode
        {
            None,
            Past,
            Future,
            OnUse
        }

        public PageMode Mode { get; set; }
        public BitFieldKeys Key { get; set; }
    }

    /// <summary>
    /// Brackets the value changes made while it is open into one change of the element's root
    /// region (of DataRegion.Global for a standalone element).
    /// </summary>
    public class WMTransaction : IDisposable
    {
        private DataRegion m_region;
        private object m_sender;

        public WMTransaction(DataElement element)
        {
            m_sender = element;
            m_region = element.RootRegion ?? DataRegion.Global;
            m_region.StartChange(m_sender);
        }

        public void Dispose()
        {
            m_region.EndChange(m_sender);
        }
    }

    /// <summary>
    /// Elements that took over a page base while standalone, kept until a region takes them.
    /// </summary>
    public static class DataElementHandler
    {
        private static readonly List<DataElement> s_elements = new List<DataElement>();

        public static List<DataElement> Elements { get { return s_elements; } }

        public static void Add(DataElement element)
        {
            lock (s_elements)
                if (!s_elements.Exists(e => e == element))
                    s_elements.Add(element);
        }
    }
}
