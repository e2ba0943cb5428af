using System;
using System.ComponentModel.Design;

using Wizard.UI;

using Miratia.WISCE.UI.Common.Meas;
using Miratia.WISCE.Common;
using System.Windows.Forms;
using Miratia.WISCE.Filters;


namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
    public partial class MeasurementStart : Wizard.UI.InternalWizardPage
    {

        public MeasurementStart(MeasurementState state)
        {
            InitializeComponent();

            MeasurementState = state;

            ExponentialSweepComponent.Filter = Filter;
            ExponentialSweepComponent.MeasurementState = state;

            ExponentialSweepComponent.MeasurementCommandCompleted += new EventHandler<UICommandCompletedEventArgs>(OnMeasurementCommandCompleted);

            lzMeasurementStart.Text = Miratia.WISCE.UI.GetResource("ID_WIZRDLEFT_Page_Run");
        }

        #region Implementation

        private MeasurementState MeasurementState
        {
            get { return this.m_measurementState; }
            set { this.m_measurementState = value; }
        }

        private void OnVisibleChanged(Filter e)
        {
            if (e != null)
            {
                AllowCancel = !e.Visible;
                AllowNext = true;
            }
            else
            {
                AllowCancel = true;
                AllowNext = false;
            }
        }

        protected virtual void OnMeasurementCommandCompleted(object o, UICommandCompletedEventArgs e)
        {
            if (e.Cancelled)
                return;

            if (e.Voided)
            {
                if (MeasurementState.Filter == null)
                    return;

                // Void the current filter so that it does not save results
                MeasurementState.Filter.Visible = false;
                MeasurementState.Filter.Clear();
                MeasurementState.Filter.Lock(false);

                // Remove filter from trash as it won't be used and is in an invalid state
                MeasurementState.Filter = null;

                return;
            }

            if (MeasurementState.Filter == null)
                return;

            // Just to ensure that the filter is fully(and correctly initialized)
            MeasurementState.Filter.Lock(true);
            MeasurementState.Filter.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            ExponentialSweepComponent.MeasurementCommandCompleted -= new EventHandler<UICommandCompletedEventArgs>(OnMeasurementCommandCompleted);
            base.Dispose(disposing);
        }

        #endregion
    }
}
