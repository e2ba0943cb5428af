/*
 * Supplies a hint panel that shows a message with an optional command, holding the message in the
 * base Value and pairing messages with commands through HintText. It also acts as a multi-value
 * converter for bindings.
 */
namespace Miratia.WISCE.UI.Views.CustomControls
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Windows.Forms;
    using Miratia.WISCE.Common;
    using Miratia.WISCE.MVVM.Bindings;
    using Miratia.WISCE.UI.CustomControls;

    public class PanelHint : ControlView, IMultiConverter
    {
        private MultiBinding visibleBinding;
        private UICommandBase command;
        private List<HintText> lstHints = null;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel;
        private Label labelMessage;
        private LinkLabel linkLabelCommand;

        public PanelHint()
        {
        }

        public string Message
        {
            // Returns null whenever the base Value is not a string, because of the as cast.
            get { return base.Value as string; }
            set
            {
                base.Value = value;
            }
        }

        /// <summary>
        /// Hides the base Command member, so code holding a base-typed reference reaches the base
        /// member instead of this field.
        /// </summary>
        public new UICommandBase Command
        {
            get { return this.command; }
            set
            {
                this.command = value;
            }
        }

        /// <summary>
        /// Hides Control.Visible with a separate stored flag; setting it through a PanelHint
        /// reference does not touch the base property, which still controls whether the control is
        /// shown.
        /// </summary>
        public new bool Visible { get; set; }

        public void ShowUntil<S, P>(S subject, Expression<Func<S, P>> property, string message, UICommandBase command = null)
        {
        }

        object IMultiConverter.Convert(object[] values, Type destType)
        {
            return null;
        }

        object[] IMultiConverter.ConvertBack(object value, Type[] destTypes)
        {
            return null;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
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

        /// <summary>
        /// Pairs one message with its optional command as an element of lstHints.
        /// </summary>
        private struct HintText
        {
            public string Message { get; set; }
            public UICommandBase Command { get; set; }
        }
    }
}
