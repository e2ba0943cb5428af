/*
 * Holds an ordered list of region changes, built by the Add overloads that wrap a data element and
 * value in a RegionChangeElement. Elements go into the list obtained from BaseList at
 * construction, so they are seen through the inherited indexer, Count and enumeration. The type is
 * licence-checked once on first use, and disposal empties that list and drops it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using System.Windows.Forms;
using System.ComponentModel;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace Miratia.WISCE.Core
{
    [DefaultMember("Item")]
    [LicenseProvider(typeof(WFTLIC))]    
    public class RegionChangeList : WMStaticList<IRegionChangeElement>, IRegionChangeList
    {
        private List<IRegionChangeElement> m_weakList;

        static RegionChangeList()
        {
            LicenseManager.Validate(typeof(RegionChangeList));
        }

        public RegionChangeList()
        {
            InternalInit();
        }

        private void InternalInit()
        {
            // Keeps the reference that BaseList returns, and both Add overloads and Dispose work
            // through it.
            this.m_weakList = BaseList;
        }

        public void Add(DataElement element, UInt64 newVal, WM_COMMS_PROTOCOL protocol)
        {
            RegionChangeElement r = new RegionChangeElement(element, newVal, protocol);
            this.m_weakList.Add(r);
        }

        public void Add(DataElement element, UInt64 newVal)
        {
            RegionChangeElement r = new RegionChangeElement(element, newVal);
            this.m_weakList.Add(r);
        }

        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            try
            {
                // Appends one line per element. If Count or indexing throws, the catch rebuilds by
                // enumeration after the text already appended, and the closing line records which
                // path ran.
                for (int i = 0; i < this.Count; i++)
                    s.Append(this[i].ToString() + "\n");
                s.Append("Remaining exposed.\n");
            }
            catch
            {
                foreach (IRegionChangeElement r in this)
                    s.Append(r.ToString() + "\n");
                s.Append("ReadOnly exposed.\n");    
            }
            return s.ToString();
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                try
                {
                    this.m_weakList.Clear();
                    // After this the field is null, so Add cannot be used on a disposed list. Any
                    // exception from clearing is swallowed.
                    this.m_weakList = null;
                }
                catch
                {
                }
            }
        }        
    }
}
