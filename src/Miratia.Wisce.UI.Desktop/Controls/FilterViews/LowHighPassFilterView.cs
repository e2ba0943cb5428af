/*
 * A FilterSharedWidgetView subclass that declares a panel, an order SettingControl, a frequency
 * label, a combo box, a group box and two radio buttons. It overrides the base class's sample-rate
 * handler and LoadValuesFromState. Both constructors run the base constructor before
 * InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop.Controls.FilterViews
{
    public class LowHighPassFilterView : FilterSharedWidgetView
    {
        private IContainer components;
        private Panel mainPanel;
        private SettingControl orderSetting;
        private Label frequencyLabel;
        private ComboBox highLowComboBox;
        private GroupBox filterTypeGroupBox;
        private RadioButton lcRadioButton;
        private RadioButton lcrRadioButton;

        public LowHighPassFilterView() : base() { InitializeComponent(); }
        public LowHighPassFilterView(FilterState filter) : base(filter) { InitializeComponent(); }

        private void SetupControls()
        {
        }

        private void UpdateFrequencyLabel()
        {
        }

        #region Event handlers

		/// <summary>
		/// In these handlers, by their types, e is the sender object and s holds the EventArgs, the
		/// reverse of the usual naming.
		/// </summary>
		private void LcrRadioButton_CheckedChanged(object e, EventArgs s)
		{
		}

		private void LcRadioButton_CheckedChanged(object e, EventArgs s)
		{
		}

        private void HighLowComboBox_SelectedIndexChanged(object e, EventArgs s)
        {
        }

		/// <summary>
		/// This is an override, so a call made through a base-class reference reaches this version.
		/// </summary>
		public override void State_SampleRateChanged(object sender, EventArgs e)
		{
		}

        private void OrderSetting_ValueChanged(object e, EventArgs s)
        {
        }

        #endregion

        #region Method

        /// <summary>
        /// It replaces the base class's LoadValuesFromState for any caller that holds this view as
        /// a FilterSharedWidgetView.
        /// </summary>
        public override void LoadValuesFromState()
		{
        }

        protected override void Dispose(bool disposing)
        {
            // The disposing flag is passed straight to the base Dispose.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
	}

        #endregion
}
