/*
 * A dialog that lists licensed products in a ListView with product, unused capacity, total
 * capacity and valid-until columns, addressed through the BCOL_ indices. It asks the licence
 * manager for the products when it loads and says why when the licence server refuses. It holds
 * its own static WelrotecOperation, separate from the one in the activation dialog. The nested
 * ListViewColumnSorter is an IComparer that orders the rows by a column and a SortOrder.
 */
namespace Miratia.WISCE.UI.WISCE
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Miratia.WISCE.Licence;
    using Miratia.WISCE.Licence.Welrotec;
    using Miratia.WISCE.UI.Views;
    using Miratia.WISCE.UI.Views.Commands;
    using Miratia.WISCE.UI.Views.Commands.Implementation;
    using Miratia.WISCE.UI.WISCE.Properties;
    
    public partial class AvailableProducts : Form
    {
        #region  variables
        // Define the columns in the ProductList ListView
        const int BCOL_PRODUCT = 0, BCOL_UNUSED = 1, BCOL_TOTAL = 2, BCOL_VALID = 3;

        // Define the columns in the Unused capacity area
        const int CACOL_PRODUCT = 0, CACOL_PROBLEM = 1, CACOL_SOLUTION = 2;

        // Define the margin spacing for the ProductList ListView. This depends on scrollbars etc.
        const int MARGIN = 20;

        // Define the width of the unused capacity column. Not while using AUTO
        const int UNUSEDCAPACITY_WIDTH = 10;
        // Not currently using

        private readonly ListViewColumnSorter lvwColumnSorter;

        /// <summary>
        /// Each form class declares its own static field, so this instance is not the one
        /// ActivateFeatures uses; both dialogs share nothing through it.
        /// </summary>
        private static readonly WelrotecOperation _welrotecOperation = new WelrotecOperation();
        #endregion

        #region Constructors & OnLoad Functions


        public AvailableProducts()
        {
            InitializeComponent();
            lvwColumnSorter = new ListViewColumnSorter();
            ProductList.ListViewItemSorter = lvwColumnSorter;
        }

        /// <summary>
        /// Public and shaped like an event handler, so it can be attached to the form's Load event
        /// or called directly.
        /// </summary>
        public void AvailableProducts_Load(object sender, EventArgs e)
        {
            DisplayAllLicences();
            UpdateSwInfo();
        }

        #endregion

        #region EVENT HANDELERS
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Activates the entitlements of the selected products that are not in use
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            _welrotecOperation.Operation = WelrotecOperationType.Activate;
            _welrotecOperation.Identifiers = ProductList.SelectedItems.Cast<ListViewItem>()
                .SelectMany(item => ((ProductInfo)item.Tag).Entitlements.Where(IsUnused)).Select(entitlement => entitlement.Name).ToArray();
            UpdateActivateButton(false);
            WelrotecOperationCommand command = new WelrotecOperationCommand(_welrotecOperation);
            command.RunCompleted += ActivateProduct_Complete;
            command.Invoke();
        }

        private void ActivateProduct_Complete(object sender, UICommandCompletedEventArgs e)
        {
            ActivateFeatures.DisplayOperationResult(_welrotecOperation.Operation, _welrotecOperation.Successful, _welrotecOperation.ErrorMessage);
            DisplayAllLicences();
        }

        /// <summary>
        /// Asks the licence server for the products; when it refuses, the dialog says why
        /// </summary>
        private void DisplayAllLicences()
        {
            string errorMessage = String.Empty;
            bool updated = LicenseManager.UpdateAvailableProducts(ref errorMessage);
            txtWarning1.Text = updated ? String.Empty : Resources.AvailableProductsUpdateFailedMessage + Environment.NewLine + errorMessage;
            LoadProducts(LicenseManager.AllProducts);
            ReadCapacities();
            CheckAndEnableActivateButton();
        }

        private static bool IsUnused(EntitlementInfo entitlement)
        {
            return entitlement.ValidationResult == null || !LicenseValidationResult.Succeeded(entitlement.ValidationResult);
        }

        /// <summary>
        /// Fills the unused and total capacity of each product from its entitlements
        /// </summary>
        private void ReadCapacities()
        {
            foreach (ListViewItem item in ProductList.Items)
            {
                ProductInfo product = (ProductInfo)item.Tag;
                item.SubItems[BCOL_UNUSED].Text = product.Entitlements.Count(IsUnused).ToString();
                item.SubItems[BCOL_TOTAL].Text = product.Entitlements.Count.ToString();
            }
        } // ReadCapacities routine


        private void LoadProducts(List<ProductInfo> products)
        {
            ProductList.Items.Clear();
            foreach (ProductInfo product in products)
            {
                ListViewItem item = new ListViewItem(new[] { product.Name, String.Empty, String.Empty,
                    product.IsValid ? product.ExpirationDate.LocalDateTime.ToShortDateString() : product.ValidationResult.ToString() });
                item.Tag = product;
                ProductList.Items.Add(item);
            }
            lblProductsNoticeLine1.Text = products.Count == 0 ? "No product is activated on this computer." : String.Empty;
            SortProducts();
        }

        private void CheckAndEnableActivateButton()
        {
            UpdateActivateButton(ProductList.SelectedItems.Cast<ListViewItem>().Any(item => item.SubItems[BCOL_UNUSED].Text != "0"));
        }

        private void ResizeColumns()
        {
        }

        private void UpdateSwInfo()
        {
            txtSwInfo.Text = String.Join(Environment.NewLine, new[] {
                Resources.WISCETitle + " " + Resources.VersionLabel + " " + Application.ProductVersion,
                "Host ID: " + (LicenseManager.HostID ?? Resources.UnknownInfoString),
                LicenseManager.GetLicensedToInfoString() });
        }

        private void CopyMenu_Click(object sender, EventArgs e)
        {
            if (txtSwInfo.SelectionLength > 0)
                Clipboard.SetText(txtSwInfo.SelectedText);
        }

        private void CopyAllMenu_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(txtSwInfo.Text);
        }

        private void txtSwInfo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
                txtSwInfo.SelectAll();
        }

        private void UpdateActivateButton(bool canActivate)
        {
            btnActivate.Enabled = canActivate;
        }

        private void SortProducts()
        {
            ProductList.Sort();
        }


        private void ProductList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                lvwColumnSorter.Order = lvwColumnSorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }
            SortProducts();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ProductList = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true };
            this.ColProduct = this.ProductList.Columns.Add("Product", 200);
            this.ColUnusedCapacity = this.ProductList.Columns.Add("Unused", 70);
            this.ColTotalCapacity = this.ProductList.Columns.Add("Total", 70);
            this.ColValidUntil = this.ProductList.Columns.Add("Valid until", 120);
            this.txtWarning1 = new Label { Dock = DockStyle.Top, Height = 64, ForeColor = System.Drawing.Color.DarkRed };
            this.lblProductsNoticeLine1 = new Label { Dock = DockStyle.Top, Height = 20 };
            this.CopyMenu = new ToolStripMenuItem("Copy", null, this.CopyMenu_Click);
            this.CopyAllMenu = new ToolStripMenuItem("Copy all", null, this.CopyAllMenu_Click);
            this.ActivateContextMenu = new ContextMenuStrip(this.components);
            this.ActivateContextMenu.Items.AddRange(new ToolStripItem[] { this.CopyMenu, this.CopyAllMenu });
            this.txtSwInfo = new TextBox { Dock = DockStyle.Bottom, Height = 56, Multiline = true, ReadOnly = true, ContextMenuStrip = this.ActivateContextMenu };
            this.txtSwInfo.KeyDown += new KeyEventHandler(this.txtSwInfo_KeyDown);
            this.btnActivate = new Button { Text = "Activate", Enabled = false, Location = new System.Drawing.Point(316, 6) };
            this.btnActivate.Click += new EventHandler(this.btnActivate_Click);
            this.btnCancel = new Button { Text = "Close", Location = new System.Drawing.Point(397, 6) };
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.MainPanel = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            this.MainPanel.Controls.AddRange(new Control[] { this.btnActivate, this.btnCancel });
            this.ProductList.ColumnClick += new ColumnClickEventHandler(this.ProductList_ColumnClick);
            this.ProductList.SelectedIndexChanged += (s, e) => CheckAndEnableActivateButton();
            this.Controls.AddRange(new Control[] { this.ProductList, this.txtSwInfo, this.MainPanel, this.lblProductsNoticeLine1, this.txtWarning1 });
            this.Load += new EventHandler(this.AvailableProducts_Load);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 331);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Available Products";
        }

        /// <summary>
        /// Implements the non-generic IComparer, which is what ListView.ListViewItemSorter takes,
        /// so the ListView passes it two ListViewItem objects typed as object.
        /// </summary>
        public class ListViewColumnSorter : IComparer
        {
            /// <summary>
            /// CaseInsensitiveComparer ignores letter case when it compares strings, so product
            /// names differing only in case would count as equal.
            /// </summary>
            readonly System.Collections.CaseInsensitiveComparer objectCompare;

            int ColumnToSort;

            SortOrder OrderOfSort;

            /// <summary>
            /// Sorts by product name, ascending, until a column is clicked.
            /// </summary>
            public ListViewColumnSorter()
            {
                ColumnToSort = BCOL_PRODUCT;
                OrderOfSort = SortOrder.Ascending;
                objectCompare = new System.Collections.CaseInsensitiveComparer();
            }

            public int SortColumn
            {
                get
                {
                    return ColumnToSort;
                }
                set
                {
                    ColumnToSort = value;
                }
            }


            public SortOrder Order
            {
                get
                {
                    return OrderOfSort;
                }

                set
                {
                    OrderOfSort = value;
                }
            }

            public int Compare(object x, object y)
            {
                int result = objectCompare.Compare(((ListViewItem)x).SubItems[ColumnToSort].Text, ((ListViewItem)y).SubItems[ColumnToSort].Text);
                if (OrderOfSort == SortOrder.Ascending)
                    return result;
                return OrderOfSort == SortOrder.Descending ? -result : 0;
            } // Compare routine

        } // class ListViewColumnSorter

    } // class AvailableProducts
}
