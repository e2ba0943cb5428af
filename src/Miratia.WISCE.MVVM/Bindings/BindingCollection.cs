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
        /// Error display the group reports to: a failed binding's target control shows the error.
        /// </summary>
        private ErrorProvider m_errorProvider;


        public Binding CreateBinding()
        {
            return Add(new Binding());
        }

        public MultiBinding CreateMultiBinding()
        {
            return Add(new MultiBinding());
        }

        B Add<B>(B binding) where B : BindingBase
        {
            binding.BindingError += OnBindingError;
            binding.BindingUpdated += OnBindingUpdated;
            m_bindings.Add(binding);
            return binding;
        }

        public void Bind()
        {
            m_bindings.ForEach(binding => binding.Bind());
        }

        public void Unbind()
        {
            m_bindings.ForEach(binding => binding.Unbind());
        }

        public void Clear()
        {
            Unbind();
            m_bindings.Clear();
        }

        /// <summary>
        /// Sets every target again from its source, following the objects now along its path.
        /// </summary>
        public void UpdateTargets()
        {
            m_bindings.OfType<Binding>().ToList().ForEach(binding => { binding.TargetPath.Refresh(); binding.UpdateTarget(); });
        }

        /// <summary>
        /// Calls the action with each source of type T in the group whenever that source raises
        /// the change event of the named property (propertyName + "Changed").
        /// </summary>
        public void UpdateBindingTargetOnChange<T>(string propertyName, Action<T> action)
        {
            foreach (T source in m_bindings.OfType<Binding>().Select(binding => binding.SourcePath.Subject).OfType<T>().Distinct())
                typeof(T).GetEvent(propertyName + "Changed").AddEventHandler(source, new EventHandler((s, e) => action(source)));
        }

        /// <summary>
        /// Sets again the targets of the bindings whose source path ends in the named member,
        /// for sources that raise no change event of their own.
        /// </summary>
        public void NotifyChanged(string memberName)
        {
            m_bindings.OfType<Binding>().Where(binding => binding.SourcePath.LastMember.Name == memberName).ToList().ForEach(binding => binding.UpdateTarget());
        }

        /// <summary>
        /// Sets again the targets of the bindings whose source is the given object.
        /// </summary>
        public void ControlChanged(object control)
        {
            m_bindings.OfType<Binding>().Where(binding => binding.SourcePath.LastMember.Subject == control).ToList().ForEach(binding => binding.UpdateTarget());
        }

        /// <summary>
        /// Unbinds and drops every binding of the group.
        /// </summary>
        public void Disconnect()
        {
            Clear();
        }

        public bool Disposed { get; private set; }

        public void Dispose()
        {
            Clear();
            Disposed = true;
        }

        public ErrorProvider ErrorProvider
        {
            get
            {
                return m_errorProvider;
            }
            set
            {
                m_errorProvider = value;
            }
        }


        /// <summary>
        /// Relay handlers matching the event signatures of individual bindings.
        /// </summary>
        void OnBindingUpdated(object e, EventArgs ad)
        {
            if (BindingUpdated != null)
                BindingUpdated(e, ad);
        }
        void OnBindingError(object e, ExceptionEventArgs ad)
        {
            var target = ((BindingBase)e).TargetPath.LastMember.Subject as Control;
            if (m_errorProvider != null && target != null)
                m_errorProvider.SetError(target, ad.Exception.Message);
            if (BindingError != null)
                BindingError(e, ad);
        }
    }
}
