using System;
using Miratia.WISCE.MVVM.Bindings;

namespace Miratia.WISCE.Entities
{
    public static class BindingCollectionExtensions
    {
        /// <summary>
        /// A chain of bindings that hold still while the application is busy: they are bound when
        /// made if it is idle, let go when it turns busy, and bound again, reading every source
        /// afresh, when it is idle again.
        /// </summary>
        public static BindingChain WhenNotBusy(this BindingCollection bindings)
        {
            AppEntity app = AppEntity.Default;
            EventHandler busyChanged = null;
            busyChanged = (s, e) =>
            {
                if (bindings.Disposed)
                    app.IsBusyChanged -= busyChanged;
                else if (app.IsBusy)
                    bindings.Unbind();
                else
                    bindings.Bind();
            };
            app.IsBusyChanged += busyChanged;
            return new BindingChain(bindings, () => !app.IsBusy);
        }
    }
}
