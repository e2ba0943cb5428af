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
		}

		public UserPreferencesEntity Entity { get; }

		private void UserPreferencesForm_Load(object sender, EventArgs e)
		{
		}

		private void okButton_Click(object sender, EventArgs e)
		{
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
		}

		private void SaveSettings()
		{
		}

		private void RestoreSettings()
		{
		}

		/// <summary>
		/// In the standard Windows Forms pattern, disposing is true when called through Dispose()
		/// and false when called from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing) { base.Dispose(disposing); }

		private void InitializeComponent()
		{
		}
	}
}
