/*
 * Declares diagram node views for commands, devices, panels, register maps and systems. Each view
 * derives from NodeView and is constructed from its matching entity, which it keeps as its tag: a
 * system shows its name and, beneath it, its selected device; a device its register maps and
 * panels. The system view nests a multi-value converter that is built for one SystemEntity.
 */
using System;
using System.Linq;
using SourceGrid.Cells;
using Miratia.WISCE.Entities;
using Miratia.WISCE.MVVM.Bindings;

namespace Miratia.WISCE.UI.Views
{
    public class CommandNodeView : NodeView
    {
        private UICommandBase _command;

        public CommandNodeView(UICommandBase command)
        {
		}
		
		/// <summary>
		/// Read-only property with no setter, so the command cannot be replaced through it.
		/// </summary>
		public UICommandBase Command
		{
			get
			{
				return null;
			}
		}
    }

    public class DeviceNodeView : NodeView
    {
        public DeviceNodeView(DeviceEntity entity)
        {
            Tag = entity;
            Text = entity.Title ?? entity.Name;
            foreach (RegisterMapEntity map in entity.RegisterMaps ?? new System.Collections.Generic.List<RegisterMapEntity>())
                Nodes.Add(new RegisterMapNodeView(map));
            foreach (PanelEntity panel in entity.Panels ?? new System.Collections.Generic.List<PanelEntity>())
                Nodes.Add(new PanelNodeView(panel));
        }
    }

    public class PanelNodeView : NodeView
    {
        public PanelNodeView(PanelEntity entity)
        {
            Tag = entity;
            Text = entity.ToString();
        }
    }

    public class RegisterMapNodeView : NodeView
    {
        public RegisterMapNodeView(RegisterMapEntity entity)
        {
            Tag = entity;
            Text = entity.Name;
        }
    }

    public class SystemNodeView : NodeView
    {
        public SystemNodeView(SystemEntity entity)
        {
            Tag = entity;
            CreateBinding().Source(entity, system => system.Name).Target(this, node => node.Text);
            MultiBinding toolTip = CreateMultiBinding().AddSource(entity, system => system.Name).AddSource(entity, system => system.SelectedDevice)
                .Target(this, node => node.ToolTipText);
            toolTip.ValueConverter = new ObjectsToSystemToolTipConverter(entity);
            Bind();
            if (entity.SelectedDevice != null)
                Nodes.Add(new DeviceNodeView(entity.SelectedDevice));
        }

        /// <summary>
        /// Implements IMultiConverter and is constructed per SystemEntity. It combines an array of
        /// bound values into one result.
        /// </summary>
        public class ObjectsToSystemToolTipConverter : IMultiConverter
        {
            private readonly SystemEntity _entity;

            public ObjectsToSystemToolTipConverter(SystemEntity entity)
            {
                _entity = entity;
            }

            /// <summary>
            /// The system's name and its selected device, one to a line.
            /// </summary>
            public object Convert(object[] values, Type destType)
            {
                DeviceEntity device = values[1] as DeviceEntity;
                return (values[0] ?? _entity.Name) + (device == null ? string.Empty : Environment.NewLine + (device.Title ?? device.Name));
            }

            /// <summary>
            /// The reverse direction takes one value and answers with an array, one entry per
            /// destination type.
            /// </summary>
            public object[] ConvertBack(object value, Type[] destTypes)
            {
                return null;
            }
        }
    }
}
