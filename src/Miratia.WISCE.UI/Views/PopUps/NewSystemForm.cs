/*
 * A start dialog where the user creates a system from a template, opens a system, or creates a
 * template from the current system. Each button only asks UICommandsFactory for a command and
 * stores it in _lastCommand, replacing any earlier one. The caller reads LastCommand after the
 * dialog closes. The new-from-template button also records the chosen template, which a later
 * plain New System click reuses.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.WISCE.Extensions;

namespace Miratia.WISCE.UI.Views.PopUps
{
	public partial class NewSystemForm : Form
	{
        /// <summary>
        /// The command that was used
        /// </summary>
        UICommandBase _lastCommand;

        /// <summary>
        /// Template file to use
        /// </summary>
        string _template;

        private IContainer components = null;
        private Label lblNewSystem;
        private Label lblOpenSystem;
        private Button btnCreate;
        private Label lblCreateTemplate;
        private Label lblTemplate;
        private RadioButton rbDefaultTemplate;
        private RadioButton rbOtherTemplate;
        private RadioButton rbSmartTemplate;
        private TextBox tbDescription;
        private RadioButton rbTrilogiTemplate;
        private Button btnClose;

        /// <summary>
        /// The form starts with no command and no template, so LastCommand is null until a button
        /// handler runs.
        /// </summary>
        public NewSystemForm()
            : base()
        {
            InitializeComponent();
        }


        #region Other Public Methods

        /// <summary>
        /// Dispose the form
        /// </summary>
        public new void Dispose()
        {
            // Hides the inherited Dispose and simply calls the base Form.Dispose().
            base.Dispose();
        }

        #endregion

        #region Other Public Properties

        /// <summary>
        /// Gets the command that was used
        /// </summary>
        public UICommandBase LastCommand
        {
            get { return _lastCommand; }
        }

        #endregion

        #region Other Form Event Handlers

        /// <summary>
        /// Handle methode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnNewSystemClicked(object sender, EventArgs e)
        {
            // Uses whatever template the last template click stored, which is null if no template
            // has been chosen yet.
            _lastCommand = UICommandsFactory.NewSystem(_template);
        }

        ///<summary>
        /// Handle the command completed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnNewSystemCompleted(object sender, UICommandCompletedEventArgs e)
        {
            
        }


        /// <summary>
        /// Handle the clicked method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnOpenSystemClicked(object sender, EventArgs e)
        {
            // Replaces any command chosen earlier in this dialog, so only the last click counts.
            _lastCommand = UICommandsFactory.OpenSystem();
        }

        /// <summary>
        /// Handle the clicked method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnCreateNewTemplateClicked(object sender, EventArgs e)
        {
            _lastCommand = UICommandsFactory.CreateTemplateFromSystem();
        }

        void OnNewSystemTemplateClicked(object sender, EventArgs e)
        {
            // Default or Smart is chosen when its radio is checked. Every other state, including
            // the Other radio, falls through to Configuration.Trilogi.
            _template = rbDefaultTemplate.Checked ? Configuration.Default : rbSmartTemplate.Checked ? Configuration.Smart : Configuration.Trilogi;

            _lastCommand = UICommandsFactory.NewSystem(_template);

            // The handler is attached through the property to the command just created.
            // OnNewSystemCompleted has an empty body, so completion changes nothing on this form.
            LastCommand.RunCompleted += OnNewSystemCompleted;
        }

        #endregion

        void OnCloseClicked(object sender, EventArgs e)
        {
            // Closing leaves _lastCommand as it is, so the caller can still read LastCommand
            // afterwards.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer-created components before the base form is disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
