namespace Miratia.Wisce.UI.Desktop
{
    using System;

    [System.ComponentModel.LicenseProviderAttribute(typeof(ProtectionRuntime.ComponentLicenseProvider))]
    public class RetuneFilterView : Miratia.Wisce.UI.Desktop.FilterSharedWidgetView
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.Label label1;

        private Miratia.Wisce.UI.Desktop.ValidatingTextBox b1_bass_validatingTextBox;

        private Miratia.Wisce.UI.Desktop.ValidatingTextBox tempo_validatingTextBox;

        private Miratia.Wisce.UI.Desktop.CoefficientDisplay coefficientDisplay1;

        private System.Windows.Forms.Label shiftLabel;

        private Miratia.Wisce.UI.Desktop.ValidatingTextBox rate_validatingTextBox;

        private System.Windows.Forms.Button decreaseRateShiftButton;

        private System.Windows.Forms.Button increaseRateShiftButton;

        private System.Windows.Forms.Label halftonesLabel;

        private System.Windows.Forms.Label centsLabel;

        private System.Windows.Forms.Label semitonesLabel;

        private System.Windows.Forms.Label percentLabel;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RetuneFilterView()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RetuneFilterView(FilterState filter)
            : 
                base(filter)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void LoadValuesFromState()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void b1_bass_validatingTextBox_TextInputError(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void tempo_validatingTextBox_TextInputError(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void rate_validatingTextBox_TextInputError(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void coefficientDisplay1_ValueChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void State_SampleRateChanged(object sender, System.EventArgs e)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void decreaseRateShiftButton_Click(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void increaseRateShiftButton_Click(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void rate_validatingTextBox_TextChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent_Control1()
        {
        }

        static RetuneFilterView()
        {
            ProtectionRuntime.Guard.Initialize();
            if (ProtectionRuntime.Guard.HashToken(System.Convert.ToBase64String(typeof(RetuneFilterView).Assembly.GetName().GetPublicKeyToken()), "uQ") != "z20Fh6dJEZpFHR+QXX15dFY5uf2YW54QsVrzURu9wL8=") {
                while (true) {
                    ProtectionRuntime.Guard.Halt();
                }
            }
            System.ComponentModel.LicenseManager.Validate(typeof(RetuneFilterView));
        }
    }
}
