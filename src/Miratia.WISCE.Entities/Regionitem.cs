using System.Collections.Generic;
using System.Drawing;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// A field item kept for the panels that show it, with the panel regions it is shown in.
    /// </summary>
    public class Persistentitem
    {
        private readonly List<Regionitem> regions = new List<Regionitem>();

        public List<Regionitem> Regions
        {
            get { return regions; }
        }
    }

    /// <summary>
    /// A region of a panel that shows a field: which widget it belongs to, where it is, the value
    /// it shows, and whether it is bridged to a text file rather than the device.
    /// </summary>
    public class Regionitem
    {
        public string UniqueID { get; set; }
        public bool DisplaysValue { get; set; }
        public ulong Value { get; set; }
        public Rectangle Bounds { get; set; }
        public bool Bridged { get; set; }
    }
}
