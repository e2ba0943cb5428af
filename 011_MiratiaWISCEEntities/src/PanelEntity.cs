/*
 * Represents a panel as a kind of block, with private fields for a device, a current block, a
 * reference code, a group, a description and instructions. Every public accessor returns null, and
 * every setter discards the value it is given, so a read never reflects an earlier write. Enabling
 * is fixed, because IsEnabled always reports true and CanDisable always permits disabling.
 */
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Core;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.DTOs.Diagramming;
using Miratia.WISCE.Entities.Attributes;

namespace Miratia.WISCE.Entities
{
    public class PanelEntity : BlockEntity
    {
        private BlockEntity _currentBlock;
        private DeviceEntity _device;
        private string _referenceCode;
        private string _group;
        private string _description;
        private string _instructions;

        public DeviceEntity Device
        {
            get { return null; }
        }

        public string ReferenceCode
        {
            get { return null; }
            set { }
        }

        public string Group
        {
            get { return null; }
            set { }
        }

        public string Description
        {
            get { return null; }
            set { }
        }

        public string Instructions
        {
            get { return null; }
            set { }
        }

        public BlockEntity CurrentBlock
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Persisted third, with a default of true; the getter returns true whatever is assigned,
        /// so assigning false leaves the reported state true.
        /// </summary>
        [Persistable(Order = 3, DefaultValue = true)]
        public override bool IsEnabled
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Reports that the panel may be disabled, whatever IsEnabled holds.
        /// </summary>
        protected override bool CanDisable
        {
            get
            {
                return true;
            }
        }
    }
}
