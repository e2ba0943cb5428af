using Miratia.WISCE.Core;

using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// A class represents a DMCPLUS or SPK_FLOW Diagram.
    /// </summary>
    [Licensed]
    public class DiagramEntity : PanelEntity
    {
        public DiagramEntity(DeviceEntity device, PanelData panel)
            : base(device, panel)
        {
        }
    }
}
