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
		}

		protected BindingCollection Bindings
		{
			get { return null; }
		}

		protected Binding CreateBinding()
		{
			return null;
		}

		protected MultiBinding CreateMultiBinding()
		{
			return null;
		}

		protected void Bind()
		{

		}

		protected void Unbind()
		{

		}

		protected override void Dispose(bool disposing)
		{

		}

		private void InitializeComponent()
		{

		}
	}
}
