namespace Miratia.Wisce.UI.Desktop
{
    using System;

    [System.ComponentModel.LicenseProviderAttribute(typeof(ProtectionRuntime.ComponentLicenseProvider))]
    public class HDBassFilterView : Miratia.Wisce.UI.Desktop.FilterSharedWidgetView
    {
        private System.ComponentModel.IContainer components;


        private Miratia.Wisce.UI.Desktop.SettingControl HighPassFrequencySettingControl;

        private Miratia.Wisce.UI.Desktop.SettingControl StrengthControl;

        private Miratia.Wisce.UI.Desktop.SettingControl HarmonicsControl;

        private Miratia.Wisce.UI.Desktop.SettingControl CrossoverFrequencySettingControl;

        private System.Windows.Forms.Panel panel1;

        private Miratia.Wisce.UI.Desktop.SettingControl coefficientDisplay;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HDBassFilterView()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HDBassFilterView(FilterState filter)
            : 
                base(filter)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HighPassFrequencySettingControl_ValueChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HighPassFrequencySettingControl_LinkButtonClicked(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StrengthControl_LinkButtonClicked(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void State_SampleRateChanged(object sender, System.EventArgs e)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HarmonicsControl_ValueChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateCrossOverFrequency()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CrossOverFrequencySettingControl_LinkButtonClicked(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshControls()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void LoadValuesFromState()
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

        static HDBassFilterView()
        {
            ProtectionRuntime.Guard.Initialize();
            if (ProtectionRuntime.Guard.HashToken(System.Convert.ToBase64String(typeof(HDBassFilterView).Assembly.GetName().GetPublicKeyToken()), "SO") != "jvYo11at8nmJr4jTWqjlb24XL7pIDi+VHJZWjczVo3s=") {
                while (true) {
                    ProtectionRuntime.Guard.Halt();
                }
            }
            System.ComponentModel.LicenseManager.Validate(typeof(HDBassFilterView));
        }
    }
}
