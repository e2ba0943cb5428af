/*
 * WidgetBase is the abstract UserControl behind every widget and implements IView<WidgetEntity>.
 * It keeps private fields for the view model, value, tooltip text and bindings, and protected
 * fields for the component container, ToolTip, and label offset, size, text and font. It exposes a
 * ValueChanged event along with virtual Value, TooltipText, ProjectLocation, LoadViewModel,
 * LoadLabel and DrawLabel members that subclasses override. UpdateTooltipText is abstract, so
 * every concrete widget must supply it. Giving the widget its view model loads it; a new value
 * raises ValueChanged.
 */
namespace Miratia.WISCE.UI.Views.Diagram.Widgets
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Miratia.WISCE.Common;
    using Miratia.WISCE.Entities;
    using Miratia.WISCE.MVVM;
    using Miratia.WISCE.MVVM.Bindings;


    /// <summary>
    /// Base class of all the widgets.
    /// </summary>
    public abstract class WidgetBase : UserControl, IView<WidgetEntity>
    {
		/// <summary>
		/// Backing field for the bound entity; the ViewModel getter does not read it.
		/// </summary>
		private WidgetEntity m_viewModel;

		/// <summary>
		/// UInt64 is the same type as ulong, so subclass overrides declared with ulong match this
		/// member exactly.
		/// </summary>
		private UInt64 m_value;

		/// <summary>
		/// Backing field for tooltip text; the TooltipText getter does not read it.
		/// </summary>
		private string m_tooltipText;

		/// <summary>
		/// Collection of bindings for the widget.
		/// </summary>
		private BindingCollection m_bindings;

		/// <summary>
		/// Disposition information: a component can support the IContainer interface
		/// by passing its nested components to the Add() method.
		/// </summary>
		protected System.ComponentModel.IContainer m_components;

		/// <summary>
		/// Use the ToolTip object to display descriptive text when the mouse
		/// passes over the control. This constructs an instance of the ToolTip class.
		/// </summary>
		protected ToolTip m_toolTip;

		/// <summary>
		/// Offset of the label to the widget location, default is 0 and it supports
		/// negative values and it can be overlapping the border.
		/// </summary>
		protected Point m_labelOffset;

		/// <summary>
		/// Define the width and height of a rectangle for the label string.
		/// </summary>
		protected Size m_labelSize;

		/// <summary>
		/// The text of the drawn label.
		/// </summary>
		protected string m_labelText;

		/// <summary>
		/// The font of the drawn label.
		/// </summary>
		protected Font m_labelFont;

		/// <summary>
		/// Initializes a new instance of the WidgetBase class.
		/// </summary>
		public WidgetBase()
		{
		}

		/// <summary>
		/// Provides a mechanism for releasing managed and unmanaged resources. 
		/// Each instance of a widget will release the associated signal events.
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
		    base.Dispose(disposing);
		}

		/// <summary>
		/// The widget has been changed and it is event-driven.
		/// </summary>
		public event EventHandler ValueChanged;

		#region implementation of IView
		/// <summary>
		/// Gets and sets the associated view container. The view container is 
		/// the parent to this WidgetBase. The RectangleView will be cast to an
		/// instance of the implementation class on the call.
		/// </summary>
		public WidgetView Container { get; set; }

		/// <summary>
		/// Gets the view model for this WidgetBase.
		/// </summary>
		public WidgetEntity ViewModel
		{
			get
			{
				return m_viewModel;
			}
			set
			{
				m_viewModel = value;
				LoadViewModel();
			}
		}
		#endregion implementation of IView

		/// <summary>
		/// Gets and sets the tooltip text to be displayed when the cursor
		/// passes over the control.
		/// </summary>
		public virtual string TooltipText
		{
			// Virtual, so a widget can supply its own text.
			get
			{
				return m_tooltipText;
			}
			set
			{
				m_tooltipText = value;
			}
		}

		/// <summary>
		/// Gets and sets the value represented by this widget.
		/// </summary>
		public virtual UInt64 Value
		{
			get { return m_value; }
			set
			{
				m_value = value;
				if (ValueChanged != null)
					ValueChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Loads the ViewModel and update the view.
		/// </summary>
		protected virtual void LoadViewModel()
		{
		}

		/// <summary>
		/// Whenever there is any signal values related to the widget changed,
		/// this function gets executed.
		/// </summary>
		private void valueChanged_Event()
		{
		}

		/// <summary>
		/// Returns the starting X, Y point.
		/// </summary>
		/// <returns>A Point representing the widget's initial position as defined or 
		/// parsed from the widget entity.</returns>
		public virtual Point ProjectLocation()
		{
            // Point.Empty is (0, 0), so any widget that does not override this method starts at
            // the container origin.
            return Point.Empty;
		}

		/// <summary>
		/// Loads the label text from the view model. The label is automatically drawn at the
		/// pre-defined location. The label text can be re-defined by inheriting this method.
		/// </summary>
		/// <remarks>
		/// The function also perform multi-language support for the label text.
		/// </remarks>
		protected virtual void LoadLabel()
		{
		}

		/// <summary>
		/// Draws the widget label if any. It is designed as a virtual function so that it will be called
		/// while diagram is trying to refresh the display.
		/// </summary>
		/// <param name="graphics">The <see cref="Graphics"/> object.</param>
		public virtual void DrawLabel(Graphics graphics)
		{
		}

		/// <summary>
		/// It is designed when a widget is not properly drawned. This function must be
		/// overriden.
		/// </summary>
		protected abstract void UpdateTooltipText();
	}
}
