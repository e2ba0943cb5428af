/*
 * Declares diagram node views for commands, devices, panels, register maps and systems. Each view
 * derives from NodeView and is constructed from its matching entity. The system view nests a
 * multi-value converter that is built for one SystemEntity.
 */
using System;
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
        }
    }

    public class PanelNodeView : NodeView
    {
        public PanelNodeView(PanelEntity entity)
        {
            }
    }

    public class RegisterMapNodeView : NodeView
    {
        public RegisterMapNodeView(RegisterMapEntity entity)
        {
        }
    }

    public class SystemNodeView : NodeView
    {
        public SystemNodeView(SystemEntity entity)
        {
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
            }

            public object Convert(object[] values, Type destType)
            {
                return null;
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
