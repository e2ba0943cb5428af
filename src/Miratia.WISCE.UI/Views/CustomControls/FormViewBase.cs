/*
 * Gives forms a view-model binding collection that is unbound automatically when the form starts
 * to close.
 */
namespace Miratia.WISCE.UI.Views.CustomControls
{
    using System.Windows.Forms;
    using Miratia.WISCE.MVVM.Bindings;

    public class FormViewBase : System.Windows.Forms.Form
    {
        private BindingCollection bindings;

        public FormViewBase()
        {
            this.bindings = new BindingCollection();
        }

        protected BindingCollection Bindings
        {
            get
            {
                return this.bindings;
            }

            set
            {
                this.bindings = value;
            }
        }

        protected void Unbind()
        {
            this.Bindings.Unbind();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Runs before the base raises FormClosing, so subscribers already see the bindings
            // released; Bindings must be non-null here, or closing throws.
            this.Unbind();
            base.OnFormClosing(e);
        }
    }
}
