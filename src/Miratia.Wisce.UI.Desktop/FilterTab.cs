/*
 * One tab bound to a FilterState, whose in-use and enabled flags live in an attached
 * FilterTabState. Setters write through to that state and raise Changed only when a value really
 * changes, except TabState, which always raises it. With no state attached, InUse and Enabled read
 * false and writes to them are dropped. Paint draws the filter's text inside Bounds, in gray when
 * the tab is not enabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop
{
	internal class FilterTab
	{
		private FilterState filter;
		private EventHandler changed;
		private FilterTabState tabState;
		private Rectangle bounds;

		/// <summary>
		/// Explicit accessors over the private delegate, which OnChanged reads when raising the
		/// event.
		/// </summary>
		internal event EventHandler Changed
		{
			add { changed += value; }
			remove { changed -= value; }
		}

		internal FilterTab(FilterState filter)
		{
			this.filter = filter;
		}

		private void OnFilterChanged(object sender, EventArgs e)
		{
			OnChanged();
		}

		internal Rectangle Bounds
		{
			get { return this.bounds; }
			set { this.bounds = value; }
		}

		internal void Paint(Graphics graphics, Font font)
		{
			if (this.filter == null)
				return;

			TextRenderer.DrawText(graphics, this.filter.ToString(), font, this.bounds,
				Enabled ? SystemColors.ControlText : SystemColors.GrayText);
		}

		internal FilterTabState TabState
		{
			get { return this.tabState; }
			set
			{
				this.tabState = value;
				// Raised on every assignment, even the same instance or null.
				OnChanged();
			}
		}

		internal bool InUse
		{
			get { return IsInUse(this.tabState); }
			set { SetInUse(this.tabState, value); }
		}

		internal bool Enabled
		{
			get { return this.tabState != null && this.tabState.Enabled; }
			set
			{
				if (this.tabState != null && this.tabState.Enabled != value)
				{
					this.tabState.Enabled = value;
					OnChanged();
				}
			}
		}

		private bool IsInUse(FilterTabState state)
		{
			return state != null && state.FilterInUse;
		}

		private void SetInUse(FilterTabState state, bool value)
		{
			if (state != null && state.FilterInUse != value)
			{
				state.FilterInUse = value;
				OnChanged();
			}
		}

		private void OnChanged()
		{
			OnChanged(EventArgs.Empty);
		}

		protected virtual void OnChanged(EventArgs e)
		{
			// A local copy keeps the null check and the call on the same delegate, even if a
			// handler is removed in between.
			EventHandler handler = this.changed;
			if (handler != null)
				handler(this, e);
		}

		internal FilterState Filter
		{
			get { return this.filter; }
		}
	}
}
