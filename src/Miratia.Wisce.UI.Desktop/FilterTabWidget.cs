using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Miratia.Wisce.Services.Desktop.Filter.Support;

using MWC = Miratia.Wisce.Services.Desktop.RDB.Support;

namespace Miratia.Wisce.UI.Desktop
{
	public class FilterTabWidget : FilterControlBase
	{
		private enum HitTestResult
		{
			None,
			Tab,
		}

		private FilterTabCollection tabs;
		private System.ComponentModel.IContainer components = null;

		public FilterTabWidget()
			: base()
		{
			this.Height = SystemInformation.MenuButtonSize.Height;

			this.tabs = new FilterTabCollection();
			this.tabs.ListChanged += new ListChangedEventHandler(OnTabs_ListChanged);

			this.BindingComplete += new EventHandler(OnBindingComplete);
		}

		private void OnTabs_ListChanged(object sender, ListChangedEventArgs e)
		{
			Logger.LogEvent(LogLevels.DebugLow, "Filter Widget", "TabStates.ListChanged (ListChangedType={0} OldIndex={1} NewIndex={2} PropertyDescriptor={3} Prefour={4})", 
				e.ListChangedType,
				e.OldIndex,
				e.NewIndex,
				e.PropertyDescriptor,
				Environment.StackTrace.Substring(0, 400 > Environment.StackTrace.Length ? Environment.StackTrace.Length : 400).Replace("\r\n", ":::")
				);
		}

		private FilterTabCollection Tabs
		{
			get { return this.tabs; }
		}

		protected override void OnContextChanged(EventArgs e)
		{
			base.OnContextChanged(e);
		}

		private void OnFilterState_PropertyChanged(object sender, FilterEventArgs e)
		{		
		}

		private void SelectTab(FilterTab tab)
		{
			// add our events only to the currently selected filter
#if DEBUG
			if (MWC.DebugFlags.Filters) Logger.LogEvent(LogLevels.Always, "Move/Copy control state: Current filter state switcgued.");
#endif
			Current = tab.TabState;
			Current.PropertyChanged += new FilterEventHandler(OnFilterState_PropertyChanged);
		}

		private FilterTab SelectedTab
		{
			get
			{
				return default(FilterTab);
			}
			set
			{
			}
		}

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            
        }

		private FilterTab HotTab
		{
			get
			{
				return default(FilterTab);
			}
			set
			{
			}
		}

		private void OnBindingComplete(object sender, EventArgs e)
		{
            
        }

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutTabs();
            
        }

		private void LayoutTabs()
		{
            
        }

		protected override void OnPaint(PaintEventArgs e)
		{
            
        }

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
            
        }

		private HitTestResult HitTest(int x, int y, ref FilterTab tab)
		{
		  return default(HitTestResult);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
            
        }

		public int ControlsWidth
		{
			get
			{			    
			    return default(int);
			}
		}

		public int ControlsHeight
		{
			get
			{			    
			    return default(int);
			}
		}

        internal void UpdateTabs()
        {
            
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
		}

		#endregion
	}
}
