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
        /// Construct sample rate domains assuming all of the relevent data regions
        /// have been parsed (constructed at initialisation) forming structure:
        /// 
        /// domain
        ///       - sample rate domain (GF1FS8K) contains CRD_489, CRD_617
        ///         - sample rate mode (8K Mode) contains CRD_489, CRD_102...
        ///          -data routing
        ///          - sample rate mode (48K Mode) contains CRD_617, CRD_103...
        /// </summary>
        private void ConstructRelations()
        {
            // Every region parsed by the engine is offered to this domain, so the parse must
            // finish before this runs.
            foreach (string strName in m_parent.Engine.Regions)
            {
                // Regions enumerates names and is indexed by that same name to get the region
                // itself.
                DataRegion clocking = m_parent.Engine.Regions[strName];

                // Matching is by prefix, so every region whose name begins with one of these
                // (numbered or suffixed variants too) is skipped and never related to this domain.
                if (clocking.Name.StartsWith("DSENSRCLK") ||
                    clocking.Name.StartsWith("CRD_DSENSRATE") ||
                    clocking.Name.StartsWith("FILTCLK") ||
                    clocking.Name.StartsWith("FILTSAMPRATE") ||
                    clocking.Name.StartsWith("ASYNCSRCLK") ||
                    clocking.Name.StartsWith("ASRC_RATE"))
                    continue; // do not process these registers further

                AddRelation(strName, clocking);
            }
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
        /// Remove sample rate domains which contain no data registers.
        /// </summary>
        private void RemoveUnusedRateDomains()
        {
            // Only the modes inside each rate domain are pruned here. This list keeps its entries
            // and its count.
            for (int i = 0; i < m_rateDomains.Count; i++)            
            {
                SampleRateDomain sr = m_rateDomains[i];
                sr.RemoveEmptyModes();
            }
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
