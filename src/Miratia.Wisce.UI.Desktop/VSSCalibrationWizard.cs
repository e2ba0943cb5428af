/*
 * Shows a fixed-size dialog that hosts one calibration page, a three-D space control, inside a
 * panel filling the space between title and button strips. On load the page is seeded with a new
 * filter state whose cutoff is 1.92. Finish copies the page's state into State and closes; Cancel
 * closes and leaves State unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(Licensing.VerySimpleLicenseProvider))]
    public class VssCalibrationWizard : Form
    {
        int m_page;

        
        List<VssCalibrationBase> m_pages;

        /// <summary>
        /// Starts as a fresh default state, which State returns if the dialog is cancelled.
        /// </summary>
        VssFilterState m_vssstate = new VssFilterState();

        private IContainer components;

        private VssThreeDSpaceControl m_threeDSpace;

        private Panel TitlePanel;

        private Panel ButtonsPanel;

        private Button BackButton;

        private Button NextButton;

        private Button CancelButton;

        private Panel ControlsPanel;

        static VssCalibrationWizard()
        {
            LicenseManager.Validate(typeof(VssCalibrationWizard));
        }

        public VssCalibrationWizard()
        {
            InitializeComponent();

            m_pages = new List<VssCalibrationBase>();

            // The page is both kept in m_pages and placed at the panel's top-left corner.
            m_pages.Add(m_threeDSpace = new VssThreeDSpaceControl());
            m_threeDSpace.Left = 0; m_threeDSpace.Top = 0;
            ControlsPanel.Controls.Add(m_threeDSpace);
        }

        private void doCancel(object sender, EventArgs e)
        {
            Close();
        }

        private void doFinish(object sender, EventArgs e)
        {
            m_vssstate = m_threeDSpace.GetState();

            Close();
        }

        void _Load(object sender, EventArgs e)
        {
            Loaded();
        }

        private void Loaded()
        {
            m_page = 0;
            
            VssFilterState state = new VssFilterState();
            // The page starts from this seeded state, not from State, so a State assigned before
            // showing does not reach the page.
            state.Cutoff = 1.92;
            m_threeDSpace.Initialise(state);
        }

        public VssFilterState State
        {
            get { return m_vssstate; }
            set { m_vssstate = value; }
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches the same handlers InitializeComponent attached before the base class
            // disposes the form.
            this.Load -= new System.EventHandler(this._Load);
            this.NextButton.Click -= new System.EventHandler(this.doFinish);
            this.CancelButton.Click -= new System.EventHandler(this.doCancel);
            
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TitlePanel = new System.Windows.Forms.Panel();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.BackButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.ControlsPanel = new System.Windows.Forms.Panel();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TitlePanel
            // 
            this.TitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TitlePanel.Name = "TitlePanel";
            this.TitlePanel.Size = new System.Drawing.Size(560, 48);
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.BackButton);
            this.ButtonsPanel.Controls.Add(this.NextButton);
            this.ButtonsPanel.Controls.Add(this.CancelButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Size = new System.Drawing.Size(560, 40);
            // 
            // BackButton
            // 
            this.BackButton.Enabled = false;
            this.BackButton.Location = new System.Drawing.Point(300, 8);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(75, 23);
            this.BackButton.Text = "< Back";
            // 
            // NextButton
            // 
            this.NextButton.Location = new System.Drawing.Point(381, 8);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(75, 23);
            this.NextButton.Text = "Finish";
            this.NextButton.Click += new System.EventHandler(this.doFinish);
            // 
            // CancelButton
            // 
            this.CancelButton.Location = new System.Drawing.Point(473, 8);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.Text = "Cancel";
            this.CancelButton.Click += new System.EventHandler(this.doCancel);
            // 
            // ControlsPanel
            // 
            this.ControlsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ControlsPanel.Name = "ControlsPanel";
            // 
            // VssCalibrationWizard
            // 
            this.ClientSize = new System.Drawing.Size(560, 400);
            this.Controls.Add(this.ControlsPanel);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.TitlePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "VssCalibrationWizard";
            this.Text = "VSS Calibration";
            this.Load += new System.EventHandler(this._Load);
            this.ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
