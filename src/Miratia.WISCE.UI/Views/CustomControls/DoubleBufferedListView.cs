/*
 * Supplies a list view subclass whose only added behaviour is releasing its optional component
 * container when it is disposed.
 */
namespace Miratia.WISCE.UI.Views.CustomControls
{
    using System.Windows.Forms;

    public class DoubleBufferedListView : ListView
    {
        private System.ComponentModel.IContainer components;

        public DoubleBufferedListView()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be
        /// disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on explicit disposal, not during finalization,
            // and only when the container exists; base disposal always runs afterwards.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not
        /// modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
