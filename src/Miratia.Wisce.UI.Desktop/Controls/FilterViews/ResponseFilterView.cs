/*
 * A FilterSharedWidgetView subclass that holds a panel and four buttons, each with its own click
 * handler, plus one shared option-changed handler. It overrides the base sample-rate handler and
 * LoadValuesFromState. Its constructors call the base constructor before InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop.Controls.FilterViews
{
    public class ResponseFilterView : FilterSharedWidgetView
    {
        private IContainer components;
        private Panel mainPanel;
        /// <summary>
        /// Each numbered button field has a click handler below with the same number.
        /// </summary>
        private Button responseButton1;
        private Button responseButton2;
        private Button responseButton3;
        private Button responseButton4;

        public ResponseFilterView() : base() { InitializeComponent(); }
        public ResponseFilterView(FilterState filter) : base(filter) { InitializeComponent(); }

        private void SetupControls()
        {
        }

        /// <summary>
        /// Overriding this handler means any base-class call for a sample-rate change runs this
        /// version.
        /// </summary>
        public override void State_SampleRateChanged(object sender, EventArgs e)
        {
        }

        #region Load values from state

        public override void LoadValuesFromState()
        {
        }

        #endregion

        #region Form control events

        private void ResponseButton1_Click(object e, EventArgs s)
        {
        }

        private void ResponseButton2_Click(object e, EventArgs s)
        {
        }

        private void ResponseButton3_Click(object e, EventArgs s)
        {
        }

        private void ResponseButton4_Click(object e, EventArgs s)
        {
        }

        /// <summary>
        /// One handler with the standard EventHandler signature, so any control option event can
        /// share it.
        /// </summary>
        private void ResponseOption_Changed(object e, EventArgs s)
        {
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

    }
}
