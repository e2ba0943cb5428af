using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NVector = System.Collections.Generic.List<uint>;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Form used to edit the supported algorithms.
    /// </summary>
    [LicenseProvider(typeof(PWMCLicenseProvider))]
    public class SupportedAlgorithmCollectionForm : Form
    {
        /// <summary>
        /// Type converter to convert objects to strings.
        /// </summary>
        static TypeConverter _wmrcTypeConverter = new WMRevisionConverter();

        /// <summary>
        /// Type converter to convert hex numbers to strings.
        /// </summary>
        static TypeConverter _hexConverter = new HexIDConverter();

        /// <summary>
        /// Type converter to convert hex number arrays to strings.
        /// </summary>
        static TypeConverter _hexArrayConverter = new HexIDArrayConverter();

        /// <summary>
        /// Class values are held as raw numbers. The shared hex converters turn them into text for
        /// the text boxes.
        /// </summary>
        private uint[] _unitRefInfoClsValues;
        private uint _acquisitionTypeClassValue;
        private WMRevision _metaRevision;
        /// <summary>
        /// This is nullable, so "no algorithm ID" stays distinct from an ID of 0.
        /// </summary>
        private uint? _algorithmId;

        private IContainer components = null;
        private GroupBox _supportedAlgorithmsGroup;
        private ListBox _supportedAlgorithms;
        private Button _addSupportedAlgorithm;
        private Button _deleteSupportedAlgorithm;
        private Button _okButton;
        private Panel _listPanel;
        private Panel _listButtonPanel;
        private Panel _supportedAlgorithmPanel;
        private Button _saveSupportedAlgorithm;
        private Button _cancelSupportedAlgorithm;
        private Label _algorithmIdLabel;
        private ComboBox _algorithmIdSelect;
        private Label _imageMetaVersionLabel;
        private TextBox _imageMetaVersion;
        private Label _acquisitionTypeClassLabel;
        private TextBox _acquisitionTypeClass;
        private Label _unitRefInfoClsVerLabel;
        private Panel _supportedAlgorithmButtonPanel;
        private Panel _unitRefInfoPanel;
        private TextBox _unitRefInfoClsVer;
        private Label _infoLabel;

        static SupportedAlgorithmCollectionForm()
        {
            // Runs once, before the first instance or static use. If validation fails,
            // LicenseManager.Validate throws a LicenseException, and every later use of this type
            // then throws a TypeInitializationException.
            LicenseManager.Validate(typeof(SupportedAlgorithmCollectionForm));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SupportedAlgorithmCollectionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Add the given algorithms.
        /// </summary>
        /// <param name="algorithms">The algorithms to add.</param>
        public void AddAlgorithms(SupportedAlgorithm[] algorithms)
        {

        }

        /// <summary>
        /// Return the supported algorithms.
        /// </summary>
        /// <returns>The supported alrogithms.</returns>
        public SupportedAlgorithm[] GetSupportedAlgorithms()
        {
            return null;

        }

        #region UI Update Routines

        private void UpdateSupportedAlgorithmList()
        {

        }

        private void UpdateSupportedAlgorithmPanel(bool clear = false)
        {

        }

        private void ValidateSupportedAlgorithm()
        {

        }

        /// <summary>
        /// The converter is passed in, so one routine serves the revision, hex and hex-array
        /// fields.
        /// </summary>
        private object ConvertValue(TypeConverter converter, object value)
        {
            return null;
        }

        private string ConvertToText(TypeConverter converter, object value)
        {
            return null;
        }

        #endregion

        #region UI Event Handlers

        private void _supportedAlgorithms_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void AddSupportedAlgorithm_Click(object sender, EventArgs e)
        {

        }

        private void _deleteSupportedAlgorithm_Click(object sender, EventArgs e)
        {

        }

        private void _okButton_Click(object sender, EventArgs e)
        {

        }

        private void _saveSupportedAlgorithm_Click(object sender, EventArgs e)
        {

        }

        private void _cancelSupportedAlgorithm_Click(object sender, EventArgs e)
        {

        }

        private void _imageMetaVersion_TextChanged(object sender, EventArgs e)
        {

        }

        private void _acquisitionTypeClass_TextChanged(object sender, EventArgs e)
        {

        }

        private void _unitRefInfoClsVer_TextChanged(object sender, EventArgs e)
        {

        }

        private void SupportedAlgorithmCollectionForm_Shown(object sender, EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Dispose the form.
        /// </summary>
        /// <param name="disposing">If dispose managed objects as well.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer creates components only when it adds a component that needs disposing,
            // so it can still be null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class disposes the child controls and the window handle, so it must run
            // even when components is null.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}
