/*
 * Shows one filter state in a fixed dialog. The state lives in a field that callers read or
 * replace through State, and loadPropertiesControl copies its fields into combo boxes, check boxes
 * and TextSlider controls. Loading checks the filter type first, so a type it does not accept
 * throws before any control changes. InitializeComponent creates and names the controls and fills
 * the slope list in the order that loadPropertiesControl's index mapping depends on. It does not
 * set any slider range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Schema;

namespace Miratia.Wisce.UI.Desktop
{
    /// <summary>
    /// This class is the dialog that appears when a user wants to change the
    /// properties of a VSS Filter
    /// </summary>
    [LicenseProvider(typeof(Licensing.VerySimpleLicenseProvider))]
    public class VssPropertiesDialog : Form
    {
        /// <summary>
        /// Starts as a default state, so State returns that object rather than null until a caller
        /// assigns another.
        /// </summary>
        VssFilterState m_vssstate = new VssFilterState();

        private IContainer components;
        private GroupBox groupBox1;
        private ComboBox filterTypeComboBox;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private CheckBox cutoffVssCheckBox;
        private CheckBox spectrumVssCheckBox;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label label18;
        private Label label19;
        private Label label20;
        private CheckBox thresholdVssCheckBox;
        private Label label21;
        private Label label22;
        private Label label23;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label27;
        private Label label28;
        private ComboBox slopeComboBox;
        private TextBox descriptionTextBox;
        private TextSlider cutoffSlider;
        private TextSlider thresholdSlider;
        private TextSlider stopBandSlider;
        private TextSlider rollSlider;
        private TextSlider cornerFreqSlider;
        private TextSlider qSlider;
        private TextSlider lfV6Slider;
        private TextSlider lfV12Slider;
        private TextSlider pathOnePowerSlider;
        private TextSlider pathTwoPowerSlider;
        private TextSlider mixPointSlider;
        private TextSlider lfV36Slider;

        /// <summary>
        /// Runs once per type, before the first instance. A failed licence check throws from the
        /// type initializer, so no dialog can then be constructed.
        /// </summary>
        static VssPropertiesDialog()
        {
            LicenseManager.Validate(typeof(VssPropertiesDialog));
        }

        /// <summary>
        /// VSSPropertiesDialog Constructor
        /// </summary>
        public VssPropertiesDialog()
        {
            // Every control field is null until this returns, so loadPropertiesControl can only
            // run after it.
            InitializeComponent();
        }

        /// <summary>
        /// Assigning State does not touch the controls. They show the new state only once
        /// loadPropertiesControl runs again.
        /// </summary>
        public VssFilterState State
        {
            get { return m_vssstate; }
            set { m_vssstate = value; }
        }

        /// <summary>
        /// Runs as the first step of loadPropertiesControl, acting as a guard for it.
        /// </summary>
        private void validateFilterType()
        {
            // Only Bandstop and Lowpass are accepted; any other type throws before any control is
            // filled.
            switch(m_vssstate._Type)
            {
                case(VssFilterType.Bandstop):
                    break;
                case(VssFilterType.Lowpass):
                    break;
                default:
                    // The message starts with the form's own ToString text, followed by the
                    // rejected type name.
                    throw new Exception(this + ": unknown filter type " + m_vssstate._Type.ToString());
            }
        }

        /// <summary>
        /// Fills controls straight from the state fields in a fixed order, and nothing is read back
        /// from them here. The slope combo box must already hold its three items, or setting
        /// SelectedIndex throws.
        /// </summary>
        private void loadPropertiesControl()
        {
            validateFilterType();

            // The combo box is filled with just the current type name, and it is added again on
            // each call.
            filterTypeComboBox.Items.Add(m_vssstate._Type.ToString());
            // Each slider keeps its value only if it lies within that slider's range, which is not
            // set here.
            cutoffSlider.Value = (double)m_vssstate.Cutoff;
            thresholdSlider.Value = (double)m_vssstate._Threshold;

            // Slope maps 12, 18 and 24 to the combo box order set in InitializeComponent; any
            // other slope shows as 12.
            switch (m_vssstate._Slope)
            {
                case (12):
                    slopeComboBox.SelectedIndex = 0;
                    break;
                case (18):
                    slopeComboBox.SelectedIndex = 1;
                    break;
                case (24):
                    slopeComboBox.SelectedIndex = 2;
                    break;
                default:
                    slopeComboBox.SelectedIndex = 0;
                    break;
            }
            stopBandSlider.Value = (double)m_vssstate._StopBand;
            rollSlider.Value = (double)m_vssstate._Roll;
            cornerFreqSlider.Value = (double)m_vssstate._CornerFreq;
            qSlider.Value = (double)m_vssstate._Q;

            // The three flags map one-to-one onto the check boxes.
            cutoffVssCheckBox.Checked = m_vssstate._CutoffVSS;
            spectrumVssCheckBox.Checked = m_vssstate._SpectrumVSS;
            thresholdVssCheckBox.Checked = m_vssstate._ThresholdVSS;
            mixPointSlider.Value = (double)m_vssstate._MixPoint;
            pathOnePowerSlider.Value = (double)m_vssstate._PathOnePower;
            pathTwoPowerSlider.Value = (double)m_vssstate._PathTwoPower;
            lfV36Slider.Value = (double)m_vssstate._LfV36;
            lfV12Slider.Value = (double)m_vssstate._LfV12;
            lfV6Slider.Value = (double)m_vssstate._LfV6;
            // Unlike the sliders, this is a plain TextBox, so the description is shown as given
            // with no range or format check.
            descriptionTextBox.Text = m_vssstate._Description;
        }

        /// <summary>
        /// Forwards to the Form base, whose disposal also disposes the child controls added to
        /// Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates each control before configuring any, then adds them all directly to the form.
        /// Only filterTypeComboBox is placed inside a group box. SuspendLayout and
        /// ResumeLayout(false) hold back layout while controls are added, with no immediate layout
        /// pass at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.filterTypeComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cutoffVssCheckBox = new System.Windows.Forms.CheckBox();
            this.spectrumVssCheckBox = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.thresholdVssCheckBox = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.slopeComboBox = new System.Windows.Forms.ComboBox();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.cutoffSlider = new TextSlider();
            this.thresholdSlider = new TextSlider();
            this.stopBandSlider = new TextSlider();
            this.rollSlider = new TextSlider();
            this.cornerFreqSlider = new TextSlider();
            this.qSlider = new TextSlider();
            this.lfV6Slider = new TextSlider();
            this.lfV12Slider = new TextSlider();
            this.pathOnePowerSlider = new TextSlider();
            this.pathTwoPowerSlider = new TextSlider();
            this.mixPointSlider = new TextSlider();
            this.lfV36Slider = new TextSlider();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.filterTypeComboBox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "Filter Type";
            // 
            // filterTypeComboBox
            // 
            this.filterTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterTypeComboBox.Name = "filterTypeComboBox";
            // 
            // cutoffVssCheckBox
            // 
            this.cutoffVssCheckBox.Name = "cutoffVssCheckBox";
            // 
            // spectrumVssCheckBox
            // 
            this.spectrumVssCheckBox.Name = "spectrumVssCheckBox";
            // 
            // thresholdVssCheckBox
            // 
            this.thresholdVssCheckBox.Name = "thresholdVssCheckBox";
            // 
            // slopeComboBox
            // 
            this.slopeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.slopeComboBox.Items.AddRange(new object[] { "12", "18", "24" });
            this.slopeComboBox.Name = "slopeComboBox";
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Name = "descriptionTextBox";
            // 
            // sliders
            // 
            this.cutoffSlider.Name = "cutoffSlider";
            this.thresholdSlider.Name = "thresholdSlider";
            this.stopBandSlider.Name = "stopBandSlider";
            this.rollSlider.Name = "rollSlider";
            this.cornerFreqSlider.Name = "cornerFreqSlider";
            this.qSlider.Name = "qSlider";
            this.lfV6Slider.Name = "lfV6Slider";
            this.lfV12Slider.Name = "lfV12Slider";
            this.pathOnePowerSlider.Name = "pathOnePowerSlider";
            this.pathTwoPowerSlider.Name = "pathTwoPowerSlider";
            this.mixPointSlider.Name = "mixPointSlider";
            this.lfV36Slider.Name = "lfV36Slider";
            // 
            // VssPropertiesDialog
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.groupBox1, this.groupBox2, this.groupBox3, this.groupBox4, this.groupBox5,
                this.label1, this.label2, this.label3, this.label4, this.label5, this.label6,
                this.cutoffVssCheckBox, this.spectrumVssCheckBox,
                this.label7, this.label8, this.label9, this.label10, this.label11, this.label12, this.label13,
                this.label14, this.label15, this.label16, this.label17, this.label18, this.label19, this.label20,
                this.thresholdVssCheckBox,
                this.label21, this.label22, this.label23, this.label24, this.label25, this.label26, this.label27, this.label28,
                this.slopeComboBox, this.descriptionTextBox,
                this.cutoffSlider, this.thresholdSlider, this.stopBandSlider, this.rollSlider,
                this.cornerFreqSlider, this.qSlider, this.lfV6Slider, this.lfV12Slider,
                this.pathOnePowerSlider, this.pathTwoPowerSlider, this.mixPointSlider, this.lfV36Slider });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "VssPropertiesDialog";
            this.Text = "VSS Filter Properties";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
     }
}
