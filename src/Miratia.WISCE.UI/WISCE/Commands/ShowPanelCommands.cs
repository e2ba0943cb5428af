/*
 * Commands that open the tool panels over the current device, each docked in the owning WISCEView
 * as a form of its own: the DRC panel over the device's DRC limiter, and the debug clock, locking
 * and watchdog panels over each DSP core of the device, one per core. A command can run only while
 * the current device has what its panel shows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Core;
using Miratia.WISCE.Entities;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Panels;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    public abstract class ShowCorePanelCommand : UICommandBase
    {
        private readonly string title;

        protected ShowCorePanelCommand(string title)
        {
            this.title = title;
        }

        protected abstract Control CreatePanel(DSPCore core);

        protected virtual bool Shows(DSPCore core)
        {
            return true;
        }

        /// <summary>
        /// The DSP cores of the current device that the panel can show.
        /// </summary>
        private IEnumerable<DSPCore> Cores()
        {
            DeviceEntity device = AppEntity.Default.CurrentDevice;
            IDSPCoreCollection cores = device == null ? null : device.DataRegion.DSPCores;
            return cores == null ? Enumerable.Empty<DSPCore>() : cores.OfType<DSPCore>().Where(Shows);
        }

        public override void Refresh()
        {
            CanExecute = Cores().Any();
        }

        protected override void Execute()
        {
            foreach (DSPCore core in Cores())
                Dock(Owner, CreatePanel(core), core.Name + " " + title);
        }

        internal static void Dock(object owner, Control panel, string title)
        {
            WISCEView view = owner as WISCEView;
            if (view == null) return;
            Form form = new Form { Text = title };
            panel.Dock = DockStyle.Fill;
            form.Controls.Add(panel);
            view.ShowDockedForm(form);
        }
    }

    public class ShowDebugClockCommand : ShowCorePanelCommand
    {
        public ShowDebugClockCommand() : base("debug clock") { }

        protected override Control CreatePanel(DSPCore core)
        {
            return new DebugClockControl(core.ParentRegion, core, core.Definition.GetDSPnDebugClockEnableFieldName());
        }
    }

    public class ShowLockingCommand : ShowCorePanelCommand
    {
        public ShowLockingCommand() : base("locking") { }

        protected override Control CreatePanel(DSPCore core)
        {
            return new LockingControl((DSPLocking)core.Locking);
        }
    }

    public class ShowWatchdogCommand : ShowCorePanelCommand
    {
        public ShowWatchdogCommand() : base("watchdog") { }

        protected override bool Shows(DSPCore core)
        {
            return core.Watchdog != null;
        }

        protected override Control CreatePanel(DSPCore core)
        {
            return new WatchdogControl(new Watchdog(core.Watchdog));
        }
    }

    public class ShowDRCCommand : UICommandBase
    {
        /// <summary>
        /// The panel lists the bands of the device's band-select field, so a device without it has no
        /// DRC to show.
        /// </summary>
        public override void Refresh()
        {
            DeviceEntity device = AppEntity.Default.CurrentDevice;
            CanExecute = device != null && device.DataRegion.LookupElement("DRC_SELECTED_BAND") != null;
        }

        protected override void Execute()
        {
            ShowCorePanelCommand.Dock(Owner, new DRC(new DRCEntity()), "DRC");
        }
    }
}
