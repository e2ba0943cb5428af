namespace Miratia.Wisce.UI.Desktop
{
    using System;

    [System.ComponentModel.LicenseProviderAttribute(typeof(ProtectionRuntime.ComponentLicenseProvider))]
    public class MBCFilterView : Miratia.Wisce.UI.Desktop.FilterSharedWidgetView
    {
        private static int instanceCount;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TabPage LowBandPage;

        private Miratia.Wisce.UI.Desktop.SettingControl LowBandInputGainSettingControl;

        private Miratia.Wisce.UI.Desktop.SettingControl LowBandOutputGainSettingControl;

        private Miratia.Wisce.UI.Desktop.SettingControl LowBandFilterFrequencySettingControl;

        private Miratia.Wisce.UI.Desktop.SettingControl LowBandAttackSettingControl;

        private Miratia.Wisce.UI.Desktop.SettingControl LowBandReleaseSettingControl;

        private Miratia.Wisce.UI.Desktop.SettingControl LowBandSlopeSettingControl;

        private System.Windows.Forms.TabPage MidBandPage;

        private Miratia.Wisce.UI.Desktop.SettingControl MidBandInputGainSettingControl;

        private Miratia.Wisce.UI.Desktop.SettingControl MidBandOutputGainSettingControl;

        private Miratia.Wisce.UI.Desktop.SettingControl MidLowBandFilterFrequencySettingControl;

        private Miratia.Wisce.UI.Desktop.SettingControl MidBandAttackSettingControl;

        private Miratia.Wisce.UI.Desktop.SettingControl MidBandReleaseSettingControl;

        private Miratia.Wisce.UI.Desktop.SettingControl MidBandSlopeSettingControl;

        private System.Windows.Forms.TabControl tabControl1;

        private System.Windows.Forms.PictureBox CrossoverFrequencyUnityPictureBox;

        private Miratia.Wisce.UI.Desktop.ValidatingTextBox CrossOverFrequencyTextbox;

        private Miratia.Wisce.UI.Desktop.SettingControl CrossOverFrequencySettingControl;

        private System.Windows.Forms.PictureBox UnityOutputGainLowPictureBox;

        private System.Windows.Forms.Label MidBandOutputGainLabel;

        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.Label LowBandOutputGainLabel;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MBCFilterView()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MBCFilterView(FilterState filter)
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
        private void LowBandInputGainSettingControl_ValueChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LowBandOutputGainSettingControl_ValueChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LowBandAttackSettingControl_ValueChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LowBandReleaseSettingControl_ValueChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MidBandInputGainSettingControl_ValueChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MidBandOutputGainSettingControl_ValueChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MidBandAttackSettingControl_ValueChanged(object e, System.EventArgs s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MidBandReleaseSettingControl_ValueChanged(object e, System.EventArgs s)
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

        static MBCFilterView()
        {
            ProtectionRuntime.Guard.Initialize();
            if (ProtectionRuntime.Guard.HashToken(System.Convert.ToBase64String(typeof(MBCFilterView).Assembly.GetName().GetPublicKeyToken()), "DP") != "MhpDQSUZEYRax/1CQjKOGzNN+KESCeGjtYNkFMZL8aQ=") {
                while (true) {
                    ProtectionRuntime.Guard.Halt();
                }
            }
            System.ComponentModel.LicenseManager.Validate(typeof(MBCFilterView));
            ProtectionRuntime.Loader.Initialize();
        }
    }
}
