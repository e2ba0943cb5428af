/*
 * Ties the start page's Next and Cancel buttons to a filter passed to the visibility handler. When
 * a filter is given, Next is always enabled and Cancel is allowed only while that filter is
 * hidden. When no filter is given, Cancel is allowed and Next is disabled.
 */
using System;
using System.ComponentModel.Design;

using Wizard.UI;

using Miratia.WISCE.UI.Common.Meas;
using Miratia.WISCE.Common;
using System.Windows.Forms;
using Miratia.WISCE.Filters;


namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
    /// <summary>
    /// The measurement start page: its filter-visibility handler (the constructor, the completion
    /// handler and Dispose are in MeasurementStart.Completion.cs)
    /// </summary>
    public partial class MeasurementStart : Wizard.UI.InternalWizardPage
    {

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
                // Cancel tracks the filter's visibility in reverse: a filter with Visible set to
                // true gives AllowCancel false, and a hidden one gives AllowCancel true.
                AllowCancel = !e.Visible;
                AllowNext = true;
            }
            else
            {
                // A null filter is the only case that turns Next off.
                AllowCancel = true;
                AllowNext = false;
            }
        }

        #endregion
    }
}
