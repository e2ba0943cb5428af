/*
 * A FilterSharedWidgetView subclass that declares a panel and a frequency SettingControl, and
 * overrides LoadValuesFromState. Both constructors run the base constructor first, then
 * InitializeComponent, and Dispose hands off to the base class.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.Wisce.UI.Desktop.Controls;

namespace Miratia.Wisce.UI.Desktop.Controls.FilterViews
{
    public class CrossoverFilterView : FilterSharedWidgetView
    {
        private IContainer components;
        private Panel mainPanel;
        private SettingControl frequencySetting;

        public CrossoverFilterView() : base() { InitializeComponent(); }
        /// <summary>
        /// The filter goes to the base constructor, which C# runs before this body, so base setup
        /// is done before InitializeComponent runs.
        /// </summary>
        public CrossoverFilterView(FilterState filter) : base(filter) { InitializeComponent(); }

        private void SetupControls()
        {
        }

        #region Load values from state

        public override void LoadValuesFromState()
        {
        }

        #endregion

        #region Form control events

        private void FrequencySetting_ValueChanged(object e, EventArgs s)
        {
        }

        private void OrderSetting_ValueChanged(object e, EventArgs s)
        {
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The disposing flag is passed on unchanged.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

   }
}
