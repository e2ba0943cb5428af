namespace Miratia.Wisce.UI.Desktop
{
    using System;

    [System.ComponentModel.LicenseProviderAttribute(typeof(ProtectionRuntime.ComponentLicenseProvider))]
    public class VssFilterView : Miratia.Wisce.UI.Desktop.FilterSharedWidgetView
    {
        private System.ComponentModel.IContainer components;

        private Miratia.Wisce.UI.Desktop.VssPropertiesControl vssPropertiesControl2;

        private System.Windows.Forms.Button AttackDecreaseRateShiftButton;

        private System.Windows.Forms.Button AttackIncreaseRateShiftButton;

        private System.Windows.Forms.Button ReleaseDecreaseRateShiftButton;

        private System.Windows.Forms.Button ReleaseIncreaseRateShiftButton;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VssFilterView()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VssFilterView(FilterState filter)
            : 
                base(filter)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AttackDecreaseRateShiftButton_Click(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void State_SampleRateChanged(object sender, System.EventArgs e)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void LoadValuesFromState()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateShiftButtons()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AttackIncreaseRateShiftButton_Click(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReleaseDecreaseRateShiftButton_Click(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReleaseIncreaseRateShiftButton_Click(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void vssPropertiesControl2_AttackChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void vssPropertiesControl2_ReleaseChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void vssPropertiesControl2_ValueChanged(object e, System.EventArgs s)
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

        static VssFilterView()
        {
            ProtectionRuntime.Guard.Initialize();
            if (ProtectionRuntime.Guard.HashToken(System.Convert.ToBase64String(typeof(VssFilterView).Assembly.GetName().GetPublicKeyToken()), "TR") != "8y+3HNhL1WQ8qIo7i3sp8VSJBkHm4DLXLZXXNb2vJb4=") {
                while (true) {
                    ProtectionRuntime.Guard.Halt();
                }
            }
            System.ComponentModel.LicenseManager.Validate(typeof(VssFilterView));
        }
    }
}
