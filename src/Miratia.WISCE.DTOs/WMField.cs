using System.Collections.Generic;
using Miratia.WISCE.DTOs.Fields;

namespace Miratia.WISCE.DTOs
{
    /// <summary>
    /// A named field of a device.
    /// </summary>
    [System.Serializable]
    public abstract class WMField : BaseDTO
    {
        public abstract string Name { get; set; }
    }

    /// <summary>
    /// The bit fields of a device by name.
    /// </summary>
    public class WMFieldCollection : Dictionary< string, BitField >
    {
        /// <summary>
        /// The fields placed by their bit range.
        /// </summary>
        public IEnumerable< Field > Fields
        {
            get { return Values; }
        }
    }
}
