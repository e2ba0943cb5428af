/*
 * Base for user commands run through Invoke, which calls Refresh, then the subclass's Execute,
 * then raises RunCompleted carrying the Cancelled flag. CanExecute is one enabled state shared by
 * every linked control and tool-strip item. AddControl copies the current state onto each new item
 * and subscribes to its Disposed event, so disposed items drop out of the lists. Dispose detaches
 * those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Miratia.WISCE.MVVM;
using Miratia.WISCE.MVVM.Bindings;
using Miratia.WISCE.Core;
using Miratia.WISCE.Entities;

namespace Miratia.WISCE.UI
{
    public abstract class UICommandBase : IDisposable
    {
        public UICommandBase()
        {
        }

        /// <summary>
        /// Only stores the flag; unlike CanExecute, it changes no linked control.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return visible;
            }
            set
            {
                this.visible = value;
            }
        }

        /// <summary>
        /// The setter pushes the value onto every linked item at once. The lists stay null until
        /// the first AddControl, hence the null checks.
        /// </summary>
        public bool CanExecute
        {
            get
            {
                return this.canExecute;
            }
            set
            {
                this.canExecute = value;
                if (textControls != null && textControls.Count > 0)
                {
                    foreach (Control c in textControls)
                    {
                        c.Enabled = value;
                    }
                }
                if (commandControls != null && commandControls.Count > 0)
                {
                    foreach (ToolStripItem c in commandControls)
                    {
                        c.Enabled = value;
                    }
                }
            }
        }

        public string Name
        {
            get { return name; }
            // Besides the notification by property name, Name also calls ControlChanged with this
            // command, which Text and Accelerator do not. The strings passed to NotifyChanged must
            // match the property names exactly.
            set
            {
                name = value;
                this.Bindings.NotifyChanged("Name");
                this.Bindings.ControlChanged(this);
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                this.Bindings.NotifyChanged("Text");
            }
        }

        public Keys Accelerator
        {
            get { return acclerator; }
            set
            {
                acclerator = value;
                this.Bindings.NotifyChanged("Accelerator");
            }
        }


        protected BindingCollection Bindings
        {
            get { return bindings; }
        }

        /// <summary>
        /// The window or object the command acts for, set by whoever links the command.
        /// </summary>
        public object Owner { get; set; }

        /// <summary>
        /// The system set on the command, else the application's current system.
        /// </summary>
        public SystemEntity CurrentSystem
        {
            get { return currentSystem ?? (AppEntity.Default != null ? AppEntity.Default.CurrentSystem : null); }
            set { currentSystem = value; }
        }

        /// <summary>
        /// The connection to the devices of the current system.
        /// </summary>
        protected WMSystem Hardware
        {
            get { return CurrentSystem != null ? CurrentSystem.WMSystem : null; }
        }

        protected bool Connected
        {
            get { return Hardware != null && Hardware.IsConnected; }
        }

        /// <summary>
        /// The first DSP core of the application's current device, null when it has none.
        /// </summary>
        protected static DSPCore CurrentCore
        {
            get
            {
                DeviceEntity device = AppEntity.Default != null ? AppEntity.Default.CurrentDevice : null;
                Miratia.WISCE.Common.ICore.IDSPCoreCollection cores = device == null ? null : device.DataRegion.DSPCores;
                return cores != null && cores.Count > 0 ? cores[0] as DSPCore : null;
            }
        }

        /// <summary>
        /// Tells the listeners of the current system that the named part of it changed.
        /// </summary>
        protected void Notify(string change)
        {
            if (CurrentSystem != null)
                CurrentSystem.RaisePropertyChanged(change);
        }

        public bool Cancelled
        {
            get
            {
                return this.cancelled;
            }
            set
            {
                this.cancelled = value;
            }
        }

        protected abstract void Execute();

        public event UICommandCompletedEventHandler RunCompleted;

        /// <summary>
        /// RunCompleted fires only after Execute returns, so an exception from Execute means no
        /// event. Cancelled is not reset here, so a value from an earlier run is reported again
        /// unless Execute changes it.
        /// </summary>
        public virtual void Invoke()
        {

            this.Refresh();

            this.Execute();

            if (this.RunCompleted != null)
            {
                this.RunCompleted(this, new UICommandCompletedEventArgs(Cancelled));
            }
        }



        /// <summary>
        /// canExecute starts false, so a control added before CanExecute is set comes in disabled.
        /// Adding the same control twice stores and subscribes it twice; on disposal the handler
        /// then runs twice and removes both entries.
        /// </summary>
        public void AddControl(Control control)
        {
            if (textControls == null)
                textControls = new List<Control>();
            textControls.Add(control);
            control.Enabled = canExecute;
            control.Disposed += new EventHandler(UICommandBase_Disposed);
        }

        /// <summary>
        /// Leaves the Disposed subscription attached; a later disposal just finds nothing to
        /// remove.
        /// </summary>
        public void RemoveControl(Control control)
        {
            if (textControls != null)
                textControls.Remove(control);
        }

        public void AddControl(ToolStripItem control)
        {
            if (commandControls == null)
                commandControls = new List<ToolStripItem>();
            commandControls.Add(control);
            control.Enabled = canExecute;
            control.Disposed += new EventHandler(UICommandBase_Disposed);
        }

        public void RemoveControl(ToolStripItem control)
        {
            if (commandControls != null)
                commandControls.Remove(control);
        }

        private bool visible;
        private bool canExecute;
        private List<Control> textControls;
        private List<ToolStripItem> commandControls;
        private BindingCollection bindings = new BindingCollection();
        private SystemEntity currentSystem;
        private string name;
        private string text;
        private Keys acclerator;

        /// <summary>
        /// Updates CanExecute; a command that can always run is enabled.
        /// </summary>
        public virtual void Refresh()
        {
            CanExecute = true;
        }

        void UICommandBase_Disposed(object sender, EventArgs e)
        {
            if (sender is Control)
                this.RemoveControl((Control)sender);
            if (sender is ToolStripItem)
                this.RemoveControl((ToolStripItem)sender);
        }

        #region IDisposable Members
        protected virtual void OnRunCompleted(UICommandCompletedEventArgs e)
        {
            if (this.RunCompleted != null)
                this.RunCompleted(this, e);
        }
        /// <summary>
        /// A new EventHandler for the same target and method compares equal to the one added, so -=
        /// detaches the original. The lists are kept, so CanExecute still reaches the items
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            if (textControls != null)
            {
                foreach (Control control in textControls)
                    control.Disposed -= new EventHandler(UICommandBase_Disposed);
            }
            if (commandControls != null)
            {
                foreach (ToolStripItem control in commandControls)
                    control.Disposed -= new EventHandler(UICommandBase_Disposed);
            }
        }
        #endregion

        private bool cancelled;
    }
}
