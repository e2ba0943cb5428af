/*
 * A filter view that keeps its control's Enabled flag in step with a FilterTabState.
 * LoadValuesFromState runs the base loading, then copies FilterInUse into Enabled.
 * UpdateFilterInUse does the reverse: it writes Enabled back into FilterInUse, and turns on the
 * state's own Enabled first when the view is being enabled. OnEnabledChanged copies Enabled onto
 * State.Enabled for any kind of state.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.Wisce.Services.Desktop.Filter.Support;

namespace Miratia.Wisce.UI.Desktop
{
    public class CombinedFilterView : FilterSharedWidgetView
    {
		private System.ComponentModel.IContainer components = null;

		public CombinedFilterView()
		{
		}

		public CombinedFilterView(FilterState filter)
			: base(filter)
		{		
		}

		private void UpdateFilterInUse()
		{
			Logger.LogEvent(LogLevels.DebugLow, "Combined Filter", "Checked changed (Enabled) - {0}", this.Enabled);

			FilterTabState state = this.State as FilterTabState;
			if (state != null && state.FilterInUse != this.Enabled)
			{
				// Enabling the view also switches the filter on, but disabling it leaves
				// state.Enabled untouched, so the filter stays on and is only marked not in use.
				if (this.Enabled && !state.Enabled)
					state.Enabled = true;

				state.FilterInUse = this.Enabled;
			}
		}
		
		private void OnEnabledChanged(object sender, EventArgs e)
		{
			if (this.State != null && this.State.Enabled != this.Enabled)
			{
				this.State.Enabled = this.Enabled;
			}
		}

		public override void LoadValuesFromState()
		{
			base.LoadValuesFromState();

			// Only a FilterTabState carries FilterInUse, so any other state, or null, leaves
			// Enabled as it is.
			FilterTabState state = this.State as FilterTabState;
			if (state == null)
				return;

			if (this.Enabled != state.FilterInUse)
				this.Enabled = state.FilterInUse;
		}

		private void OnLoadValuesFromState(object sender, EventArgs e)
		{
			LoadValuesFromState();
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
