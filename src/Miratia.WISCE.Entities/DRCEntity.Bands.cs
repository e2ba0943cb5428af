using System.Collections.Generic;

namespace Miratia.WISCE.Entities
{
    public partial class DRCEntity
    {
        private readonly Dictionary<int, BandingEntity> bands = new Dictionary<int, BandingEntity>();

        /// <summary>
        /// Gets the saved limiter settings of a band, made on first use
        /// </summary>
        public BandingEntity GetBand(int band)
        {
            BandingEntity settings;
            if (!bands.TryGetValue(band, out settings))
                bands[band] = settings = new BandingEntity();
            return settings;
        }
    }

    /// <summary>
    /// The saved limiter settings of one band of a DRC, for its positive and negative signal paths
    /// </summary>
    public class BandingEntity
    {
        public int PositivePeakLevel { get; set; }
        public int PositiveAttackTime { get; set; }
        public int PositiveReleaseTime { get; set; }
        public int PositiveHoldTime { get; set; }
        public int PositiveSlopeVar { get; set; }
        public int PositiveFlatStopLimit { get; set; }
        public int NegativePeakLevel { get; set; }
        public int NegativeAttackTime { get; set; }
        public int NegativeReleaseTime { get; set; }
        public int NegativeHoldTime { get; set; }
        public int NegativeSlopeVar { get; set; }
        public int NegativeFlatStopLimit { get; set; }
    }
}
