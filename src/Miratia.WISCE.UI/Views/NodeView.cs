/*
 * Tree node base for views that holds a BindingCollection exposed to subclasses, with protected
 * helpers for creating single bindings and multi bindings, and for binding and unbinding.
 */
using System;
using System.Windows.Forms;
using Miratia.WISCE.MVVM.Bindings;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.UI.Views
{
    /// <summary>
    /// Base class for UI tree item views.
    /// </summary>
    public class NodeView : TreeNode, IDisposable
    {
        private BindingCollection _bindings;

        public NodeView()
        {
            _bindings = new BindingCollection();
        }


        #region Bindings

        /// <summary>
        /// Read-only, so subclasses get the collection but cannot replace it.
        /// </summary>
        protected BindingCollection Bindings
        {
            get { return _bindings;}
        }

        protected Miratia.WISCE.MVVM.Bindings.Binding CreateBinding()
        {
            return _bindings.CreateBinding();
        }

        protected MultiBinding CreateMultiBinding()
        {
            return _bindings.CreateMultiBinding();
        }

        protected void Bind()
        {
            _bindings.Bind();
        }

        protected void Unbind()
        {
            _bindings.Unbind();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Suppresses finalization of this node once it is disposed explicitly.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
