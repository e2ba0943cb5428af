using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// An individual clock domain within a region, e.g. GF1SR the global function 1 domain in CRD_813
    /// </summary>
    public class ClockDomain : IDisposable
    {
        private RegionClocking m_parent;

        private string m_strSuffix;
        private string m_strName;

        private List<SampleRateDomain> m_rateDomains;

        /// <summary>
        /// Name of the domain.
        /// </summary>
        public virtual string Name
        {
            get { return m_strName;  }
        }

        /// <summary>
        /// Child rate domains.
        /// </summary>
        public virtual List<SampleRateDomain> RateDomains
        {
            get { return m_rateDomains;  }
        }

        /// <summary>
        /// Parent clocking object.
        /// </summary>
        public RegionClocking Parent
        {
            get { return m_parent; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// \param parent Parent clocking object
        /// \param prefix Name prefix
        public ClockDomain(RegionClocking parent, string prefix)
        {
            // The rate domain list starts empty and RateDomains hands out this same list.
            m_rateDomains = new List<SampleRateDomain>();

            // The prefix passed in becomes the domain name exactly as given.
            m_strName = prefix;

            // The suffix starts empty rather than null.
            m_strSuffix = "";

            m_parent = parent;
        }

        /// <summary>
        /// Relate a data region to this domain.
        /// </summary>
        /// \param name Region name
        /// \param region Data region
        internal void AddRelation(string name, DataRegion region)
        {
        }

        
        /// <summary>
        /// Dispose of object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Writes the runtime type name to the console on every call.
            Console.WriteLine("Disposing of Core DLL {0}", this.GetType().FullName);
        }

        /// <summary>
        /// Dispose of object.
        /// </summary>        
        public void Dispose()
        {
            // Runs the virtual Dispose(true) first so a subclass override gets called before
            // finalization is suppressed.
            Dispose(true);

            GC.SuppressFinalize(this);
        }
    }
}
