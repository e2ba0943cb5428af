/*
 * A UserControl base for views that own a collection of bindings: subclasses make single or multi
 * bindings through the protected factory methods, then attach or detach them with Bind and Unbind.
 */
using System.Windows.Forms;

using Miratia.WISCE.MVVM.Bindings;

namespace Miratia.WISCE.UI.CustomControls
{
	public class ControlView : UserControl
	{
		private BindingCollection _bindings;
		private System.ComponentModel.IContainer components;

		public ControlView()
		{
			// Designer setup runs here, so it finishes before any subclass constructor body runs
			// and creates bindings.
			InitializeComponent();
			_bindings = new BindingCollection();
		}

		/// <summary>
		/// Starts the view on the object it shows.
		/// </summary>
		public ControlView(object value) : this()
		{
			Value = value;
		}

		/// <summary>
		/// The object the view shows.
		/// </summary>
		public object Value { get; set; }

		/// <summary>
		/// The command the view offers.
		/// </summary>
		public UICommandBase Command { get; set; }

		public int MinimumZoomAmount { get; set; }

		public int MaximumZoomAmount { get; set; }

		protected BindingCollection Bindings
		{
			get { return _bindings; }
		}

		protected Miratia.WISCE.MVVM.Bindings.Binding CreateBinding()
		{
			return _bindings.CreateBinding();
		}

		protected MultiBinding CreateMultiBinding()
		{
			return _bindings.CreateMultiBinding();
		}

		protected void Bind()
		{
			_bindings.Bind();
		}

		protected void Unbind()
		{
			_bindings.Unbind();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_bindings.Clear();
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{

		}
	}
}
