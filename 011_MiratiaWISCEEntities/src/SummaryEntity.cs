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
    }
}
