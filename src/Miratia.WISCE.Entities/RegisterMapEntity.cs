using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// The register map of a device: its parent is the DeviceEntity whose DataRegion it shows, and
    /// it keeps the row (register or bit field) that a search or goto selected.
    /// </summary>
    public partial class RegisterMapEntity
    {
        public RegisterMapEntity(DeviceEntity device)
            : base(device)
        {
        }

        /// <summary>
        /// The selected register (FieldIndex PARENT_INDEX) or bit field of the map.
        /// </summary>
        public RegisterMapIndex SelectedIndex
        {
            get { return _SelectedIndex; }
            set
            {
                _SelectedIndex = value;
                RaisePropertyChanged("SelectedIndex");
            }
        }
        RegisterMapIndex _SelectedIndex;

        /// <summary>
        /// The register or bit field at SelectedIndex.
        /// </summary>
        public IDataElement SelectedElement { get; set; }
    }
}
