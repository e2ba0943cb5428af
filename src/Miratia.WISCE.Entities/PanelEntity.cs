/*
 * Represents a panel of a device as a kind of block: its blocks, ports and connections come from
 * the panel's definition, and each control of the panel becomes a widget over its field. Enabling
 * is fixed, because IsEnabled always reports true and CanDisable always permits disabling.
 */
using System.Collections.Generic;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Core;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.DTOs.Diagramming;
using Miratia.WISCE.DTOs.Panels;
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

        public PanelEntity(DeviceEntity device, PanelData panel)
            : base(panel, device)
        {
            _device = device;
            _referenceCode = panel.PanelDTO.ReferenceCode;
            _group = panel.PanelDTO.Group;
            _description = panel.PanelDTO.Description;
            _instructions = panel.PanelDTO.Instructions;
            Initialize(device.DataRegion);
            Expand();
            PanelControls controls = panel.PanelDTO.Controls;
            foreach (ControlsControl control in (controls == null ? null : controls.Control) ?? new List<ControlsControl>())
            {
                FieldEntity field = new FieldEntity { Name = control.field };
                field.Initialize(device.DataRegion);
                Widgets.Add(new WidgetEntity { Definition = control, Title = control.field, Field = field, Location = control.Location });
            }
        }

        public DeviceEntity Device
        {
            get { return _device; }
        }

        public string ReferenceCode
        {
            get { return _referenceCode; }
            set { _referenceCode = value; }
        }

        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Instructions
        {
            get { return _instructions; }
            set { _instructions = value; }
        }

        public BlockEntity CurrentBlock
        {
            get { return _currentBlock; }
            set { _currentBlock = value; }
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
