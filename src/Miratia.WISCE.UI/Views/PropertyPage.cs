/*
 * Base of the property pages: a control editing one data context, told when it is left.
 */
using System;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views
{
    public class PropertyPage<T> : UserControl where T : class
    {
        public T DataContext { get; set; }

        /// <summary>
        /// Called by the page's host when the user leaves the page.
        /// </summary>
        protected virtual void OnDeactivate(EventArgs e)
        {
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            OnDeactivate(e);
        }
    }
}
