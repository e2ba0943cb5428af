/*
 * A Windows Forms dialog built from a message string and an array of option strings. It holds a
 * message label, a combo box for the options, and Yes and No buttons laid out in panels. The
 * chosen option is exposed as a string through SelectedOption.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views.PopUps
{
	/// <summary>
	/// Asks a question and, when options are given, lets the user pick one before answering Yes or
	/// No. The constructor fills the label and combo box after InitializeComponent has created
	/// them. Load hides the combo box when it is empty and otherwise preselects the first entry. A
	/// Yes click copies the selection into SelectedOption, while No leaves it untouched.
	/// </summary>
	public class QueryForm : System.Windows.Forms.Form
	{
		private string selectedOption;
		private IContainer components;
		private Button btnYes;
		private Button btnNo;
		private ComboBox optionsComboBox;
		private FlowLayoutPanel buttonPanel;
		private Panel mainPanel;
		private Label messageLabel;

		public QueryForm(string message, string[] options)
		{
			InitializeComponent();
			messageLabel.Text = message;
			if (options != null)
				optionsComboBox.Items.AddRange(options);
		}

		public string SelectedOption
		{
			get { return selectedOption; }
			set { selectedOption = value; }
		}

		private void QueryForm_Load(object sender, EventArgs e)
		{
			optionsComboBox.Visible = optionsComboBox.Items.Count > 0;
			if (optionsComboBox.Items.Count > 0)
				optionsComboBox.SelectedIndex = 0;
		}

		private void btnYes_Click(object sender, EventArgs e)
		{
			// With no options, SelectedItem is null, so SelectedOption becomes null; the cast
			// works because the items are the option strings.
			selectedOption = optionsComboBox.SelectedItem as string;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.mainPanel = new Panel();
			this.messageLabel = new Label();
			this.optionsComboBox = new ComboBox();
			this.buttonPanel = new FlowLayoutPanel();
			this.btnYes = new Button();
			this.btnNo = new Button();
			this.mainPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			this.messageLabel.Dock = DockStyle.Top;
			this.messageLabel.Height = 60;
			this.optionsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.optionsComboBox.Location = new System.Drawing.Point(3, 66);
			this.optionsComboBox.Width = 300;
			this.mainPanel.Controls.Add(this.optionsComboBox);
			this.mainPanel.Controls.Add(this.messageLabel);
			this.mainPanel.Dock = DockStyle.Fill;
			this.mainPanel.Padding = new Padding(8);
			this.btnYes.DialogResult = DialogResult.Yes;
			this.btnYes.Text = "Yes";
			this.btnYes.Click += new EventHandler(this.btnYes_Click);
			this.btnNo.DialogResult = DialogResult.No;
			this.btnNo.Text = "No";
			this.buttonPanel.Controls.Add(this.btnNo);
			this.buttonPanel.Controls.Add(this.btnYes);
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.FlowDirection = FlowDirection.RightToLeft;
			this.buttonPanel.Height = 35;
			this.AcceptButton = this.btnYes;
			this.CancelButton = this.btnNo;
			this.ClientSize = new System.Drawing.Size(330, 140);
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.buttonPanel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Load += new EventHandler(this.QueryForm_Load);
			this.mainPanel.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
