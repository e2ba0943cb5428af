using System;

namespace Miratia.WISCE.Common.Filters
{
    /// <summary>
    /// A single frequency plot data element
    /// </summary>
    public class WMMeasurement
    {
        /// <summary>
        /// Accessor for frequency
        /// </summary>
        public double Frequency { get; set; }
        /// <summary>
        /// Accessor for response
        /// </summary>
        public double Response { get; set; }

        /// <summary>
        /// Comparision operator to allow sorting on Freqnency
        /// </summary>
        /// <param name="m1">First element</param>
        /// <param name="m2">Second element</param>
        /// <returns>Comparison of frequency</returns>
        public static bool operator <(WMMeasurement m1, WMMeasurement m2)
        {
            return (m1.Frequency < m2.Frequency);
        }

        /// <summary>
        /// Comparision operator to allow sorting on Freqnency
        /// </summary>
        /// <param name="m1">First element</param>
        /// <param name="m2">Second element</param>
        /// <returns>Comparison of frequency</returns>
        public static bool operator >(WMMeasurement m1, WMMeasurement m2)
        {
            return (m1.Frequency > m2.Frequency);
        }
    }
}
