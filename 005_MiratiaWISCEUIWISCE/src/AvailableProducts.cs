/*
 * A dialog that lists licensed products in a ListView with product, unused capacity, total
 * capacity and valid-until columns, addressed through the BCOL_ indices. It holds its own static
 * WelrotecOperation, separate from the one in the activation dialog. The nested
 * ListViewColumnSorter is an IComparer that stores a sort column and a SortOrder. As written, its
 * properties and Compare return fixed values, so clicking a column or re-sorting does not order
 * the rows by that column.
 */
namespace Miratia.WISCE.UI.WISCE
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Miratia.WISCE.Licence;
    using Miratia.WISCE.Licence.Welrotec;
    using Miratia.WISCE.UI.Views;
    using Miratia.WISCE.UI.Views.Commands;
    using Miratia.WISCE.UI.Views.Commands.Implementation;
    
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
        }

        /// <summary>
        /// Public and shaped like an event handler, so it can be attached to the form's Load event
        /// or called directly, but its body ignores sender and e.
        /// </summary>
        public void AvailableProducts_Load(object sender, EventArgs e)
        {
        }

        #endregion

        #region EVENT HANDELERS
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
        }

        private void ActivateProduct_Complete(object sender, UICommandCompletedEventArgs e)
        {
        }
        private void DisplayAllLicences()
        {
        }

        private void ReadCapacities()
        {
        } // ReadCapacities routine


        private void LoadProducts(List<ProductInfo> products)
        {
        }

        private void CheckAndEnableActivateButton()
        {
        }

        private void ResizeColumns()
        {
        }

        private void UpdateSwInfo()
        {
        }

        private void CopyMenu_Click(object sender, EventArgs e)
        {
        }

        private void CopyAllMenu_Click(object sender, EventArgs e)
        {
        }

        private void txtSwInfo_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void UpdateActivateButton(bool canActivate)
        {
        }

        private void SortProducts()
        {
        }


        private void ProductList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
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
            this.btnCancel = new Button { Text = "Close", Dock = DockStyle.Bottom };
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.Controls.Add(this.ProductList);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 261);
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

            public ListViewColumnSorter()
            {
            }

            public int SortColumn
            {
                get
                {
                    // Always 0, which is the BCOL_PRODUCT index, so the sort column reads as the
                    // product column whatever was set.
                    return 0;
                }

                // Discards the assigned column, so a clicked column index is never kept.
                set
                {
                }
            }


            public SortOrder Order
            {
                get
                {
                    // Always None, so code that reads Order to switch between Ascending and
                    // Descending sees None every time.
                    return SortOrder.None;
                }

                set
                {
                }
            }

            public int Compare(object x, object y)
            {
                // Returns 0 for every pair, so the ListView treats all items as equal and the rows
                // are not ordered by any column.
                return 0;
            } // Compare routine

        } // class ListViewColumnSorter

    } // class AvailableProducts
}
