/*
 * Wraps a filter chain as a tuning entity that reports both profile and driver settings. It builds
 * its coefficient register list by joining the registers of whichever of the chain's four
 * algorithm filters are present. The chain is assigned through a property before use,
 * GenerateSettingsLists reads it to refill the list, and Dispose releases it.
 */
using System;
using System.Collections.Generic;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.Filters;

namespace Miratia.WISCE.Entities
{
    public class FilterEntity : TuningEntity, IDisposable
    {
        /// <summary>
        /// Stays null until GenerateSettingsLists runs, and is still null afterwards when the chain
        /// has none of its four filters.
        /// </summary>
        private List<CoefficientRegister> cofficientRegisters;
        private List<AlgorithmSettings> algorithmConfigurations;

        /// <summary>
        /// Holds a reference to a FIlterChain object
        /// </summary>
        private FilterChain chain;
        public FilterChain Chain
        {
            get { return chain; }
            set { chain = value; }
        }

        public override bool HasProfileSettings
        {
            get { return true; }
        }

        public override bool HasDriverSettings
        {
            get { return true; }
        }

        public override List<CoefficientRegister> CoefficientRegisters
        {
            get { return cofficientRegisters; }
        }

        public override List<AlgorithmSettings> AlgorithmConfigurations
        {
            get { return algorithmConfigurations; }
        }

        /// <summary>
        /// Appends registers in a fixed order: interpolation, decimation, fine, then frequency. Each
        /// call rebuilds the list from the chain's current filters.
        /// </summary>
        public void GenerateSettingsLists()
        {
            // Generate coefficients list
            cofficientRegisters = null;
            if (chain.Algorithms.InterpolationFilter != null)
            {
                // Copying into a new list keeps the later AddRange calls from changing the
                // interpolation filter's own register collection.
                cofficientRegisters = new List<CoefficientRegister>(chain.Algorithms.InterpolationFilter.CoefficientRegisters);
            }

            if (chain.Algorithms.DecimationFilter != null)
            {
                // Each later stage creates the list only if no earlier filter existed; for
                // example, with only a fine filter set, the list is created at that stage and
                // holds just the fine filter's registers.
                if (cofficientRegisters == null)
                    cofficientRegisters = new List<CoefficientRegister>();

                cofficientRegisters.AddRange(chain.Algorithms.DecimationFilter.CoefficientRegisters);
            }

            if (chain.Algorithms.FineFilter != null)
            {
                if (cofficientRegisters == null)
                    cofficientRegisters = new List<CoefficientRegister>();

                cofficientRegisters.AddRange(chain.Algorithms.FineFilter.CoefficientRegisters);
            }

            if (chain.Algorithms.FrequencyFilter != null)
            {
                if (cofficientRegisters == null)
                    cofficientRegisters = new List<CoefficientRegister>();

                cofficientRegisters.AddRange(chain.Algorithms.FrequencyFilter.CoefficientRegisters);
            }

        }

        public void Dispose()
        {
            // Releases the chain this entity holds; the reference to it is left in place.
            if (chain != null)
                chain.Dispose();
        }
    }
}
