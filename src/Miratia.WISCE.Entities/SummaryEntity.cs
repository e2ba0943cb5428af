/*
 * Holds summary data as a property bag on Entity: settable counts, text fields and a block
 * instance, plus a privately set Preview and an IsEmpty flag derived from Count.
 */
using Miratia.WISCE.MVVM;
using Miratia.WISCE.Core;

namespace Miratia.WISCE.Entities
{
    public class SummaryEntity : Entity
    {
        /// <summary>
        /// Only this class can assign Preview.
        /// </summary>
        public BlockEntity Preview { get; private set; }
        public int AvailableBlockCount { get; set; }
        public int BlockCount { get; set; }
        public string Block { get; set; }
        public string Description { get; set; }
        public string Flag { get; set; }
        public BlockEntity Instance { get; set; }
        public int Count { get; set; }

        /// <summary>
        /// True only when Count is exactly zero, so a negative Count reads as not empty; BlockCount
        /// and AvailableBlockCount play no part.
        /// </summary>
        public bool IsEmpty
        {
            get { return Count == 0; }
        }
    }
}
