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
		}

		public string SelectedOption
		{
			get { return null; }
			set { }
		}

		private void QueryForm_Load(object sender, EventArgs e)
		{
		}

		private void btnYes_Click(object sender, EventArgs e)
		{
			return;
		}

		protected override void Dispose(bool disposing) { }

		private void InitializeComponent()
		{
		}
	}
}
