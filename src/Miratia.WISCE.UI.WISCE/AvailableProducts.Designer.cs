namespace Miratia.WISCE.UI.WISCE
{
    partial class AvailableProducts
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Label lblUnusedLicenciesNoticeLine1;
        private System.Windows.Forms.Label lblUnusedLicenciesNoticeLine2;
        private System.Windows.Forms.Label lblProductsNoticeLine1;
        private System.Windows.Forms.TableLayoutPanel TableLayout1;
        private System.Windows.Forms.Panel MainPanel;
        private System.Windows.Forms.Panel ListViewPanel;
        private System.Windows.Forms.ListView ProductList;
        private System.Windows.Forms.ColumnHeader ColProduct;
        private System.Windows.Forms.ColumnHeader ColUnusedCapacity;
        private System.Windows.Forms.ColumnHeader ColTotalCapacity;
        private System.Windows.Forms.ColumnHeader ColValidUntil;
        private System.Windows.Forms.ContextMenuStrip ActivateContextMenu;
        private System.Windows.Forms.ToolStripMenuItem CopyMenu;
        private System.Windows.Forms.ToolStripMenuItem CopyAllMenu;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label txtWarning1;
        private System.Windows.Forms.TextBox txtSwInfo;
    }
}
