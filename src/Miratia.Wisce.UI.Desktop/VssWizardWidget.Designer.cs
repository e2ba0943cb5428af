using System;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop
{
	// The designer half of VssWizardWidget: the test sound file, its location, the play controls and
	// the listener's head.
	public partial class VssWizardWidget
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer = new Timer(this.components);
			this.panel = new Panel();
			this.groupBox = new GroupBox();
			this.labelFilePath = new Label();
			this.textBoxFilePath = new TextBox();
			this.labelSoundLocation = new Label();
			this.comboBoxSoundLocation = new ComboBox();
			this.buttonPlay = new Button();
			this.buttonStop = new Button();
			this.buttonPause = new Button();
			this.settingControl = new SettingControl();
			this.pictureBoxHead = new PictureBox();
			this.SuspendLayout();
			this.labelFilePath.Text = "File:";
			this.labelFilePath.SetBounds(8, 20, 40, 20);
			this.textBoxFilePath.SetBounds(50, 18, 200, 20);
			this.textBoxFilePath.ReadOnly = true;
			this.textBoxFilePath.MouseHover += new EventHandler(this.FilePath_MouseHover);
			this.textBoxFilePath.DoubleClick += new EventHandler(this.Browse_Click);
			this.labelSoundLocation.Text = "Sound location:";
			this.labelSoundLocation.SetBounds(8, 46, 90, 20);
			this.comboBoxSoundLocation.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxSoundLocation.Items.AddRange(new object[] { "Left", "Centre", "Right" });
			this.comboBoxSoundLocation.SetBounds(100, 44, 150, 21);
			this.buttonPlay.Text = "Play";
			this.buttonPlay.SetBounds(8, 72, 75, 23);
			this.buttonPlay.Click += new EventHandler(this.Play_Click);
			this.buttonStop.Text = "Stop";
			this.buttonStop.SetBounds(90, 72, 75, 23);
			this.buttonStop.Click += new EventHandler(this.Stop_Click);
			this.buttonPause.Text = "Pause";
			this.buttonPause.SetBounds(172, 72, 75, 23);
			this.buttonPause.Click += new EventHandler(this.Pause_Click);
			this.groupBox.Text = "Test sound";
			this.groupBox.Dock = DockStyle.Top;
			this.groupBox.Height = 104;
			this.groupBox.Controls.AddRange(new Control[] { this.labelFilePath, this.textBoxFilePath, this.labelSoundLocation, this.comboBoxSoundLocation, this.buttonPlay, this.buttonStop, this.buttonPause });
			this.settingControl.Dock = DockStyle.Right;
			this.pictureBoxHead.Dock = DockStyle.Fill;
			this.pictureBoxHead.SizeMode = PictureBoxSizeMode.CenterImage;
			this.panel.Dock = DockStyle.Fill;
			this.panel.Controls.Add(this.pictureBoxHead);
			this.panel.Controls.Add(this.settingControl);
			this.panel.Paint += new PaintEventHandler(this.VssWidget_Paint);
			this.Controls.Add(this.panel);
			this.Controls.Add(this.groupBox);
			this.Size = new System.Drawing.Size(340, 300);
			this.ResumeLayout(false);
		}
	}
}
