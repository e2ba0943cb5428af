/*
 * Property page for a single port: the constructor builds the layout and then makes the port its
 * DataContext. The layout is a two-column table with a caption label spanning both columns.
 * Dispose releases the bindings, the DataContext and the component container before the base class
 * runs its own cleanup.
 */
using System;
using System.Windows.Forms;

using Miratia.WISCE.MVVM.Bindings;
using Miratia.WISCE.MVVM;
using Miratia.WISCE.Entities;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.MVVM.Properties;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.UI.Views.Diagram
{
    public class PortPropertyPage : PortPropertyPageBase
    {
        #region Private Fields

        private const string CAPTION = "{0} Properties";
        private const int FIELD_HEIGHT = 21;
        private const int FIELD_WIDTH = 125;
        private const int SPACING = 10;

        private bool m_seeded;
        private BindingCollection m_bindings;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel m_layoutPanel;
        private System.Windows.Forms.Label m_captionLabel;

        #endregion Private Fields

        #region Constructors

        public PortPropertyPage(PortEntity port)
            : base()
        {
            InitializeComponent();
            DataContext = port;
        }

        #endregion Constructors

        #region Protected Properties

        /// <summary>
        /// Stays null until a caller assigns it; Dispose disconnects it only when it is set.
        /// </summary>
        protected BindingCollection Bindings
        {
            get { return m_bindings; }
            set { m_bindings = value; }
        }

        #endregion Protected Properties

        #region Public Methods

        public void NotifyError(Miratia.WISCE.MVVM.Bindings.Binding binding, Exception exception)
        {
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void OnDeactivate(EventArgs e)
        {
        }

        /// <summary>
        /// The finally block ensures base.Dispose runs even if disconnecting the bindings throws.
        /// The components container is disposed only when disposing is true, while bindings and
        /// DataContext are released in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (Bindings != null)
                {
                    Bindings.Disconnect();
                }
                if (DataContext != null)
                {
                    DataContext = null;
                }
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Column 0 sizes to its content and column 1 takes all remaining width. Layout is
        /// suspended while controls are added and resumed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_captionLabel = new System.Windows.Forms.Label();
            this.m_layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_layoutPanel
            // 
            this.m_layoutPanel.AutoSize = true;
            this.m_layoutPanel.ColumnCount = 2;
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_layoutPanel.Controls.Add(this.m_captionLabel, 0, 0);
            this.m_layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layoutPanel.Name = "m_layoutPanel";
            this.m_layoutPanel.RowCount = 1;
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.m_layoutPanel.TabIndex = 0;
            // 
            // m_captionLabel
            // 
            this.m_captionLabel.AutoSize = true;
            this.m_layoutPanel.SetColumnSpan(this.m_captionLabel, 2);
            this.m_captionLabel.Name = "m_captionLabel";
            this.m_captionLabel.TabIndex = 0;
            // 
            // PortPropertyPage
            // 
            this.Controls.Add(this.m_layoutPanel);
            this.Name = "PortPropertyPage";
            this.m_layoutPanel.ResumeLayout(false);
            this.m_layoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Private Methods
    }
}
