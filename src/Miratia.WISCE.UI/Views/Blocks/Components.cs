/*
 * A ControlView that shows a BlockEntity's parts in a double-buffered list view with an image
 * list, and handles the list's item-drag and item-draw events.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.WISCE.Entities;
using Miratia.WISCE.MVVM;
using Miratia.WISCE.UI.Views.CustomControls;

namespace Miratia.WISCE.UI.Views.Blocks
{
	public class Components : Miratia.WISCE.UI.CustomControls.ControlView
	{
		const int DRAG_DROP_COLUMN_WIDTH = 6;

		private BlockEntity entity;
		private float scaleFactor;
		private IContainer components;
		private DoubleBufferedListView listView1;
		private ImageList imageList1;

		public Components()
		{
		}

		public BlockEntity Entity
		{
			get { return null; }
			set { }
		}

		private void ListView1_ItemDrag(object sender, ItemDragEventArgs e)
		{
		}

		/// <summary>
		/// A ListView raises DrawItem only when its OwnerDraw property is true.
		/// </summary>
		private void ListView1_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
		}

		protected override void Dispose(bool disposing) { base.Dispose(disposing); }

		private void InitializeComponent()
		{
		}
	}
}
