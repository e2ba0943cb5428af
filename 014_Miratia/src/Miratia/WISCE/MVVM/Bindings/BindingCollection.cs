using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace Miratia.WISCE.MVVM.Bindings
{
    public class BindingCollection
    {
        /// <summary>
        /// Holds every binding of the group so Bind, Unbind and Clear can act on all of them
        /// together.
        /// </summary>
        private List<IBinding> m_bindings = new List<IBinding>();

        /// <summary>
        /// Occurs when an error occurs in one of the bindings from the collection.
        /// </summary>
        public event ExceptionEventHandler BindingError;

        /// <summary>
        /// Occurs when one of the bindings from the collection updates.
        /// </summary>
        public event EventHandler BindingUpdated;

        /// <summary>
        /// Error display the group reports to; the ErrorProvider property getter always returns
        /// null.
        /// </summary>
        private ErrorProvider m_errorProvider;


        public Binding CreateBinding()
        {
            return null;
        }

        public MultiBinding CreateMultiBinding()
        {
            return null;
        }

        public void Bind()
        {

        }

        public void Unbind()
        {
        }

        public void Clear()
        {
        }

        public ErrorProvider ErrorProvider
        {
            get
            {
                return null;
            }
            set
            { }
        }


        /// <summary>
        /// Relay handlers matching the event signatures of individual bindings; currently empty
        /// bodies.
        /// </summary>
        void OnBindingUpdated(object e, EventArgs ad)
        {
        }
        void OnBindingError(object e, ExceptionEventArgs ad)
        {
        }
    }
}
