/*
 * Keeps an editable list of supported algorithms, each a core type plus a revision, and returns it
 * as an array. `AddAlgorithms` loads entries and `GetSupportedAlgorithms` reads them back.
 * `_algorithms` is the model, and the list box is rebuilt from it in the same order, so a list-box
 * index is also an index into `_algorithms`. The side panel edits one entry: the revision text is
 * parsed on every change into `_metaRevision`, and Save is enabled only once a core type is chosen
 * and the revision parses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
        /// <summary>
        /// Null whenever the revision text fails to convert to a `WMRevision`; Save stays disabled
        /// while it is null.
        /// </summary>
        private WMRevision _metaRevision;
        /// <summary>
        /// This is nullable, so "no algorithm ID" stays distinct from an ID of 0.
        /// </summary>
        private uint? _algorithmId;
        /// <summary>
        /// Item i of `_supportedAlgorithms` always shows entry i of this list, because every change
        /// to it is followed by a full rebuild of the list box.
        /// </summary>
        private List<SupportedAlgorithm> _algorithms = new List<SupportedAlgorithm>();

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
            // A null array adds nothing, but the list box and panel are still refreshed.
            if (algorithms != null)
                _algorithms.AddRange(algorithms);
            UpdateSupportedAlgorithmList();
        }

        /// <summary>
        /// Return the supported algorithms.
        /// </summary>
        /// <returns>The supported alrogithms.</returns>
        public SupportedAlgorithm[] GetSupportedAlgorithms()
        {
            // `ToArray` gives a new array, so callers can't add or remove entries here, though the
            // entries themselves are shared.
            return _algorithms.ToArray();

        }

        #region UI Update Routines

        private void UpdateSupportedAlgorithmList()
        {
            _supportedAlgorithms.Items.Clear();
            // Each item reads as the core type, a space, then the revision text, or just the type
            // and a trailing space if the revision is null.
            foreach (SupportedAlgorithm algorithm in _algorithms)
                _supportedAlgorithms.Items.Add(algorithm.Type + " " + ConvertToText(_wmrcTypeConverter, algorithm.WMRevision));
            // Rebuilding the items drops the selection, so the panel is cleared instead of showing
            // a stale entry.
            UpdateSupportedAlgorithmPanel(true);
        }

        private void UpdateSupportedAlgorithmPanel(bool clear = false)
        {
            int index = _supportedAlgorithms.SelectedIndex;
            SupportedAlgorithm algorithm = clear || index < 0 ? null : _algorithms[index];
            // The combo box holds the boxed enum values, so assigning the entry's `Type` selects
            // the matching item by value.
            _algorithmIdSelect.SelectedItem = algorithm == null ? null : (object)algorithm.Type;
            // Setting the text raises `TextChanged`, which reparses it into `_metaRevision` before
            // the validation below runs.
            _imageMetaVersion.Text = algorithm == null ? "" : ConvertToText(_wmrcTypeConverter, algorithm.WMRevision);
            _deleteSupportedAlgorithm.Enabled = algorithm != null;
            ValidateSupportedAlgorithm();
        }

        private void ValidateSupportedAlgorithm()
        {
            _saveSupportedAlgorithm.Enabled = _algorithmIdSelect.SelectedItem != null && _metaRevision != null;
        }

        /// <summary>
        /// The converter is passed in, so one routine serves the revision, hex and hex-array
        /// fields.
        /// </summary>
        private object ConvertValue(TypeConverter converter, object value)
        {
            try
            {
                // Any exception, such as malformed text, becomes null. Callers then apply `as`, so
                // a result of the wrong type is treated as null too.
                return converter.ConvertFrom(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private string ConvertToText(TypeConverter converter, object value)
        {
            return value == null ? "" : converter.ConvertToString(value);
        }

        #endregion

        #region UI Event Handlers

        private void _supportedAlgorithms_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSupportedAlgorithmPanel();
        }

        private void AddSupportedAlgorithm_Click(object sender, EventArgs e)
        {
            // The selection is cleared so that Save appends a new entry instead of replacing one.
            _supportedAlgorithms.ClearSelected();
            // `clear` forces a blank panel even if a selection-change event has already refilled
            // it.
            UpdateSupportedAlgorithmPanel(true);
        }

        private void _deleteSupportedAlgorithm_Click(object sender, EventArgs e)
        {
            if (_supportedAlgorithms.SelectedIndex >= 0)
                _algorithms.RemoveAt(_supportedAlgorithms.SelectedIndex);
            UpdateSupportedAlgorithmList();
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _saveSupportedAlgorithm_Click(object sender, EventArgs e)
        {
            // The cast can't fail here: Save is enabled only when `SelectedItem` is non-null, and
            // the drop-down list offers only `DSPCoreType` values.
            SupportedAlgorithm algorithm = new SupportedAlgorithm { Type = (Miratia.WISCE.Common.DSPCoreType)_algorithmIdSelect.SelectedItem, WMRevision = _metaRevision };
            // With three entries, a selection at index 1 replaces `_algorithms[1]`. With no
            // selection, as after Add, the entry is appended as `_algorithms[3]`.
            if (_supportedAlgorithms.SelectedIndex >= 0)
                _algorithms[_supportedAlgorithms.SelectedIndex] = algorithm;
            else
                _algorithms.Add(algorithm);
            UpdateSupportedAlgorithmList();
        }

        private void _cancelSupportedAlgorithm_Click(object sender, EventArgs e)
        {
            // Reloads the panel from the selected entry, dropping unsaved edits. With nothing
            // selected it blanks the panel.
            UpdateSupportedAlgorithmPanel();
        }

        private void _imageMetaVersion_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke, so `_metaRevision` always matches the current text or is
            // null.
            _metaRevision = ConvertValue(_wmrcTypeConverter, _imageMetaVersion.Text) as WMRevision;
            ValidateSupportedAlgorithm();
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
                // Disposes only what was added to `components`; the controls are disposed by the
                // base class.
                components.Dispose();
            }
            // The base class disposes the child controls and the window handle, so it must run
            // even when components is null.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _supportedAlgorithmsGroup = new GroupBox { Text = "Supported algorithms", Dock = DockStyle.Fill };
            _listPanel = new Panel { Dock = DockStyle.Fill };
            _supportedAlgorithms = new ListBox { Dock = DockStyle.Fill };
            _listButtonPanel = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            _addSupportedAlgorithm = new Button { Text = "Add", Left = 0 };
            _deleteSupportedAlgorithm = new Button { Text = "Delete", Left = 80, Enabled = false };
            _listButtonPanel.Controls.AddRange(new Control[] { _addSupportedAlgorithm, _deleteSupportedAlgorithm });
            _listPanel.Controls.AddRange(new Control[] { _supportedAlgorithms, _listButtonPanel });
            _supportedAlgorithmPanel = new Panel { Dock = DockStyle.Right, Width = 220 };
            _algorithmIdLabel = new Label { Text = "Core type", Top = 5, AutoSize = true };
            _algorithmIdSelect = new ComboBox { Top = 20, Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
            _algorithmIdSelect.Items.AddRange(Enum.GetValues(typeof(Miratia.WISCE.Common.DSPCoreType)).Cast<object>().ToArray());
            _imageMetaVersionLabel = new Label { Text = "Revision (major.minor.patch)", Top = 50, AutoSize = true };
            _imageMetaVersion = new TextBox { Top = 65, Width = 200 };
            _supportedAlgorithmButtonPanel = new Panel { Top = 95, Height = 30, Width = 200 };
            _saveSupportedAlgorithm = new Button { Text = "Save", Enabled = false };
            _cancelSupportedAlgorithm = new Button { Text = "Cancel", Left = 80 };
            _supportedAlgorithmButtonPanel.Controls.AddRange(new Control[] { _saveSupportedAlgorithm, _cancelSupportedAlgorithm });
            _supportedAlgorithmPanel.Controls.AddRange(new Control[] { _algorithmIdLabel, _algorithmIdSelect, _imageMetaVersionLabel, _imageMetaVersion, _supportedAlgorithmButtonPanel });
            _supportedAlgorithmsGroup.Controls.AddRange(new Control[] { _listPanel, _supportedAlgorithmPanel });
            _okButton = new Button { Text = "OK", Dock = DockStyle.Bottom };
            _supportedAlgorithms.SelectedIndexChanged += _supportedAlgorithms_SelectedIndexChanged;
            _addSupportedAlgorithm.Click += AddSupportedAlgorithm_Click;
            _deleteSupportedAlgorithm.Click += _deleteSupportedAlgorithm_Click;
            _saveSupportedAlgorithm.Click += _saveSupportedAlgorithm_Click;
            _cancelSupportedAlgorithm.Click += _cancelSupportedAlgorithm_Click;
            _imageMetaVersion.TextChanged += _imageMetaVersion_TextChanged;
            _algorithmIdSelect.SelectedIndexChanged += (sender, e) => ValidateSupportedAlgorithm();
            _okButton.Click += _okButton_Click;
            Controls.AddRange(new Control[] { _supportedAlgorithmsGroup, _okButton });
            Text = "Supported Algorithms";
            ClientSize = new System.Drawing.Size(480, 300);
        }
    }
}
