/*
 * A Windows Forms dialog that edits the UserPreferencesEntity passed to its constructor and
 * exposes it through Entity. Check boxes, combo boxes and numeric up-downs, grouped by topic,
 * carry the settings, with a BindingCollection field alongside them. A set of private saved fields
 * pairs with SaveSettings and RestoreSettings, and the OK and Cancel buttons each have their own
 * click handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.WISCE.Common;
using Miratia.WISCE.Entities;
using Miratia.WISCE.MVVM.Bindings;

namespace Miratia.WISCE.UI.Views.PopUps
{
	/// <summary>
	/// Edits a user-preferences object in place through a modal dialog. Load takes a snapshot of
	/// every setting from the entity into the saved fields and then copies that snapshot into the
	/// controls. OK writes each control back onto the entity, and Cancel writes the snapshot back,
	/// restoring the values the entity held when the dialog loaded. The nine check boxes are
	/// handled as one ordered group, so the order in Flags, the saved-value array in Load and the
	/// assignments in the OK handler must agree. The controls it shows are created in code and
	/// stacked top to bottom in one scrolling panel.
	/// </summary>
	public class UserPreferencesForm : Form
	{
		private UserPreferencesEntity entity;
		private BindingCollection bindings;
		/// <summary>
		/// The saved fields match the controls one for one: nine flags for the nine check boxes,
		/// two doubles for the two value up-downs, two DisplayFormat values for the two format
		/// combo boxes, an int for the precision up-down, and one NameAlignment and one
		/// RowHeightSize for the alignment and row-height combo boxes.
		/// </summary>
		private bool savedFlag1;
		private bool savedFlag2;
		private bool savedFlag3;
		private bool savedFlag4;
		private double savedValue1;
		private double savedValue2;
		private DisplayFormat savedDisplayFormat1;
		private DisplayFormat savedDisplayFormat2;
		private int savedPrecision;
		private NameAlignment savedNameAlignment;
		private RowHeightSize savedRowHeight;
		private bool savedFlag5;
		private bool savedFlag6;
		private bool savedFlag7;
		private bool savedFlag8;
		private bool savedFlag9;
		private IContainer components;
		private Button okButton;
		private Button cancelButton;
		private Label infoLabel;
		private GroupBox generalGroupBox;
		private GroupBox displayGroupBox;
		private GroupBox roundingGroupBox;
		private Label roundingLabel;
		private GroupBox formatGroupBox;
		private GroupBox gridGroupBox;
		private Label formatLabel;
		private Label precisionLabel;
		private Label rowHeightLabel;
		private CheckBox optionCheckBox1;
		private CheckBox optionCheckBox2;
		private CheckBox optionCheckBox3;
		private ComboBox formatComboBox1;
		private ComboBox formatComboBox2;
		private NumericUpDown valueUpDown1;
		private NumericUpDown valueUpDown2;
		private NumericUpDown precisionUpDown;
		private Button browseButton;
		/// <summary>
		/// ErrorProvider is the standard Windows Forms component that shows an icon and message
		/// beside a control that holds an error.
		/// </summary>
		private ErrorProvider errorProvider;
		private GroupBox alignmentGroupBox;
		private ComboBox alignmentComboBox;
		private Label alignmentLabel;
		private GroupBox historyGroupBox;
		private CheckBox historyCheckBox1;
		private CheckBox historyCheckBox2;
		private GroupBox startupGroupBox;
		private CheckBox startupCheckBox1;
		private CheckBox startupCheckBox2;
		private CheckBox startupCheckBox3;
		private CheckBox startupCheckBox4;
		private ComboBox rowHeightComboBox;
		private Label rowHeightSizeLabel;

		public UserPreferencesForm(UserPreferencesEntity entity)
		{
			// Entity has no setter, so the constructor is the only place it can be assigned. It
			// and the entity field refer to the same object, which the OK and Cancel handlers
			// change directly. A null argument fails later, when Load reads from it.
			Entity = this.entity = entity;
			InitializeComponent();
		}

		public UserPreferencesEntity Entity { get; }

		private void UserPreferencesForm_Load(object sender, EventArgs e)
		{
			SaveSettings();
			// The i-th check box receives the i-th saved flag, so this order must follow Flags;
			// for example, the fourth box, historyCheckBox1, gets savedFlag4, the MergeCommands
			// value.
			CheckBox[] flags = Flags;
			bool[] values = { savedFlag1, savedFlag2, savedFlag3, savedFlag4, savedFlag5, savedFlag6, savedFlag7, savedFlag8, savedFlag9 };
			for (int i = 0; i < flags.Length; i++)
				flags[i].Checked = values[i];
			// Setting Value outside the up-down's range throws, so the chart frequencies must lie
			// between 0 and 1000000 and HistoryLines between 0 and 100000.
			valueUpDown1.Value = (decimal)savedValue1;
			valueUpDown2.Value = (decimal)savedValue2;
			formatComboBox1.SelectedItem = savedDisplayFormat1;
			formatComboBox2.SelectedItem = savedDisplayFormat2;
			precisionUpDown.Value = savedPrecision;
			alignmentComboBox.SelectedItem = savedNameAlignment;
			rowHeightComboBox.SelectedItem = savedRowHeight;
		}
		private void okButton_Click(object sender, EventArgs e)
		{
			// This handler is the only place that copies control state onto the entity, so edits
			// reach it only when OK is pressed.
			entity.AutoRefresh = optionCheckBox1.Checked;
			entity.WriteImmediately = optionCheckBox2.Checked;
			entity.ShowDiagramGrid = optionCheckBox3.Checked;
			entity.MergeCommands = historyCheckBox1.Checked;
			entity.AutoDetectDevices = historyCheckBox2.Checked;
			entity.UseUSBTransport = startupCheckBox1.Checked;
			entity.UseFUSBTransport = startupCheckBox2.Checked;
			entity.UseAardvarkTransport = startupCheckBox3.Checked;
			entity.UseDriverTransport = startupCheckBox4.Checked;
			entity.ChartFrequencyMin = (double)valueUpDown1.Value;
			entity.ChartFrequencyMax = (double)valueUpDown2.Value;
			// Each combo box holds boxed values of its enum from Enum.GetValues, so these casts
			// unbox directly; a null SelectedItem would throw here.
			entity.RegisterFormat = (DisplayFormat)formatComboBox1.SelectedItem;
			entity.ValueFormat = (DisplayFormat)formatComboBox2.SelectedItem;
			entity.HistoryLines = (int)precisionUpDown.Value;
			entity.FieldNameAlignment = (NameAlignment)alignmentComboBox.SelectedItem;
			entity.RowHeight = (RowHeightSize)rowHeightComboBox.SelectedItem;
			// On a modally shown form, setting DialogResult closes it, and ShowDialog returns this
			// value.
			DialogResult = DialogResult.OK;
		}
		private void cancelButton_Click(object sender, EventArgs e)
		{
			// Escape also reaches this handler through CancelButton. The entity gets back the
			// snapshot taken in Load.
			RestoreSettings();
			DialogResult = DialogResult.Cancel;
		}
		private CheckBox[] Flags
		{
			// A new array is built on each read, in the same order the boxes were created from the
			// names array in InitializeComponent.
			get { return new[] { optionCheckBox1, optionCheckBox2, optionCheckBox3, historyCheckBox1, historyCheckBox2, startupCheckBox1, startupCheckBox2, startupCheckBox3, startupCheckBox4 }; }
		}

		/// <summary>
		/// RestoreSettings writes back whatever this last captured. Load calls it first, so the
		/// snapshot reflects the entity as it was when the dialog opened.
		/// </summary>
		private void SaveSettings()
		{
			savedFlag1 = entity.AutoRefresh; savedFlag2 = entity.WriteImmediately; savedFlag3 = entity.ShowDiagramGrid;
			savedFlag4 = entity.MergeCommands; savedFlag5 = entity.AutoDetectDevices; savedFlag6 = entity.UseUSBTransport;
			savedFlag7 = entity.UseFUSBTransport; savedFlag8 = entity.UseAardvarkTransport; savedFlag9 = entity.UseDriverTransport;
			savedValue1 = entity.ChartFrequencyMin; savedValue2 = entity.ChartFrequencyMax;
			savedDisplayFormat1 = entity.RegisterFormat; savedDisplayFormat2 = entity.ValueFormat;
			savedPrecision = entity.HistoryLines; savedNameAlignment = entity.FieldNameAlignment; savedRowHeight = entity.RowHeight;
		}
		private void RestoreSettings()
		{
			entity.AutoRefresh = savedFlag1; entity.WriteImmediately = savedFlag2; entity.ShowDiagramGrid = savedFlag3;
			entity.MergeCommands = savedFlag4; entity.AutoDetectDevices = savedFlag5; entity.UseUSBTransport = savedFlag6;
			entity.UseFUSBTransport = savedFlag7; entity.UseAardvarkTransport = savedFlag8; entity.UseDriverTransport = savedFlag9;
			entity.ChartFrequencyMin = savedValue1; entity.ChartFrequencyMax = savedValue2;
			entity.RegisterFormat = savedDisplayFormat1; entity.ValueFormat = savedDisplayFormat2;
			entity.HistoryLines = savedPrecision; entity.FieldNameAlignment = savedNameAlignment; entity.RowHeight = savedRowHeight;
		}

		/// <summary>
		/// In the standard Windows Forms pattern, disposing is true when called through Dispose()
		/// and false when called from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposing the container is skipped on the finalizer path, where the objects it holds
			// may already have been finalized.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true };
			string[] names = { "Refresh automatically", "Write changes immediately", "Show diagram grid", "Merge history commands", "Detect devices at start",
				"USB transport", "FUSB transport", "Aardvark transport", "Driver transport" };
			CheckBox[] boxes = new CheckBox[names.Length];
			for (int i = 0; i < names.Length; i++)
				boxes[i] = new CheckBox { Text = names[i], AutoSize = true };
			optionCheckBox1 = boxes[0]; optionCheckBox2 = boxes[1]; optionCheckBox3 = boxes[2];
			historyCheckBox1 = boxes[3]; historyCheckBox2 = boxes[4];
			startupCheckBox1 = boxes[5]; startupCheckBox2 = boxes[6]; startupCheckBox3 = boxes[7]; startupCheckBox4 = boxes[8];
			valueUpDown1 = new NumericUpDown { Maximum = 1000000, DecimalPlaces = 1 };
			valueUpDown2 = new NumericUpDown { Maximum = 1000000, DecimalPlaces = 1 };
			precisionUpDown = new NumericUpDown { Maximum = 100000 };
			formatComboBox1 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(DisplayFormat)) };
			formatComboBox2 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(DisplayFormat)) };
			alignmentComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(NameAlignment)) };
			rowHeightComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(RowHeightSize)) };
			okButton = new Button { Text = "OK" };
			cancelButton = new Button { Text = "Cancel" };
			panel.Controls.AddRange(boxes);
			panel.Controls.AddRange(new Control[] {
				new Label { Text = "Chart frequency min / max:", AutoSize = true }, valueUpDown1, valueUpDown2,
				new Label { Text = "Register / value format:", AutoSize = true }, formatComboBox1, formatComboBox2,
				new Label { Text = "History lines:", AutoSize = true }, precisionUpDown,
				new Label { Text = "Field name alignment / row height:", AutoSize = true }, alignmentComboBox, rowHeightComboBox,
				okButton, cancelButton });
			okButton.Click += okButton_Click;
			cancelButton.Click += cancelButton_Click;
			Load += UserPreferencesForm_Load;
			Controls.Add(panel);
			AcceptButton = okButton;
			CancelButton = cancelButton;
			ClientSize = new System.Drawing.Size(320, 560);
			StartPosition = FormStartPosition.CenterParent;
			Text = "Preferences";
		}
	}
}
