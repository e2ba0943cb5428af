/*
 * Builds a Windows Forms view with a settings tab for each signal path, a band selector, a
 * headroom checkbox and an amplitude chart. It keeps the shared DRC filter, the on-screen track
 * bars and the entity's per-band settings in step through one binding collection. The constructor
 * fixes the order: it creates the controls, gives the chart its data object, fetches the filter,
 * renders the graph and only then attaches bindings, since they read the filter and the controls.
 * Changing the selected band refreshes every binding target, and three small handlers choose which
 * of the two channels the chart watches.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Miratia.WISCE.Entities;
using Miratia.WISCE.MVVM.Bindings;
using Miratia.WISCE.UI.CustomControls;
using Miratia.WISCE.Filters;
using Miratia.WISCE.UIComponents;
using Miratia.WISCE.Common.Filters;

namespace Miratia.WISCE.UI.Views.Panels
{
    [LicenseProvider(typeof(Licence))]
    public class DRC : ControlView
    {
        private const int FlatStopLimitThreshhold = 100;
        private const string AmplitudetoDotNETFrameworkStringConversionFormat = "{0:0.00}";
        /// <summary>
        /// The chart is given this same instance as its Data in the constructor, so whatever fills
        /// it is what the chart plots.
        /// </summary>
        private AmplitudeData amplitudeData;
        /// <summary>
        /// Never null after construction, because a null constructor argument is replaced with a
        /// fresh DRCEntity.
        /// </summary>
        private DRCEntity entity;
        private IDRCFilter filter;

        /// <summary>
        /// Owns every binding made in SetupBindings; the band-change hook refreshes all of them
        /// through this collection.
        /// </summary>
        private BindingCollection bindings;

        /// <summary>
        /// The ErrorProvider is created with this container, so disposing the container also
        /// releases it.
        /// </summary>
        private IContainer components;
        private WISCEChart AmplitudeGraph;
        private TabControl SettingsTabControl;
        private TabPage PositiveTabPage;
        private GroupBox PositiveLevelGroupBox;
        private GroupBox PositiveSlopeGroupBox;
        private GroupBox PositiveHoldGroupBox;
        private TabPage NegativeTabPage;
        private CheckBox PositiveEnabledCheckbox;
        private CheckBox NegativeEnabledCheckbox;
        private TableLayoutPanel PositiveLevelLayout;
        private TrackBar PositivePeakLevel;
        private TrackBar PositiveAttackTime;
        private TrackBar PositiveReleaseTime;
        private TextBox PositivePeakLevelTextbox;
        private TextBox PositiveAttackTimeTextbox;
        private TextBox PositiveReleaseTimeTextbox;
        private Label PositivePeakLevelLabel;
        private Label PositiveAttackTimeLabel;
        private Label PositiveReleaseTimeLabel;
        private TableLayoutPanel PositiveSlopeLayout;
        private CheckBox PositiveSlopeVarCheckbox;
        private TextBox PositiveSlopeVarTextbox;
        private TextBox PositiveFlatStopLimitTextbox;
        private CheckBox PositiveFlatStopLimitCheckbox;
        private Label PositiveSlopeVarLabel;
        private Label PositiveFlatStopLimitLabel;
        private TrackBar PositiveSlopeVar;
        private TrackBar PositiveFlatStopLimit;
        private TableLayoutPanel PositiveHoldLayout;
        private TextBox PositiveHoldTimeTextbox;
        private TextBox PositiveHoldThresholdTextbox;
        private Label PositiveHoldTimeLabel;
        private Label PositiveHoldThresholdLabel;
        private TrackBar PositiveHoldTime;
        private TrackBar PositiveHoldThreshold;
        private GroupBox PreventClippingGroupBox;
        private TableLayoutPanel PreventClippingLayout;
        private TextBox ClippingThresholdTextbox;
        private TextBox ClippingReleaseTextbox;
        private CheckBox PreventClippingCheckbox;
        private Label ClippingThresholdLabel;
        private Label ClippingReleaseLabel;
        private TrackBar ClippingThreshold;
        private TrackBar ClippingRelease;
        private GroupBox WatchedChannelGroupBox;
        private RadioButton WatchPositiveRadioButton;
        private RadioButton WatchNegativeRadioButton;
        private GroupBox NegativeHoldGroupBox;
        private TableLayoutPanel NegativeHoldLayout;
        private TextBox NegativeHoldTimeTextbox;
        private TextBox NegativeHoldThresholdTextbox;
        private Label NegativeHoldTimeLabel;
        private Label NegativeHoldThresholdLabel;
        private TrackBar NegativeHoldTime;
        private TrackBar NegativeHoldThreshold;
        private GroupBox NegativeSlopeGroupBox;
        private TableLayoutPanel NegativeSlopeLayout;
        private CheckBox NegativeSlopeVarCheckbox;
        private TextBox NegativeSlopeVarTextbox;
        private TextBox NegativeFlatStopLimitTextbox;
        private CheckBox NegativeFlatStopLimitCheckbox;
        private Label NegativeSlopeVarLabel;
        private Label NegativeFlatStopLimitLabel;
        private TrackBar NegativeSlopeVar;
        private TrackBar NegativeFlatStopLimit;
        private GroupBox NegativeLevelGroupBox;
        private TableLayoutPanel NegativeLevelLayout;
        private TextBox NegativePeakLevelTextbox;
        private TextBox NegativeAttackTimeTextbox;
        private TextBox NegativeReleaseTimeTextbox;
        private Label NegativePeakLevelLabel;
        private Label NegativeAttackTimeLabel;
        private Label NegativeReleaseTimeLabel;
        private TrackBar NegativePeakLevel;
        private TrackBar NegativeAttackTime;
        private TrackBar NegativeReleaseTime;
        private CheckBox AnalogueAoutHeadroomEnabledCheckbox;
        private Label AudioProcessingBandLabel;
        private ComboBox AudioProcessingBandComboBox;
        private Panel ChartPanel;
        private Panel ControlsPanel;
        private Panel BandSelectionPanel;
        private Panel HeadroomPanel;
        private Panel TabsPanel;
        private ErrorProvider ValidationErrorProvider;

        /// <summary>
        /// Runs once, before the type is first used. LicenseManager.Validate throws when no licence
        /// is granted for DRC, and an exception in a static constructor leaves the type unusable
        /// for the rest of the application domain, so no panel can then be built.
        /// </summary>
        static DRC()
        {
            LicenseManager.Validate(typeof(DRC));
        }

        public DRC(DRCEntity entity)
            : base(entity)
        {
            // Only this field gets the substitute; the base constructor receives the argument
            // exactly as passed, null included.
            this.entity = entity != null ? entity : new DRCEntity();
            // Must run before the chart lines below, since it creates AmplitudeGraph and every
            // other control.
            InitializeComponent();

            AmplitudeGraph.Data = amplitudeData = new AmplitudeData();
            AmplitudeGraph.DecayColor = Color.DodgerBlue;
            AmplitudeGraph.GainColor = Color.LimeGreen;
            AmplitudeGraph.WatchedColor = Color.Orange;

            // SetupBindings binds properties of this field, so it has to be assigned before that
            // call.
            filter = FilterProvider.DRC;
            // The band selector lists the filter's bands, its index being the band
            for (int band = 1; band <= filter.BandCount; band++)
                AudioProcessingBandComboBox.Items.Add(band);

            RenderGraph();
            SetupBindings();
        }

        public DRCEntity Entity
        {
            // Returns the field set in the constructor, so it is never null.
            get { return entity; }
        }

        /// <summary>
        /// The entity's saved settings of the band selected now.
        /// </summary>
        public BandingEntity SelectedBandingEntity
        {
            get { return Entity.GetBand(Entity.SelectedBand); }
        }

        /// <summary>
        /// Plots the limiter's curve for the watched channel: unity gain up to the channel's peak
        /// level, taken in dB below full scale, and flat at that level above it.
        /// </summary>
        private void RenderGraph()
        {
            int peakLevel = AmplitudeGraph.WatchedChannel == 0 ? filter.PositivePeakLevel : filter.NegativePeakLevel;
            amplitudeData.MinGain = amplitudeData.GraphMin;
            amplitudeData.KneeInputLevel = amplitudeData.KneeOutputLevel = -peakLevel;
        }

        private void SetupBindings()
        {
            // Each limiter property of the filter is bound twice: once to its track bar and once
            // to the same-named property of SelectedBandingEntity. The filter therefore sits
            // between the screen and the saved configuration. The entity side is given as lambdas,
            // so it names a property path instead of capturing a fixed object.
            bindings = new BindingCollection();
            bindings.WhenNotBusy()
                .Bind(filter, x => x.Enabled).To(() => Entity.IsAnalogueAudioProcessingEnabled)

                .Bind(filter, x => x.SelectedBand).To(AudioProcessingBandComboBox)

                .Bind(filter, x => x.PositivePeakLevel).To(PositivePeakLevel)
                .Bind(filter, x => x.PositiveAttackTime).To(PositiveAttackTime)
                .Bind(filter, x => x.PositiveReleaseTime).To(PositiveReleaseTime)
                .Bind(filter, x => x.PositiveHoldTime).To(PositiveHoldTime)
                .Bind(filter, x => x.PositiveSlopeVar).To(PositiveSlopeVar)
                .Bind(filter, x => x.PositiveFlatStopLimit).To(PositiveFlatStopLimit)

                .Bind(filter, x => x.NegativePeakLevel).To(NegativePeakLevel)
                .Bind(filter, x => x.NegativeAttackTime).To(NegativeAttackTime)
                .Bind(filter, x => x.NegativeReleaseTime).To(NegativeReleaseTime)
                .Bind(filter, x => x.NegativeHoldTime).To(NegativeHoldTime)
                .Bind(filter, x => x.NegativeSlopeVar).To(NegativeSlopeVar)
                .Bind(filter, x => x.NegativeFlatStopLimit).To(NegativeFlatStopLimit)

                .Bind(filter, x => x.AnalogueAoutHeadroomEnabled).To(AnalogueAoutHeadroomEnabledCheckbox)

                .Bind(filter, x => x.SelectedBand, () => Entity.SelectedBand)

                .Bind(filter, x => x.PositivePeakLevel, () => SelectedBandingEntity.PositivePeakLevel)
                .Bind(filter, x => x.PositiveAttackTime, () => SelectedBandingEntity.PositiveAttackTime)
                .Bind(filter, x => x.PositiveReleaseTime, () => SelectedBandingEntity.PositiveReleaseTime)
                .Bind(filter, x => x.PositiveHoldTime, () => SelectedBandingEntity.PositiveHoldTime)
                .Bind(filter, x => x.PositiveSlopeVar, () => SelectedBandingEntity.PositiveSlopeVar)
                .Bind(filter, x => x.PositiveFlatStopLimit, () => SelectedBandingEntity.PositiveFlatStopLimit)

                .Bind(filter, x => x.NegativePeakLevel, () => SelectedBandingEntity.NegativePeakLevel)
                .Bind(filter, x => x.NegativeAttackTime, () => SelectedBandingEntity.NegativeAttackTime)
                .Bind(filter, x => x.NegativeReleaseTime, () => SelectedBandingEntity.NegativeReleaseTime)
                .Bind(filter, x => x.NegativeHoldTime, () => SelectedBandingEntity.NegativeHoldTime)
                .Bind(filter, x => x.NegativeSlopeVar, () => SelectedBandingEntity.NegativeSlopeVar)
                .Bind(filter, x => x.NegativeFlatStopLimit, () => SelectedBandingEntity.NegativeFlatStopLimit);

            // Whenever a BandingAssignment raises a change of SelectedBand, every target in the
            // collection is refreshed. This lets the controls and the per-band bindings pick up
            // the values of the newly chosen band.
            bindings.UpdateBindingTargetOnChange<BandingAssignment>("SelectedBand",
                assignment => bindings.UpdateTargets());
        }

        private void WatchPositiveChannel(object sender)
        {
            // Sets index 0, which ToggleWatchedChannel reaches from 1.
            AmplitudeGraph.WatchedChannel = 0;
        }

        private void WatchNegativeChannel(object sender)
        {
            AmplitudeGraph.WatchedChannel = 1;
        }

        private void ToggleWatchedChannel(object sender, EventArgs e)
        {
            // Alternates between the two indices: 0 becomes (0 + 1) % 2 = 1, and 1 becomes (1 + 1)
            // % 2 = 0.
            AmplitudeGraph.WatchedChannel = (AmplitudeGraph.WatchedChannel + 1) % 2;
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true; on the finalizer path, managed
            // objects are left alone, but the base Dispose still runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
                bindings.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, then nests them by docking. Within a parent, docking is applied
        /// in reverse order of adding, so the control added last claims its edge first. Each
        /// enabled checkbox is added last and sits topmost on its tab. BandSelectionPanel takes the
        /// top, HeadroomPanel the bottom, and TabsPanel fills what remains. ControlsPanel claims
        /// the left edge before ChartPanel fills the rest. Each table puts a label in column 0, a
        /// track bar in column 1 and a textbox in column 2, and the slope tables add a checkbox in
        /// column 3.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AmplitudeGraph = new WISCEChart();
            SettingsTabControl = new TabControl();
            PositiveTabPage = new TabPage();
            PositiveLevelGroupBox = new GroupBox();
            PositiveSlopeGroupBox = new GroupBox();
            PositiveHoldGroupBox = new GroupBox();
            NegativeTabPage = new TabPage();
            PositiveEnabledCheckbox = new CheckBox();
            NegativeEnabledCheckbox = new CheckBox();
            PositiveLevelLayout = new TableLayoutPanel();
            PositivePeakLevel = new TrackBar();
            PositiveAttackTime = new TrackBar();
            PositiveReleaseTime = new TrackBar();
            PositivePeakLevelTextbox = new TextBox();
            PositiveAttackTimeTextbox = new TextBox();
            PositiveReleaseTimeTextbox = new TextBox();
            PositivePeakLevelLabel = new Label();
            PositiveAttackTimeLabel = new Label();
            PositiveReleaseTimeLabel = new Label();
            PositiveSlopeLayout = new TableLayoutPanel();
            PositiveSlopeVarCheckbox = new CheckBox();
            PositiveSlopeVarTextbox = new TextBox();
            PositiveFlatStopLimitTextbox = new TextBox();
            PositiveFlatStopLimitCheckbox = new CheckBox();
            PositiveSlopeVarLabel = new Label();
            PositiveFlatStopLimitLabel = new Label();
            PositiveSlopeVar = new TrackBar();
            PositiveFlatStopLimit = new TrackBar();
            PositiveHoldLayout = new TableLayoutPanel();
            PositiveHoldTimeTextbox = new TextBox();
            PositiveHoldThresholdTextbox = new TextBox();
            PositiveHoldTimeLabel = new Label();
            PositiveHoldThresholdLabel = new Label();
            PositiveHoldTime = new TrackBar();
            PositiveHoldThreshold = new TrackBar();
            PreventClippingGroupBox = new GroupBox();
            PreventClippingLayout = new TableLayoutPanel();
            ClippingThresholdTextbox = new TextBox();
            ClippingReleaseTextbox = new TextBox();
            PreventClippingCheckbox = new CheckBox();
            ClippingThresholdLabel = new Label();
            ClippingReleaseLabel = new Label();
            ClippingThreshold = new TrackBar();
            ClippingRelease = new TrackBar();
            WatchedChannelGroupBox = new GroupBox();
            WatchPositiveRadioButton = new RadioButton();
            WatchNegativeRadioButton = new RadioButton();
            NegativeHoldGroupBox = new GroupBox();
            NegativeHoldLayout = new TableLayoutPanel();
            NegativeHoldTimeTextbox = new TextBox();
            NegativeHoldThresholdTextbox = new TextBox();
            NegativeHoldTimeLabel = new Label();
            NegativeHoldThresholdLabel = new Label();
            NegativeHoldTime = new TrackBar();
            NegativeHoldThreshold = new TrackBar();
            NegativeSlopeGroupBox = new GroupBox();
            NegativeSlopeLayout = new TableLayoutPanel();
            NegativeSlopeVarCheckbox = new CheckBox();
            NegativeSlopeVarTextbox = new TextBox();
            NegativeFlatStopLimitTextbox = new TextBox();
            NegativeFlatStopLimitCheckbox = new CheckBox();
            NegativeSlopeVarLabel = new Label();
            NegativeFlatStopLimitLabel = new Label();
            NegativeSlopeVar = new TrackBar();
            NegativeFlatStopLimit = new TrackBar();
            NegativeLevelGroupBox = new GroupBox();
            NegativeLevelLayout = new TableLayoutPanel();
            NegativePeakLevelTextbox = new TextBox();
            NegativeAttackTimeTextbox = new TextBox();
            NegativeReleaseTimeTextbox = new TextBox();
            NegativePeakLevelLabel = new Label();
            NegativeAttackTimeLabel = new Label();
            NegativeReleaseTimeLabel = new Label();
            NegativePeakLevel = new TrackBar();
            NegativeAttackTime = new TrackBar();
            NegativeReleaseTime = new TrackBar();
            AnalogueAoutHeadroomEnabledCheckbox = new CheckBox();
            AudioProcessingBandLabel = new Label();
            AudioProcessingBandComboBox = new ComboBox();
            ChartPanel = new Panel();
            ControlsPanel = new Panel();
            BandSelectionPanel = new Panel();
            HeadroomPanel = new Panel();
            TabsPanel = new Panel();
            ValidationErrorProvider = new ErrorProvider(components);

            SuspendLayout();

            PositiveLevelLayout.ColumnCount = 3;
            PositiveLevelLayout.RowCount = 3;
            PositiveLevelLayout.Dock = DockStyle.Fill;
            PositiveLevelLayout.Controls.Add(PositivePeakLevelLabel, 0, 0);
            PositiveLevelLayout.Controls.Add(PositivePeakLevel, 1, 0);
            PositiveLevelLayout.Controls.Add(PositivePeakLevelTextbox, 2, 0);
            PositiveLevelLayout.Controls.Add(PositiveAttackTimeLabel, 0, 1);
            PositiveLevelLayout.Controls.Add(PositiveAttackTime, 1, 1);
            PositiveLevelLayout.Controls.Add(PositiveAttackTimeTextbox, 2, 1);
            PositiveLevelLayout.Controls.Add(PositiveReleaseTimeLabel, 0, 2);
            PositiveLevelLayout.Controls.Add(PositiveReleaseTime, 1, 2);
            PositiveLevelLayout.Controls.Add(PositiveReleaseTimeTextbox, 2, 2);
            PositiveLevelGroupBox.Controls.Add(PositiveLevelLayout);
            PositiveLevelGroupBox.Dock = DockStyle.Top;

            PositiveSlopeLayout.ColumnCount = 4;
            PositiveSlopeLayout.RowCount = 2;
            PositiveSlopeLayout.Dock = DockStyle.Fill;
            PositiveSlopeLayout.Controls.Add(PositiveSlopeVarLabel, 0, 0);
            PositiveSlopeLayout.Controls.Add(PositiveSlopeVar, 1, 0);
            PositiveSlopeLayout.Controls.Add(PositiveSlopeVarTextbox, 2, 0);
            PositiveSlopeLayout.Controls.Add(PositiveSlopeVarCheckbox, 3, 0);
            PositiveSlopeLayout.Controls.Add(PositiveFlatStopLimitLabel, 0, 1);
            PositiveSlopeLayout.Controls.Add(PositiveFlatStopLimit, 1, 1);
            PositiveSlopeLayout.Controls.Add(PositiveFlatStopLimitTextbox, 2, 1);
            PositiveSlopeLayout.Controls.Add(PositiveFlatStopLimitCheckbox, 3, 1);
            PositiveSlopeGroupBox.Controls.Add(PositiveSlopeLayout);
            PositiveSlopeGroupBox.Dock = DockStyle.Top;

            PositiveHoldLayout.ColumnCount = 3;
            PositiveHoldLayout.RowCount = 2;
            PositiveHoldLayout.Dock = DockStyle.Fill;
            PositiveHoldLayout.Controls.Add(PositiveHoldTimeLabel, 0, 0);
            PositiveHoldLayout.Controls.Add(PositiveHoldTime, 1, 0);
            PositiveHoldLayout.Controls.Add(PositiveHoldTimeTextbox, 2, 0);
            PositiveHoldLayout.Controls.Add(PositiveHoldThresholdLabel, 0, 1);
            PositiveHoldLayout.Controls.Add(PositiveHoldThreshold, 1, 1);
            PositiveHoldLayout.Controls.Add(PositiveHoldThresholdTextbox, 2, 1);
            PositiveHoldGroupBox.Controls.Add(PositiveHoldLayout);
            PositiveHoldGroupBox.Dock = DockStyle.Top;

            PreventClippingLayout.ColumnCount = 3;
            PreventClippingLayout.RowCount = 3;
            PreventClippingLayout.Dock = DockStyle.Fill;
            PreventClippingLayout.Controls.Add(PreventClippingCheckbox, 0, 0);
            PreventClippingLayout.Controls.Add(ClippingThresholdLabel, 0, 1);
            PreventClippingLayout.Controls.Add(ClippingThreshold, 1, 1);
            PreventClippingLayout.Controls.Add(ClippingThresholdTextbox, 2, 1);
            PreventClippingLayout.Controls.Add(ClippingReleaseLabel, 0, 2);
            PreventClippingLayout.Controls.Add(ClippingRelease, 1, 2);
            PreventClippingLayout.Controls.Add(ClippingReleaseTextbox, 2, 2);
            PreventClippingGroupBox.Controls.Add(PreventClippingLayout);
            PreventClippingGroupBox.Dock = DockStyle.Top;

            WatchPositiveRadioButton.Dock = DockStyle.Left;
            WatchNegativeRadioButton.Dock = DockStyle.Left;
            WatchPositiveRadioButton.CheckedChanged += (s, e) => { if (WatchPositiveRadioButton.Checked) WatchPositiveChannel(s); };
            WatchNegativeRadioButton.CheckedChanged += (s, e) => { if (WatchNegativeRadioButton.Checked) WatchNegativeChannel(s); };
            WatchedChannelGroupBox.Controls.Add(WatchNegativeRadioButton);
            WatchedChannelGroupBox.Controls.Add(WatchPositiveRadioButton);
            WatchedChannelGroupBox.Dock = DockStyle.Top;

            NegativeHoldLayout.ColumnCount = 3;
            NegativeHoldLayout.RowCount = 2;
            NegativeHoldLayout.Dock = DockStyle.Fill;
            NegativeHoldLayout.Controls.Add(NegativeHoldTimeLabel, 0, 0);
            NegativeHoldLayout.Controls.Add(NegativeHoldTime, 1, 0);
            NegativeHoldLayout.Controls.Add(NegativeHoldTimeTextbox, 2, 0);
            NegativeHoldLayout.Controls.Add(NegativeHoldThresholdLabel, 0, 1);
            NegativeHoldLayout.Controls.Add(NegativeHoldThreshold, 1, 1);
            NegativeHoldLayout.Controls.Add(NegativeHoldThresholdTextbox, 2, 1);
            NegativeHoldGroupBox.Controls.Add(NegativeHoldLayout);
            NegativeHoldGroupBox.Dock = DockStyle.Top;

            NegativeSlopeLayout.ColumnCount = 4;
            NegativeSlopeLayout.RowCount = 2;
            NegativeSlopeLayout.Dock = DockStyle.Fill;
            NegativeSlopeLayout.Controls.Add(NegativeSlopeVarLabel, 0, 0);
            NegativeSlopeLayout.Controls.Add(NegativeSlopeVar, 1, 0);
            NegativeSlopeLayout.Controls.Add(NegativeSlopeVarTextbox, 2, 0);
            NegativeSlopeLayout.Controls.Add(NegativeSlopeVarCheckbox, 3, 0);
            NegativeSlopeLayout.Controls.Add(NegativeFlatStopLimitLabel, 0, 1);
            NegativeSlopeLayout.Controls.Add(NegativeFlatStopLimit, 1, 1);
            NegativeSlopeLayout.Controls.Add(NegativeFlatStopLimitTextbox, 2, 1);
            NegativeSlopeLayout.Controls.Add(NegativeFlatStopLimitCheckbox, 3, 1);
            NegativeSlopeGroupBox.Controls.Add(NegativeSlopeLayout);
            NegativeSlopeGroupBox.Dock = DockStyle.Top;

            NegativeLevelLayout.ColumnCount = 3;
            NegativeLevelLayout.RowCount = 3;
            NegativeLevelLayout.Dock = DockStyle.Fill;
            NegativeLevelLayout.Controls.Add(NegativePeakLevelLabel, 0, 0);
            NegativeLevelLayout.Controls.Add(NegativePeakLevel, 1, 0);
            NegativeLevelLayout.Controls.Add(NegativePeakLevelTextbox, 2, 0);
            NegativeLevelLayout.Controls.Add(NegativeAttackTimeLabel, 0, 1);
            NegativeLevelLayout.Controls.Add(NegativeAttackTime, 1, 1);
            NegativeLevelLayout.Controls.Add(NegativeAttackTimeTextbox, 2, 1);
            NegativeLevelLayout.Controls.Add(NegativeReleaseTimeLabel, 0, 2);
            NegativeLevelLayout.Controls.Add(NegativeReleaseTime, 1, 2);
            NegativeLevelLayout.Controls.Add(NegativeReleaseTimeTextbox, 2, 2);
            NegativeLevelGroupBox.Controls.Add(NegativeLevelLayout);
            NegativeLevelGroupBox.Dock = DockStyle.Top;

            PositiveEnabledCheckbox.Dock = DockStyle.Top;
            PositiveTabPage.Controls.Add(PositiveHoldGroupBox);
            PositiveTabPage.Controls.Add(PositiveSlopeGroupBox);
            PositiveTabPage.Controls.Add(PositiveLevelGroupBox);
            PositiveTabPage.Controls.Add(PositiveEnabledCheckbox);

            NegativeEnabledCheckbox.Dock = DockStyle.Top;
            NegativeTabPage.Controls.Add(WatchedChannelGroupBox);
            NegativeTabPage.Controls.Add(PreventClippingGroupBox);
            NegativeTabPage.Controls.Add(NegativeHoldGroupBox);
            NegativeTabPage.Controls.Add(NegativeSlopeGroupBox);
            NegativeTabPage.Controls.Add(NegativeLevelGroupBox);
            NegativeTabPage.Controls.Add(NegativeEnabledCheckbox);

            SettingsTabControl.Controls.Add(PositiveTabPage);
            SettingsTabControl.Controls.Add(NegativeTabPage);
            SettingsTabControl.Dock = DockStyle.Fill;

            TabsPanel.Controls.Add(SettingsTabControl);
            TabsPanel.Dock = DockStyle.Fill;

            AudioProcessingBandLabel.Dock = DockStyle.Left;
            AudioProcessingBandComboBox.Dock = DockStyle.Fill;
            BandSelectionPanel.Controls.Add(AudioProcessingBandComboBox);
            BandSelectionPanel.Controls.Add(AudioProcessingBandLabel);
            BandSelectionPanel.Dock = DockStyle.Top;

            AnalogueAoutHeadroomEnabledCheckbox.Dock = DockStyle.Fill;
            HeadroomPanel.Controls.Add(AnalogueAoutHeadroomEnabledCheckbox);
            HeadroomPanel.Dock = DockStyle.Bottom;

            ControlsPanel.Controls.Add(TabsPanel);
            ControlsPanel.Controls.Add(HeadroomPanel);
            ControlsPanel.Controls.Add(BandSelectionPanel);
            ControlsPanel.Dock = DockStyle.Left;

            AmplitudeGraph.Dock = DockStyle.Fill;
            ChartPanel.Controls.Add(AmplitudeGraph);
            ChartPanel.Dock = DockStyle.Fill;

            ValidationErrorProvider.ContainerControl = this;

            Controls.Add(ChartPanel);
            Controls.Add(ControlsPanel);

            ResumeLayout(false);
        }
    }
}
