using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop
{
	/// <summary>
	/// Base of the filter widgets: holds the filter state currently shown and the length of the
	/// data the widget reads and writes.
	/// </summary>
	public class FilterControlBase : UserControl
	{
		private FilterTabState current;
		private int dataLength;

		public event EventHandler BindingComplete;
		public event EventHandler ContextChanged;

		public FilterTabState Current
		{
			get { return current; }
			set
			{
				current = value;
				OnContextChanged( EventArgs.Empty );
			}
		}

		public int DataLength
		{
			get { return dataLength; }
			set { dataLength = value; }
		}

		protected virtual void OnContextChanged( EventArgs e )
		{
			if( ContextChanged != null )
				ContextChanged( this, e );
		}

		protected virtual void OnBindingComplete( EventArgs e )
		{
			if( BindingComplete != null )
				BindingComplete( this, e );
		}

		protected void DisableContextMenu()
		{
			this.ContextMenuStrip = null;
		}
	}

	/// <summary>
	/// A filter view shared between widgets. Edits are recorded as undoable actions through the
	/// ActionRouter when one is set.
	/// </summary>
	public class FilterSharedWidgetView : FilterViewBase
	{
		private FilterActionRouter actionRouter;

		public FilterSharedWidgetView()
		{
		}

		public FilterSharedWidgetView( FilterState filter ) : base( filter )
		{
		}

		public FilterActionRouter ActionRouter
		{
			get { return actionRouter; }
			set { actionRouter = value; }
		}

		public virtual void State_SampleRateChanged( object sender, EventArgs e )
		{
		}
	}

	/// <summary>
	/// A recorded change to a filter state.
	/// </summary>
	public class FilterAction
	{
		private FilterState filter;

		protected FilterAction( FilterState filter )
		{
			this.filter = filter;
		}

		public FilterState Filter
		{
			get { return filter; }
		}
	}

	/// <summary>
	/// Records the actions done on one filter. Between BeginGroup and
	/// EndGroup actions are collected in GroupedActions and recorded as one step.
	/// </summary>
	public class FilterActionRouter
	{
		private FilterState filter;
		private List<FilterAction> groupedActions;
		private Stack<List<FilterAction>> done = new Stack<List<FilterAction>>();

		public FilterActionRouter( FilterState filter )
		{
			this.filter = filter;
		}

		public FilterState Filter
		{
			get { return filter; }
		}

		public List<FilterAction> GroupedActions
		{
			get { return groupedActions; }
		}

		public void BeginGroup()
		{
			groupedActions = new List<FilterAction>();
		}

		public void EndGroup()
		{
			if( groupedActions != null && groupedActions.Count > 0 )
				done.Push( groupedActions );
			groupedActions = null;
		}

		public void DoAction( FilterAction action )
		{
			done.Push( new List<FilterAction> { action } );
		}

		public int UndoCount
		{
			get { return done.Count; }
		}
	}
}
