using System;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Resources;
using System.Runtime;
using System.Windows.Forms;

using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Provides a base class for all WISCE&trade; UI Plugins.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design",typeof(IDesigner))]
    [LicenseProvider(typeof(LicenceSupport.PluginLicenceProvider))]
    [ToolboxItem(false)]
    public class WISCEPluginControl : UserControl, IWISCEPlugin, IWISCEPluginUI, IWISCECoreClient, IWISCELogClient, IRestrictedPlugin, ILicence, IWISCEPluginErrorProvider
    {
        private WMRevision version;
        private string[] signatureFields;
        private uint[] supportedDevices;
        private SupportedAlgorithm[] supportedAlgorithms;
        private ConfigurationFields[] configurationFields;
        private string[] licenceKeys;
        private bool isLicenced;
        private bool receiveOwnChanges;
        private string title;
        private IWISCECore core;
        private IDataRegion region;
        private ILog log;
        private IContainer components;
        private ErrorProvider errorProvider;
        private PictureBox errorSymbol;

        #region Event Implementation

        // Fully declare these to allow them to appear in the IDE.

        // PUBLIC EVENTS

        /// <summary>
        /// Occurs when WISCE&trade; has completed the plugin discovery phase and is starting normal operations.
        /// </summary>
        public event WISCEEventHandler WISCEReady;

        /// <summary>
        /// Occurs when WISCE&trade; has been requested to terminate its operations.
        /// </summary>
        public event WISCEEventHandler WISCEClosing;

        /// <summary>
        /// Occurs when WISCE&trade; is starting a reset-all-devices.
        /// </summary>
        public event WISCEEventHandler ResetStarting;

        /// <summary>
        /// Occurs when WISCE&trade; has completed a reset-all-devices.
        /// </summary>
        public event WISCEEventHandler ResetCompleted;

        /// <summary>
        /// Occurs when WISCE&trade; is starting a refresh-all-devices.
        /// </summary>
        public event WISCEEventHandler RefreshStarting;

        /// <summary>
        /// Occurs when WISCE&trade; has completed a refresh-all-devices.
        /// </summary>
        public event WISCEEventHandler RefreshCompleted;

        /// <summary>
        /// Occurs when WISCE&trade; has requested a firmware reload.
        /// </summary>
        public event WISCEEventHandler FirmwareReloading;

        /// <summary>
        /// Occurs when WISCE&trade; has completed a firmware reload.
        /// </summary>
        public event WISCEEventHandler FirmwareChangeCompleted;

        /// <summary>
        /// Occurs when WISCE&trade; is starting a settings reload.
        /// </summary>
        public event WISCEEventHandler FileLoadStarting;

        /// <summary>
        /// Occurs when WISCE&trade; has completed a settings reload.
        /// </summary>
        public event WISCEEventHandler FileLoadCompleted;

        /// <summary>
        /// Occurs when WISCE&trade; has detected and enabled a device, irrespective of any future firmware changes.
        /// </summary>
        public event WISCEEventHandler DeviceAddedToSystem;

        /// <summary>
        /// Occurs when WISCE&trade; has detected the removal of a device from the USB hubs, or that a
        /// device is no longer being marked as ready for use by the current firmware.
        /// </summary>
        /// <remarks>
        /// Plugins do not need to watch this event in order to handle device removal: <see cref="IDataRegion.DeviceChanged"/>
        /// is raised per-element as necessary.
        /// </remarks>
        public event WISCEEventHandler DeviceRemovedFromSystem;

        /// <summary>
        /// Occurs when WISCE&trade; has started a scan for new devices.
        /// </summary>
        public event WISCEEventHandler DeviceDetectionStarted;

        /// <summary>
        /// Occurs when WISCE&trade; has completed a scan for new devices.
        /// </summary>
        public event WISCEEventHandler DeviceDetectionComplete;

        #endregion

        static WISCEPluginControl()
        {
            LicenseManager.Validate(typeof(WISCEPluginControl));
        }

        /// <summary>
        /// Constructs a new WISCEPluginControl.
        /// </summary>
        public WISCEPluginControl()
        {
            // Create an error provider.
            this.errorProvider = new ErrorProvider();
            this.errorProvider.BlinkRate=0;
            this.errorProvider.ContainerControl=this;
            this.errorProvider.Tag="DO_NOT_UNBLINK";

            // The error symbol that field controls move next to themselves; hidden while it is here.
            this.errorSymbol = new PictureBox();
            this.errorSymbol.Image = SystemIcons.Error.ToBitmap();
            this.errorSymbol.SizeMode = PictureBoxSizeMode.StretchImage;
            this.errorSymbol.Size = new Size(16, 16);
            this.errorSymbol.ParentChanged += (s, e) => this.errorSymbol.Visible = this.errorSymbol.Parent != this;
            this.Controls.Add(this.errorSymbol);

            // Initialise defaults.
            this.isLicenced=true;

            // Set the version.
            Version assemblyVersion=typeof(WISCEPluginControl).Assembly.GetName().Version;
            this.Version=new WMRevision((byte)assemblyVersion.Major,(byte)assemblyVersion.Minor,(byte)assemblyVersion.Build);
        }

        /// <summary>
        /// Flag indicating whether the WISCE transmit/receive subsystems are running.
        /// </summary>
        /// <value>Read-only. <c>True</c> if the subsystems are running, <c>false</c> if not.</value>
        [Browsable(false)]
        public bool IsWISCEReady
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the title of the UI plugin.
        /// </summary>
        [Browsable(true)]
        [Category("WISCE™")]
        [Description("The plugin's title.")]
        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                title = value;
            }
        }

        /// <summary>
        /// Gets or sets the version of the WISCE UI Plugin.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(typeof(WMRevision),"1.0.0")]
        [Category("WISCE™")]
        [Description("The plugin's version.")]
        public WMRevision Version
        {
            get
            {
                #region Dummy Implementation
                return version;
                #endregion
            }

            set
            {
                #region Dummy Implementation
                version = value;
                #endregion
            }
        }
        
        /// <summary>
        /// The form that shows the plugin, or the plugin itself while it is on no form.
        /// </summary>
        [Browsable(false)]
        public Control Form
        {
            get { return (Control)FindForm() ?? this; }
        }

        /// <summary>
        /// The error symbol a field control places beside itself to flag an error.
        /// </summary>
        [Browsable(false)]
        public PictureBox ErrorSymbol
        {
            get { return errorSymbol; }
        }

        /// <summary>
        /// Creates the data source of a field control: the field of the plugin's region (or of
        /// <paramref name="region"/>), converted to the control's value type.
        /// </summary>
        public static IFieldDataSource<T> CreateDataSource<T>(string field, IPluginFieldControl<T> control, bool signed, IDataRegion region, int index, bool multiField, int pollingInterval, bool polling, bool pollNotifyUnchanged, ValueChangeEventHandler<T> handler)
        {
            WISCEPluginControl plugin = control.PluginControl;
            FieldConverterDataSource<T, ulong> dataSource = new FieldConverterDataSource<T, ulong>(new FieldDataSource(plugin, region ?? (plugin == null ? null : plugin.Region), field), FieldBaseSource.DefaultConverter<T>());
            dataSource.PollingInterval = pollingInterval;
            dataSource.Polling = polling;
            dataSource.PollNotifyUnchanged = pollNotifyUnchanged;
            dataSource.ValueChange += handler;
            return dataSource;
        }

        /// <summary>
        /// Gets the configuration window control, if any.
        /// </summary>
        /// <value>Read-only. The control's reference, or <c>null</c> if no configuration is required.</value>
        [Browsable(false)]
        public Control UIControl
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Gets the error provider for the UI Plugin. May be a dummy provider.
        /// </summary>
        /// <value>Read-only. An <see cref="ErrorProvider"/>.</value>
        [Browsable(false)]
        public ErrorProvider PluginErrorProvider
        {
            get
            {
                return errorProvider;
            }
        }

        /// <summary>
        /// Gets or sets the instance of <see cref="IWISCECore"/> which is managing the plugin.
        /// </summary>
        /// <value>The core's reference.</value>
        [Browsable(false)]
        public IWISCECore Core
        {
            get
            {
                #region Dummy Implementation
                return core;
#endregion
            }

            set
            {
                #region Dummy Implementation
                core = value;
#endregion
            }
        }

        /// <summary>
        /// Gets or sets the instance of <see cref="IDataRegion"/> which hosts the <em>targeted</em> devices.
        /// </summary>
        /// <value>The region's reference.</value>
        /// <remarks>
        /// WISCE&trade; Cores must ensure that the various <c>Read/WriteDataElement</c> method overloads
        /// are clearly documented with respect to element ownership before using these methods.
        /// </remarks>
        [Browsable(false)]
        public IDataRegion Region
        {
            get
            {
                #region Dummy Implementation
                return region;
                #endregion
            }

            set
            {
                #region Dummy Implementation
                region = value;
                #endregion
            }
        }

        /// <summary>
        /// Gets a reference to the Element Watcher for the overall system. Use this to receive notifications of changed Data Elements.
        /// </summary>
        /// <value>An <see cref="IElementWatcher"/> for the system.</value>
        /// <remarks>
        /// This is a convenience method only: use <see cref="IDataRegion.ElementWatcher"/> where possible.
        /// </remarks>
        [Browsable(false)]
        public IElementWatcher Watcher
        {
            get
            {
                #region Dummy Implementation
                return core == null ? null : core.Watcher;
                #endregion
            }
        }

        /// <summary>
        /// Gets or sets the logging mechanism to be used by the system.
        /// </summary>
        /// <value>A reference to an implementation of <see cref="ILog"/>.</value>
        [Browsable(false)]
        public ILog Log
        {
            get
            {
                #region Dummy Implementation
                return log;
                #endregion
            }

            set
            {
                #region Dummy Implementation
                log = value;
                #endregion
            }
        }

        /// <summary>
        /// Get or set the list of device identifiers should be supported by the class.
        /// </summary>
        /// <value>An array of device identifiers. If <c>null</c> or empty, all devices will be supported. Defaults to <c>null</c>.</value>
        [Editor(typeof(DeviceIDCollectionEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [TypeConverter(typeof(DeviceIDCollectionConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("WISCE™")]
        [Description("The devices that the plugin supports (leave empty to support all devices).")]
        public virtual uint[] SupportedDevices
        {
            get
            {
                #region Dummy Implementation
                return supportedDevices;
#endregion
            }

            set
            {
                #region Dummy Implementation
                supportedDevices = value;
#endregion
            }
        }
        
        /// <summary>
        /// The CCR addresses the plugin supports: <c>null</c>, so all are supported.
        /// </summary>
        public virtual uint[] GetSupportedCCRAddresses()
        {
            return null;
        }

        /// <summary>
        /// Gets or sets the list of elements defining the device signature, any one of which may be present for this plugin to be utilised.
        /// </summary>
        /// <value>An array of element names. Defaults to <c>null</c>.</value>
        [Browsable(true)]
        [Editor(typeof(FieldCollectionEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(FieldCollectionConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("WISCE™")]
        [Description("The key field names which indicate, if any are present, that the plugin is supported.")]
        public virtual string[] SignatureFields
        {
            get
            {
                #region Dummy Implementation
                return signatureFields;
#endregion
            }

            set
            {
                #region Dummy Implementation
                signatureFields = value;
#endregion
            }
        }

        /// <summary>
        /// Gets or sets the list of algorithms that the plugin supports.
        /// </summary>
        /// <value>An array of <see cref="SupportedAlgorithm"/> objects. If <c>null</c> or empty, all algorithms will be supported. Defaults to <c>null</c>.</value>
        [Browsable(true)]
        [Editor(typeof(SupportedAlgorithmCollectionEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(SupportedAlgorithmCollectionConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("WISCE™")]
        [Description("The algorithms that the plugin supports (leave empty to support all algorithms).")]
        public virtual SupportedAlgorithm[] SupportedAlgorithms
        {
            get
            {
                #region Dummy Implementation
                return supportedAlgorithms;
#endregion
            }

            set
            {
                #region Dummy Implementation
                supportedAlgorithms = value;
#endregion
            }
        }
        
        /// <summary>
        /// Gets or sets the set of fields and defaults required for absolute device reset, if supported.
        /// </summary>
        /// <value>An array of <see cref="ConfigurationFields"/> structures, or <c>null</c> if not supported. Defaults to <c>null</c>.</value>
        [Browsable(true)]
        [Editor(typeof(ConfigurationFieldsCollectionEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ConfigurationFieldsCollectionConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("WISCE™")]
        [Description("The configuration fields for each algorithm handled by the plugin (required for Save Panel Settings).")]
        public ConfigurationFields[] ConfigurationFields 
        {
            get
            {
                #region Dummy Implementation
                return configurationFields;
#endregion
            }
            
            set
            {
                #region Dummy Implementation
                configurationFields = value;
#endregion
            }
        }

        /// <summary>
        /// Determines if the plugin meets the requirements of the enhanced-mode licencing policy.
        /// </summary>
        /// <value>Read-only. <c>True</c> if the plugin is supported, <c>false</c> otherwise.</value>
        /// <remarks>
        /// If <see cref="LicenceKeys"/> is non-empty, WISCE&trade; invokes <see cref="ValidateLicenceValues"/> on the outcome
        /// of invoking Assembly.GetCustomAttributes on the publicly exposed Key value-pair properties. If no <c>WISCELicenceKeyAttribute</c>s
        /// are declared in the assembly, WISCE&trade; next invokes Assembly.GetManifestResourceStream on
        /// the licence XML, and thereafter creates an <see cref="Stream"/> from the returned data. If this fails, or if <see cref="LicenceKeys"/> is empty then the 
        /// invokation is skipped, otherwise Attribute handling takes precedence over this facility.
        /// </remarks>
        [Browsable(false)]
        public virtual bool IsSupported
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// Gets the set of licence keys which require low-level licensing functions to be invoked.
        /// </summary>
        /// <value>An array of strings.</value>
        [Browsable(true)]
        [Editor(typeof(LicenceKeyCollectionEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(LicenceKeyCollectionConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("WISCE™")]
        [Description("The licence keys used by the plugin for licence validation, if any. Note: By default, all keys are required to be present and set to 'true'. If other, more specialised licence validation is desired, please update ValidateLicenceValues appropriately.")]
        public virtual string[] LicenceKeys
        {
            get
            {
                #region Dummy Implementation
                return licenceKeys;
#endregion
            }
            
            set
            {
                #region Dummy Implementation
                licenceKeys = value;
#endregion
            }
        }

        /// <summary>
        /// Gets or sets the licence capability (feature) the plugin needs, if any.
        /// </summary>
        [Browsable(false)]
        public virtual string Capability { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the plugin is to receive its own data changes.
        /// </summary>
        /// <value>Boolean. <c>True</c> if notification of own changes is desired, <c>false</c> otherwise.</value>
        /// <remarks>
        /// WISCE&trade; notifies relevant plugins that a data change has occurred via events raised by <see cref="IDataRegion"/>,
        /// which in turn raises <see cref="IElementWatcher"/>. Plugins can register for such events, should they wish to be notified
        /// that a change has happened. Some plugins may not wish to be informed that they have initiated a change, and hence this
        /// facility.
        /// </remarks>
        [Browsable(false)]
        public bool ReceiveOwnChanges 
        {
            get
            {
                #region Dummy Implementation
                return receiveOwnChanges;
                #endregion
            }
            
            set
            {
                #region Dummy Implementation
                receiveOwnChanges = value;
                #endregion
            }
        }

        // EVENTS NOT EXPOSED

        #region Event Implementation

        /// <summary>
        /// Occurs when a child control is added to the container.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Forms.ControlEventArgs"/> that contains the event data.</param>
        /// <remarks>See remarks on <see cref="UserControlDesignerEx.PreFilterProperties"/>.</remarks>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
        }

        /// <summary>
        /// The default virtual method for <see cref="IWISCEPlugin.GetConfigurationFields"/>. This method's implementation permits no changes whatsoever.
        /// </summary>
        /// <returns><c>null</c>.</returns>
        public virtual ConfigurationFields[] GetConfigurationFields()
        {
            #region Null Implementation
            return null;
            #endregion
        }

        /// <summary>
        /// Examines the values supplied by each of the published <see cref="LicenceKeyAttribute"/>s or the Licence string ValueStrings to determine if the plugin is licenced. This
        /// method's implementation accepts any licence values.
        /// </summary>
        /// <param name="values"></param>
        /// <returns><c>True</c> if the licence is satisfied, <c>false</c> otherwise.</returns>
        public virtual bool ValidateLicenceValues(Dictionary<string,string> values)
        {
            #region Null Implementation
            return true;
            #endregion
        }

        /// <summary>
        /// Obtains the value of a named parameter from the Core. This method enables UI Plugins to use values external to WISCE&trade; for visualisation etc.
        /// </summary>
        /// <remarks>
        /// This is a convenience method intended mainly for UI Plugins, and hence will typically invoke Core internals rather than
        /// requery file configuration, for example. If no such internal mapping is available and the request cannot be handled,
        /// the method typically defers to WISCE&trade; configuration mechanisms.
        /// </remarks>
        /// <param name="propertyName">The name of the property. The Core is expected to recognise a url (preferable), or an xml file path.</param>
        /// <typeparam name="T">The type of the property to return.</typeparam>        
        /// <returns>An instance of <typeparamref name="T"/>, if supported, otherwise <c>null</c> (or <c>0</c>, <c>0.0</c> depending on Type).
        /// Will throw if <typeparamref name="T"/> is not supported.</returns>
        public virtual T GetProperty<T> (string propertyName) 
        {
            #region Dummy Implementation
            return default (T);
            #endregion
        }

        /// <summary>
        /// Handles WISCE&trade; events.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        public virtual void OnWISCEEvent(object sender, EventArgs e)
        {
            #region Null Implementation
            #endregion
        }

        /// <summary>
        /// Closes the WISCE&trade; plugin instance.
        /// </summary>
        /// <param name="disposing"><c>True</c> if the invocation originated from a <c>IDisposable.Dispose</c> invocation, <c>false</c> otherwise.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components!=null)
                    this.components.Dispose();
                if (this.errorProvider!=null)
                    this.errorProvider.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #endregion

        /// <summary>
        /// Dummy method for compile-time licensing control.
        /// </summary>
        [Obfuscation(Exclude=false,Feature="renaming")]
        private void ___DEFUSED()
        {
            #region Dummy Implementation
            #endregion
        }
    }
}
