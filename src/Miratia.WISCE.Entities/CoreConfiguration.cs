/*
 * Pairs a core identifier, fixed when the object is constructed, with a list of algorithm
 * settings, and exposes both through public getters.
 */
using System.Collections.Generic;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Entities
{
    public class CoreConfiguration
    {
        private int coreID;
        private List<AlgorithmSettings> algorithmConfigurations;
        public CoreConfiguration(int coreID)
        {
            this.coreID = coreID;
        }

        public int CoreID
        {
            get { return coreID; }
            protected set { }
        }

        public List<AlgorithmSettings> AlgorithmConfigurations
        {
            get { return algorithmConfigurations; }
            protected set { }
        }
    }

}
