/*
 * The program's main window over the application entity: the systems view on the left, the register
 * map, the history view and any docked tool form as tabs on the right, a menu and a tool bar whose
 * items run the commands of the UICommands registry, and a status bar. Its static Prompt, Query,
 * Print, QueryPrint and DisplayMessageBoxCheck are the core's UI callbacks; they work before the
 * window exists and from core threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Core.TextFiles;
using Miratia.WISCE.Entities;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.Views.CustomControls;
using Miratia.WISCE.UI.Views.PopUps;
using Miratia.WISCE.UI.Views.Registers;
using Miratia.WISCE.UI.WISCE.Commands;

namespace Miratia.WISCE.UI.WISCE
{
    public class WISCEAppView : WISCEView
    {
        private static WISCEAppView instance;
        private readonly AppEntity app;
        private readonly MenuStrip menu = new MenuStrip();
        private readonly ToolStrip toolBar = new ToolStrip();
        private readonly StatusStrip statusBar = new StatusStrip();
        private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();
        private readonly ToolStripProgressBar busyBar = new ToolStripProgressBar();
        private readonly SplitContainer split = new SplitContainer();
        private readonly TreeView systemsView = new TreeView();
        private readonly TabControl panes = new TabControl();
        private readonly TabPage registersPage = new TabPage("Registers");
        private readonly TabPage historyPage = new TabPage("History");
        private readonly CheckBox historyEnabled = new CheckBox();
        private readonly ListBox historyList = new ListBox();
        private RegisterMapControl registerMap;
        private const Keys NewSystemKeys = Keys.Control | Keys.N;

        public WISCEAppView(AppEntity app)
        {
            this.app = app;
            instance = this;
            Text = "WISCE";
            Width = 1000;
            Height = 700;
            Icon = Properties.Resources.WISCE;

            split.Dock = DockStyle.Fill;
            systemsView.Dock = DockStyle.Fill;
            systemsView.HideSelection = false;
            systemsView.AfterSelect += (s, e) => { app.CurrentEntity = e.Node.Tag as Entity; UICommands.Default.Refresh(); };
            systemsView.NodeMouseDoubleClick += (s, e) => app.ShowPane(e.Node.Tag as Entity);
            split.Panel1.Controls.Add(systemsView);
            panes.Dock = DockStyle.Fill;
            split.Panel2.Controls.Add(panes);

            historyEnabled.Text = "History enabled";
            historyEnabled.AutoSize = true;
            historyEnabled.Checked = app.History.HistoryEnabled;
            historyEnabled.CheckedChanged += (s, e) => app.History.HistoryEnabled = historyEnabled.Checked;
            FlowLayoutPanel historyPanel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            historyPanel.Controls.Add(historyEnabled);
            historyPanel.Controls.Add(CommandButton("Save history", typeof(SaveHistoryCommand)));
            historyPanel.Controls.Add(CommandButton("Clear history", typeof(ClearHistoryCommand)));
            historyPage.Controls.Add(historyPanel);
            historyList.Dock = DockStyle.Fill;
            historyPage.Controls.Add(historyList);
            historyList.BringToFront();
            historyPanel.Dock = DockStyle.Top;
            historyPanel.AutoSize = true;
            app.History.PropertyChanged += (s, e) => { if (IsHandleCreated) BeginInvoke((Action)ShowHistory); };
            app.History.HistoryCleared += (s, e) => ShowHistory();
            panes.TabPages.Add(registersPage);
            panes.TabPages.Add(historyPage);

            statusBar.Items.Add(statusLabel);
            statusBar.Items.Add(busyBar);
            busyBar.Style = ProgressBarStyle.Marquee;
            busyBar.Visible = false;

            ToolStripMenuItem file = AddMenu("&File"), system = AddMenu("&System"), device = AddMenu("&Device"), view = AddMenu("&View"),
                history = AddMenu("&History"), tools = AddMenu("&Tools"), help = AddMenu("&Help");
            ((ToolStripMenuItem)file.DropDownItems.Add("&New system", null, (s, e) => NewSystem())).ShortcutKeyDisplayString = new KeysConverter().ConvertToString(NewSystemKeys);
            Item(file, "&Open system...", typeof(LoadSystemCommand), Keys.Control | Keys.O);
            Item(file, "&Save system", typeof(SaveSystemCommand), Keys.Control | Keys.S);
            Item(file, "Save system &as...", typeof(SaveSystemAsCommand));
            Item(file, "&Close system", typeof(CloseSystemCommand));
            Item(file, "&Load file...", typeof(LoadFileCommand), Keys.Control | Keys.L);
            Item(file, "Save &use case...", typeof(SaveUseCaseCommand));
            Item(file, "Save all c&hanges...", typeof(SaveAllChangesCommand));
            Item(file, "Save &panel settings", typeof(SavePanelSettingsCommand));
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            Item(system, "&Connect", typeof(ConnectSystemCommand));
            Item(system, "&Detect devices", typeof(DetectDevicesCommand), Keys.F5);
            Item(system, "&Edit system...", typeof(EditSystemCommand));
            Item(system, "&Add device...", typeof(AddDeviceCommand));
            Item(device, "&Edit device...", typeof(EditDeviceCommand));
            Item(device, "&Reset device", typeof(ResetDeviceCommand));
            Item(device, "&Compare devices...", typeof(CompareDeviceCommand));
            Item(device, "&Dump all registers", typeof(DumpAllRegistersCommand));
            Item(device, "&Write changes to device", typeof(WriteChangesDeviceCommand));
            Item(device, "&Upload firmware", typeof(UploadFirmwareCommand));
            Item(device, "DSP &soft reset", typeof(DSPSoftResetCommand));
            Item(device, "Configure &FRF", typeof(ConfigureFRFCommand));
            Item(device, "&Measure response...", typeof(ShowMeasurementWizardCommand));
            Item(view, "&Systems", typeof(ShowSystemsViewCommand));
            Item(view, "&Registers", typeof(ShowRegistersViewCommand));
            Item(view, "&Diagram", typeof(ShowDiagramViewCommand));
            Item(view, "&History", typeof(ShowHistoryViewCommand));
            Item(view, "&Find bit field...", typeof(ShowFindBitFieldFormCommand), Keys.Control | Keys.F);
            Item(view, "&Go to register...", typeof(ShowGotoFormCommand), Keys.Control | Keys.G);
            Item(view, "DR&C", typeof(ShowDRCCommand));
            Item(view, "De&bug clock", typeof(ShowDebugClockCommand));
            Item(view, "&Locking", typeof(ShowLockingCommand));
            Item(view, "&Watchdog", typeof(ShowWatchdogCommand));
            Item(history, "&Save history...", typeof(SaveHistoryCommand));
            Item(history, "&Clear history", typeof(ClearHistoryCommand));
            Item(tools, "&Preferences...", typeof(ShowPreferencesCommand));
            tools.DropDownItems.Add("&Activate features...", null, (s, e) => ShowModal(new ActivateFeatures()));
            tools.DropDownItems.Add("A&vailable products...", null, (s, e) => ShowModal(new AvailableProducts()));
            help.DropDownItems.Add("Send &feedback...", null, (s, e) => new WISCEReport().SendFeedback());
            help.DropDownItems.Add("&About WISCE", null, (s, e) => ShowModal(new AboutBox()));

            Tool("Open system", Properties.Resources.LoadProfile, typeof(LoadSystemCommand));
            Tool("Save system", Properties.Resources.SavePanelSettings, typeof(SaveSystemCommand));
            Tool("Detect devices", Properties.Resources.RefreshAll, typeof(DetectDevicesCommand));
            Tool("Reset device", Properties.Resources.ResetDevice, typeof(ResetDeviceCommand));
            Tool("Registers", Properties.Resources.RegisterMap, typeof(ShowRegistersViewCommand));
            Tool("Write changes", Properties.Resources.WriteImmediately, typeof(WriteChangesDeviceCommand));
            Tool("Save history", Properties.Resources.HistorySave, typeof(SaveHistoryCommand));
            Tool("Clear history", Properties.Resources.HistoryClear, typeof(ClearHistoryCommand));
            Tool("Preferences", Properties.Resources.Preferences, typeof(ShowPreferencesCommand));

            Controls.Add(split);
            Controls.Add(toolBar);
            Controls.Add(menu);
            Controls.Add(statusBar);
            MainMenuStrip = menu;

            app.OpenAction = entity => OnUIThread(() => { Open(entity); return entity; });
            app.ShowIfOpenAction = entity => OnUIThread(() => { ShowIfOpen(entity); return entity; });
            app.SystemsChanged += (s, e) => Post(RefreshSystems);
            app.DevicesChanged += (s, e) => Post(RefreshSystems);
            app.IsBusyChanged += (s, e) => Post(() => { busyBar.Visible = app.IsBusy; UseWaitCursor = app.IsBusy; });
            Load += (s, e) => { split.SplitterDistance = 250; RefreshSystems(); UICommands.Default.Refresh(); };
            FormClosed += (s, e) => { instance = null; app.OpenAction = null; app.ShowIfOpenAction = null; };
        }

        /// <summary>
        /// Runs the change on the window's thread once the window is up; before that, Load shows
        /// the state as it is then.
        /// </summary>
        private void Post(MethodInvoker change)
        {
            if (IsHandleCreated)
                BeginInvoke(change);
        }

        private ToolStripMenuItem AddMenu(string text)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.DropDownOpening += (s, e) => UICommands.Default.Refresh();
            menu.Items.Add(item);
            return item;
        }

        /// <summary>
        /// The registered command of that type, owned by this window.
        /// </summary>
        private UICommandBase Command(Type type)
        {
            UICommandBase command = UICommands.Default.Get(type);
            command.Owner = this;
            return command;
        }

        private void Run(UICommandBase command)
        {
            command.Refresh();
            if (command.CanExecute)
                command.Invoke();
            UICommands.Default.Refresh();
        }

        private ToolStripMenuItem Item(ToolStripMenuItem menuItem, string text, Type type, Keys keys = Keys.None)
        {
            UICommandBase command = Command(type);
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            if (keys != Keys.None)
            {
                command.Accelerator = keys;
                item.ShortcutKeyDisplayString = new KeysConverter().ConvertToString(keys);
            }
            command.AddControl(item);
            item.Click += (s, e) => Run(command);
            menuItem.DropDownItems.Add(item);
            return item;
        }

        private void Tool(string text, System.Drawing.Image image, Type type)
        {
            UICommandBase command = Command(type);
            ToolStripButton button = new ToolStripButton(text, image);
            command.AddControl(button);
            button.Click += (s, e) => Run(command);
            toolBar.Items.Add(button);
        }

        private Button CommandButton(string text, Type type)
        {
            UICommandBase command = Command(type);
            Button button = new Button { Text = text, AutoSize = true };
            command.AddControl(button);
            button.Click += (s, e) => Run(command);
            return button;
        }

        private void ShowModal(Form form)
        {
            using (form)
                form.ShowDialog(this);
        }

        /// <summary>
        /// The start dialog: a new system from a template, opening a system, or a template from the
        /// current system; the command last picked there runs once it closes.
        /// </summary>
        private void NewSystem()
        {
            NewSystemForm form = new NewSystemForm();
            ShowModal(form);
            if (form.LastCommand != null)
            {
                form.LastCommand.Owner = this;
                Run(form.LastCommand);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == NewSystemKeys)
            {
                NewSystem();
                return true;
            }
            return UICommands.Default.ProcessKeys(keyData) || base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Shows a tool form or pane as a tab of the pane area, a form shown before in its own tab
        /// again; closing the form removes its tab.
        /// </summary>
        public override void ShowDockedForm<T>(T form)
        {
            if (form.Parent is TabPage)
            {
                ShowPage((TabPage)form.Parent);
                form.Visible = true;
                return;
            }
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            TabPage page = new TabPage(form.Text);
            page.Controls.Add(form);
            form.FormClosed += (s, e) => panes.TabPages.Remove(page);
            panes.TabPages.Add(page);
            panes.SelectedTab = page;
            form.Visible = true;
        }

        private void ShowPage(TabPage page)
        {
            if (!panes.TabPages.Contains(page))
                panes.TabPages.Add(page);
            panes.SelectedTab = page;
        }

        /// <summary>
        /// Opens the view of an entity: the register map of a map or device, the history view, or
        /// the system in the systems view; any other entity in a pane of its own.
        /// </summary>
        private void Open(Entity entity)
        {
            DeviceEntity device = entity as DeviceEntity;
            if (device != null)
                entity = device.ActiveMap;
            if (entity is RegisterMapEntity)
            {
                if (registerMap == null)
                {
                    registerMap = new RegisterMapControl { Dock = DockStyle.Fill };
                    registersPage.Controls.Add(registerMap);
                }
                registerMap.RegisterMap = (RegisterMapEntity)entity;
                ShowPage(registersPage);
            }
            else if (entity is HistoryEntity)
                ShowPage(historyPage);
            else if (entity is SystemEntity)
                SelectNode(systemsView.Nodes, entity);
            else if (entity != null)
                ShowDockedForm(new PaneView(entity) { Text = entity.Name });
        }

        private void ShowIfOpen(Entity entity)
        {
            if (entity is HistoryEntity && panes.TabPages.Contains(historyPage))
                ShowPage(historyPage);
            else if (entity is RegisterMapEntity && registerMap != null && registerMap.RegisterMap == entity)
                ShowPage(registersPage);
        }

        private void SelectNode(TreeNodeCollection nodes, Entity entity)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == entity)
                    systemsView.SelectedNode = node;
                SelectNode(node.Nodes, entity);
            }
        }

        /// <summary>
        /// Fills the systems view: each system with its devices (the selected one as the system
        /// holds it) and their maps, and picks the current entity, else the current system, again.
        /// </summary>
        /// <summary>
        /// Lists the history's entries, one line each.
        /// </summary>
        private void ShowHistory()
        {
            historyList.DataSource = app.History.Entries.Select(c => string.Format("0x{0:X4} 0x{1:X4} {2}  {3}", c.AddressValue, c.Value,
                c.Operation == REG_OP.OP_READ ? "Read" : c.Operation == REG_OP.OP_MASK ? "RModW" : "Write", c.Identifier)).ToList();
        }

        private void RefreshSystems()
        {
            systemsView.BeginUpdate();
            // unpicked first: removing the picked node picks a neighbour, which would become the current entity
            systemsView.SelectedNode = null;
            systemsView.Nodes.Clear();
            foreach (SystemEntity system in app.Systems.ToList())
            {
                TreeNode node = systemsView.Nodes.Add(system.Name);
                node.Tag = system;
                foreach (Miratia.WISCE.Core.DataRegion region in system.WMSystem.Devices.ToList())
                {
                    DeviceEntity device = system.SelectedDevice != null && system.SelectedDevice.DataRegion == region ? system.SelectedDevice : DeviceEntity.Create(system, region);
                    TreeNode deviceNode = node.Nodes.Add(device.Title);
                    deviceNode.Tag = device;
                    if (device.RegisterMaps != null)
                        foreach (RegisterMapEntity map in device.RegisterMaps)
                            deviceNode.Nodes.Add(map.Name).Tag = map;
                }
                node.ExpandAll();
            }
            systemsView.EndUpdate();
            SelectNode(systemsView.Nodes, app.CurrentEntity ?? app.CurrentSystem);
        }

        #region Core UI callbacks

        /// <summary>
        /// Runs the call on the window's thread when a window is open and the caller is elsewhere.
        /// </summary>
        private static T OnUIThread<T>(Func<T> call)
        {
            WISCEAppView view = instance;
            if (view != null && view.IsHandleCreated && view.InvokeRequired)
                return (T)view.Invoke(call);
            return call();
        }

        public static DialogResult Prompt(string message, MessageBoxButtons buttons)
        {
            return OnUIThread(() => MessageBox.Show(instance, message, "WISCE", buttons));
        }

        public static string Query(string message, string[] options)
        {
            return OnUIThread(() =>
            {
                using (QueryForm form = new QueryForm(message, options))
                    return form.ShowDialog(instance) == DialogResult.Yes ? form.SelectedOption : null;
            });
        }

        /// <summary>
        /// Writes the text to the log and shows it in the status bar.
        /// </summary>
        public static void Print(string text)
        {
            Logging.Log(text);
            OnUIThread(() => instance == null ? null : instance.statusLabel.Text = text);
        }

        public static string QueryPrint(string message, string[] options)
        {
            Print(message);
            return Query(message, options);
        }

        /// <summary>
        /// Shows the message unless it is among the suppressed ones; ticking the box adds it there.
        /// </summary>
        public static void DisplayMessageBoxCheck(string title, string message, List<string> suppressed)
        {
            if (suppressed != null && suppressed.Contains(message))
                return;
            OnUIThread(() =>
            {
                using (MessageBoxCheck box = new MessageBoxCheck(title, message, suppressed))
                    return box.ShowDialog(instance);
            });
        }

        #endregion
    }
}
