/*
 * Presents an equaliser filter as a row of per-band controls plus filter-shape and custom-filter
 * selectors, and keeps the reset buttons and the undo actions in step with user edits. The array
 * properties read or write one value per band, in band order, so index i of every array refers to
 * the same band control. LoadValuesFromState copies an EqFilterState into the selectors and bands
 * and then refreshes the reset buttons. Band edits flow through OnEqDataChanged to the action
 * router and then to FilterDataChanged listeners. The static constructor runs a runtime guard and
 * a license check once, before any instance is built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Miratia.Wisce.UI.Desktop.Controls;
using Licensing;
using Protection;

namespace Miratia.Wisce.UI.Desktop
{
	/// <summary>
	/// LicenseManager.Validate in the static constructor checks this type with the provider named
	/// here.
	/// </summary>
	[LicenseProvider(typeof( LicenseProviderImpl))]
	public class EqFilterView : FilterSharedWidgetView
	{
		/// <summary>
		/// Holds one control per band, in the order CreateBands built them. Every array property
		/// indexes into this list, so it must be filled before those properties are read or
		/// written.
		/// </summary>
		private List<EQBandControl> bands;
		private System.ComponentModel.IContainer components;
		private Panel bandCapacityPanel;
		private Button ResetFrequencies;
		private Label FrequenciesLabel;
		private Label GainsLabel;
		private Label BandwidthsLabel;
		private Button ResetBandwidths;
		private Label FilterTypeLabel;
		private ComboBox FilterTypeComboBox;
		private Button ResetAll;
		private Button ResetGains;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem copyPasteWDRCMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem copyPasteFiltersMenuItem;
		private ComboBox CustomFilterComboBox;
		private Label EQTypesLabel;
		private Label FilterType2Label;
		/// <summary>
		/// Horizontal gap in pixels left between adjacent band controls; only its width is used.
		/// </summary>
		private Size bandSep = new Size( 10, 0 );
		#region instance constructors

		///<summary>
		///Uses the default values from an Eq filter state object to create an Eq filter.
		///</summary>
		public EqFilterView() :
			this( new EqFilterState() )
		{
		}
		///<summary>
		///Uses the specified filter view state to create an Eq filter.
		///</summary>
		public EqFilterView( FilterState filter ) : base( filter )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			DisableContextMenu();
		}
		#endregion

		#region instance properties

		///<summary>
		///Sets and retrieves the gains in dB of the eq bands.
		///</summary>
		public double[] Gains
		{
			get
			{
				double[] gains = new double[bands.Count];

				for( int i = 0; i < bands.Count; i++ )
					gains[i] = bands[i].Gain;

				return gains;
			}
			set
			{
				// A null array resets every band to 0 dB. A non-null array is written to bands 0
				// to Length-1, so it must not be longer than the band list, and a shorter array
				// leaves the later bands unchanged.
				double[] gains = value;
				if( gains == null )
				{
					gains = new double[this.bands.Count];

					for( int i = 0; i < gains.Length; i++ )
						gains[i] = 0.0;
				}

				for( int i = 0; i < gains.Length; i++ )
					this.bands[i].Gain = gains[i];
			}
		}

		///<summary>
		///Sets and retrieves the centre frequency in Hz of the eq bands.
		///</summary>
		public double[] Frequencies
		{
			get
			{
				double[] freqs = new double[ bands.Count ];

				for ( int i = 0; i < bands.Count; i++ )
					freqs[ i ] = bands[ i ].Frequency;

				return freqs;
			}
			set
			{
				double[] freqs = value;
				if ( freqs == null )
				{
					// A null array sets every centre frequency to 0 Hz, under the same length rule
					// as Gains.
					freqs = new double[ this.bands.Count ];

					for ( int i = 0; i < freqs.Length; i++ )
						freqs[ i ] = 0.0;
				}

				for ( int i = 0; i < freqs.Length; i++ )
					this.bands[ i ].Frequency = freqs[ i ];
			}
		}

		///<summary>
		///Sets and retrieves the bandwidths in Hz of the eq bands.
		///</summary>
		public double[] Bandwidths
		{
			get
			{
				double[] bws = new double[ bands.Count ];

				for ( int i = 0; i < bands.Count; i++ )
					bws[ i ] = bands[ i ].Bandwidth ;

				return bws;
			}
			set
			{
				double[] bws = value;
				if ( bws == null )
				{
					// A null array sets every bandwidth to 0 Hz, under the same length rule as
					// Gains.
					bws = new double[ this.bands.Count ];

					for ( int i = 0; i < bws.Length; i++ )
						bws[ i ] = 0.0;
				}

				for ( int i = 0; i < bws.Length; i++ )
					this.bands[ i ].Bandwidth = bws[ i ];
			}
		}

		///<summary>
		///Sets and retrieves the band names.
		///</summary>
		public string[] BandNames
		{
			get
			{
				string[] bws = new string[ bands.Count ];

				for ( int i = 0; i < bands.Count; i++ )
					bws[ i ] = bands[ i ].BandName;

				return bws;
			}
			set
			{
				string[] bws = value;
				if ( bws == null )
				{
					// With no names given, bands are labelled from 1, so three bands become "Band
					// 1", "Band 2" and "Band 3".
					bws = new string[ this.bands.Count ];

					for ( int i = 0; i < bws.Length; i++ )
						bws[ i ] = "Band " + ( i + 1 );
				}

				for ( int i = 0; i < bws.Length; i++ )
					this.bands[ i ].BandName = bws[ i ];
			}
		}

		///<summary>
		///Sets and retrieves the band pass modes of the bands.
		///</summary>
		public bool[] BandPassModes
		{
			get
			{
				bool[] bws = new bool[ bands.Count ];

				for ( int i = 0; i < bands.Count; i++ )
					bws[ i ] = bands[ i ].BandPass;

				return bws;
			}
			set
			{
				bool[] bws = value;
				if ( bws == null )
				{
					// A null array turns band pass mode off on every band.
					bws = new bool[ this.bands.Count ];

					for ( int i = 0; i < bws.Length; i++ )
						bws[ i ] = false;
				}

				for ( int i = 0; i < bws.Length; i++ )
					this.bands[ i ].BandPass = bws[ i ];
			}
		}

		///<summary>
		///Sets and retrieves whether individual bands are enabled or disabled.
		///</summary>
		public bool[] BandEnables
		{
			get
			{
				bool[] bws = new bool[ bands.Count ];

				for ( int i = 0; i < bands.Count; i++ )
					bws[ i ] = bands[ i ].BandEnable;

				return bws;
			}
			set
			{
				bool[] bws = value;
				if ( bws == null )
				{
					// Unlike the other flag arrays, null here turns every band on rather than off.
					bws = new bool[ this.bands.Count ];

					for ( int i = 0; i < bws.Length; i++ )
						bws[ i ] = true;
				}

				for ( int i = 0; i < bws.Length; i++ )
					this.bands[ i ].BandEnable = bws[ i ];
			}
		}

		///<summary>
		///Sets and retrieves whether the bands should have controls to enable and disable them.
		///</summary>
		public bool[] HasBandEnables
		{
			get
			{
				bool[] bws = new bool[ bands.Count ];

				for ( int i = 0; i < bands.Count; i++ )
					bws[ i ] = bands[ i ].HasBandEnable;

				return bws;
			}
			set
			{
				bool[] bws = value;
				if ( bws == null )
				{
					// A null array hides the per-band enable control on every band; the two
					// properties below treat null the same way for their controls.
					bws = new bool[ this.bands.Count ];

					for ( int i = 0; i < bws.Length; i++ )
						bws[ i ] = false;
				}

				for ( int i = 0; i < bws.Length; i++ )
					this.bands[ i ].HasBandEnable = bws[ i ];
			}
		}

		///<summary>
		///Sets and retrieves whether the bands should have controls to set their band pass mode.
		///</summary>
		public bool[] HasBandPassModes
		{
			get
			{
				bool[] bws = new bool[ bands.Count ];

				for ( int i = 0; i < bands.Count; i++ )
					bws[ i ] = bands[ i ].HasBandPassMode;

				return bws;
			}
			set
			{
				bool[] bws = value;
				if ( bws == null )
				{
					bws = new bool[ this.bands.Count ];

					for ( int i = 0; i < bws.Length; i++ )
						bws[ i ] = false;
				}

				for ( int i = 0; i < bws.Length; i++ )
					this.bands[ i ].HasBandPassMode = bws[ i ];
			}
		}

		///<summary>
		///Sets and retrieves whether the bands should permit control over their bandwidths.
		///</summary>
		public bool[] HasBandwidths
		{
			get
			{
				bool[] bws = new bool[ bands.Count ];

				for ( int i = 0; i < bands.Count; i++ )
					bws[ i ] = bands[ i ].HasBandwidth;

				return bws;
			}
			set
			{
				bool[] bws = value;
				if ( bws == null )
				{
					bws = new bool[ this.bands.Count ];

					for ( int i = 0; i < bws.Length; i++ )
						bws[ i ] = false;
				}

				for ( int i = 0; i < bws.Length; i++ )
					this.bands[ i ].HasBandwidth = bws[ i ];
			}
		}

		///<summary>
		///Sets and retrieves which bands are licensed; one band is built per entry.
		///</summary>
		public bool[] BandLicenses { get; set; }

		///<summary>
		///Sets and retrieves the selected custom filter.
		///</summary>
		public int FilterIndex
		{
			// -1 means nothing is selected, 0 is the "No Custom Filter Selected" entry, and 1 to
			// 10 pick the custom filters.
			get { return CustomFilterComboBox.SelectedIndex; }
			set { CustomFilterComboBox.SelectedIndex = value; }
		}

		///<summary>
		///Sets and retrieves the selected filter shape.
		///</summary>
		public int FilterShape
		{
			get { return FilterTypeComboBox.SelectedIndex; }
			set { FilterTypeComboBox.SelectedIndex = value; }
		}
		#endregion

		#region instance methods

		///<summary>
		///Band values are reset only while no custom filter is applied.
		///</summary>
		private void HandleOtherFilterTypes()
		{
			// Enables all four reset buttons only for index -1 or 0, when no custom filter is
			// chosen. Choosing "Apply custom filter 3" (index 3) disables them all.
			ResetAll.Enabled = ResetGains.Enabled = ResetFrequencies.Enabled = ResetBandwidths.Enabled
				= FilterIndex <= 0;
		}

		private void CreateBands()
		{
			string[] names = BandNames;
			// One band is created per entry of this array, and each entry is passed to that band's
			// constructor.
			bool[] licences = BandLicenses;

			bands = new List<EQBandControl>();

			// Area devoted to each band has width:
			// (width of display area / num bands) - space between bands

			for ( int i = 0; i < licences.Length; i++ )
			{
				EQBandControl band =
					new EQBandControl( names[ i ], licences[ i ] );

				band.BandName		= names[ i ];

				// Integer division splits the panel width evenly: a 400-pixel panel with 4
				// licences gives 400/4 - 10 = 90 pixels per band.
				band.Width			= bandCapacityPanel.Width / licences.Length
										- bandSep.Width;

				// Each band starts one band width plus gap to the right of the one before. With
				// 90-pixel bands and the panel at X=30, the bands sit at 30, 130, 230 and 330.
				band.Location		= new Point( bandCapacityPanel.Location.X
										+ ( i * ( bandSep.Width + band.Width ) ), 0 );

				band.Dock			= DockStyle.Right;

				// Any edit on the band goes through OnEqDataChanged, which records the change and
				// raises FilterDataChanged.
				band.ValueChanged	+= new EQBandValueChangedEventHandler( OnEqDataChanged );

				bands.Add( band );

				this.Controls.Add( band );
			}
		}

		///<summary>
		///Loads the eq from the FilterState object given to the FilterControlBase instance.
		///</summary>
		public override void LoadValuesFromState()
		{
			// A view built with any other state type is rejected here.
			EqFilterState state = State as EqFilterState;

			if ( state == null )
				throw new ArgumentException( "Can only deal with EqFilterState objects" );

			// The selector indices are set before the band arrays, and the arrays in the state
			// must not be longer than the band list.
			FilterIndex	= state.EqType;
			FilterShape	= state.Type;
			Gains		= state.Gains;
			Bandwidths		= state.Bandwidths;
			Frequencies	= state.Frequencies;

			// SelectedIndexChanged fires only when the index actually changes, so the reset
			// buttons are refreshed here for the loaded custom filter index.
			Handle_FilterTypeComboBox_SelectedIndexChanged( this, new EventArgs() );
		}

		#region event handling methods

		private void Handle_FilterTypeComboBox_SelectedIndexChanged( object sender, EventArgs e )
		{
			HandleOtherFilterTypes();
		}

		private void CustomFilterComboBoxSelectedIndexChanged( object sender, EventArgs e )
		{
			HandleOtherFilterTypes();
		}

		private void OnEqDataChanged( object sender, EventArgs e )
		{
			HandleOtherFilterTypes();
			// While a group of actions is open, the change is added to that group. With no router
			// or no open group, nothing is recorded and only the listeners are notified.
			if ((ActionRouter != null) && (ActionRouter.GroupedActions != null))
			{
				ActionRouter.GroupedActions.Add(new EqFilterBandDataChangedAction(ActionRouter.Filter as EqFilterState));
			}
			OnFilterDataChanged( this, e );
		}

		private void ResetBandwidthsClicked( object sender, EventArgs e )
		{
			foreach ( EQBandControl band in this.bands )
			{
				// Defaults are stored as strings and parsed with the current culture; a default
				// that is not a number throws FormatException.
				band.Bandwidth = Double.Parse(band.DefaultBandwidth);
			}
			// Unlike band edits, resets always go straight to DoAction, even while a group is
			// open.
			if (ActionRouter != null) ActionRouter.DoAction(new EqFilterBandDataChangedAction(ActionRouter.Filter as EqFilterState));
		}
		private void ResetFrequenciesClicked( object sender, EventArgs e )
		{
			foreach ( EQBandControl band in this.bands )
			{
				band.Frequency = Double.Parse(band.DefaultCentreFrequency);
			}
			if (ActionRouter != null) ActionRouter.DoAction(new EqFilterBandDataChangedAction(ActionRouter.Filter as EqFilterState));
		}
		private void ResetGainsClicked( object sender, EventArgs e )
		{
			foreach ( EQBandControl band in this.bands )
			{
				band.Gain = Double.Parse(band.DefaultGain);
			}
			if (ActionRouter != null) ActionRouter.DoAction(new EqFilterBandDataChangedAction(ActionRouter.Filter as EqFilterState));
		}
		private void ResetAllClicked( object sender, EventArgs e )
		{
			// Each call records its own action, so Reset All produces three actions: bandwidths,
			// then frequencies, then gains.
			ResetBandwidthsClicked( this, e );
			ResetFrequenciesClicked( this, e );
			ResetGainsClicked( this, e );
		}
		#endregion

		/// <summary>
		/// Disposing components also disposes the context menu created with it. The band controls
		/// and designer controls are children of this control and are released by the base Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#endregion

		#region Component Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ResetFrequencies = new System.Windows.Forms.Button();
			this.FrequenciesLabel = new System.Windows.Forms.Label();
			this.GainsLabel = new System.Windows.Forms.Label();
			this.BandwidthsLabel = new System.Windows.Forms.Label();
			this.ResetBandwidths = new System.Windows.Forms.Button();
			this.FilterTypeLabel = new System.Windows.Forms.Label();
			this.FilterTypeComboBox = new System.Windows.Forms.ComboBox();
			this.ResetAll = new System.Windows.Forms.Button();
			this.ResetGains = new System.Windows.Forms.Button();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyPasteWDRCMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.copyPasteFiltersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CustomFilterComboBox = new System.Windows.Forms.ComboBox();
			this.EQTypesLabel = new System.Windows.Forms.Label();
			this.FilterType2Label = new System.Windows.Forms.Label();
			this.bandCapacityPanel = new System.Windows.Forms.Panel();
			this.contextMenuStrip1.SuspendLayout();
			this.bandCapacityPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ResetFrequencies
			// 
			this.ResetFrequencies.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ResetFrequencies.Location = new System.Drawing.Point(290, 66);
			this.ResetFrequencies.Name = "ResetFrequencies";
			this.ResetFrequencies.Size = new System.Drawing.Size(100, 24);
			this.ResetFrequencies.TabIndex = 36;
			this.ResetFrequencies.Text = "Reset Frequencies";
			this.ResetFrequencies.UseVisualStyleBackColor = false;
			this.ResetFrequencies.Click += new System.EventHandler(this.ResetFrequenciesClicked);
			// 
			// FrequenciesLabel
			// 
			this.FrequenciesLabel.BackColor = System.Drawing.Color.Transparent;
			this.FrequenciesLabel.Location = new System.Drawing.Point(197, 66);
			this.FrequenciesLabel.Name = "FrequenciesLabel";
			this.FrequenciesLabel.Size = new System.Drawing.Size(87, 24);
			this.FrequenciesLabel.TabIndex = 31;
			this.FrequenciesLabel.Text = "Frequencies (Hz):";
			this.FrequenciesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// GainsLabel
			// 
			this.GainsLabel.BackColor = System.Drawing.Color.Transparent;
			this.GainsLabel.Location = new System.Drawing.Point(197, 36);
			this.GainsLabel.Name = "GainsLabel";
			this.GainsLabel.Size = new System.Drawing.Size(87, 24);
			this.GainsLabel.TabIndex = 32;
			this.GainsLabel.Text = "Gains (dB):";
			this.GainsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BandwidthsLabel
			// 
			this.BandwidthsLabel.BackColor = System.Drawing.Color.Transparent;
			this.BandwidthsLabel.Location = new System.Drawing.Point(197, 96);
			this.BandwidthsLabel.Name = "BandwidthsLabel";
			this.BandwidthsLabel.Size = new System.Drawing.Size(87, 24);
			this.BandwidthsLabel.TabIndex = 33;
			this.BandwidthsLabel.Text = "Bandwidths (Hz):";
			this.BandwidthsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ResetBandwidths
			// 
			this.ResetBandwidths.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ResetBandwidths.Location = new System.Drawing.Point(290, 96);
			this.ResetBandwidths.Name = "ResetBandwidths";
			this.ResetBandwidths.Size = new System.Drawing.Size(100, 24);
			this.ResetBandwidths.TabIndex = 34;
			this.ResetBandwidths.Text = "Reset Bandwidths";
			this.ResetBandwidths.UseVisualStyleBackColor = false;
			this.ResetBandwidths.Click += new System.EventHandler(this.ResetBandwidthsClicked);
			// 
			// FilterTypeLabel
			// 
			this.FilterTypeLabel.BackColor = System.Drawing.Color.Transparent;
			this.FilterTypeLabel.Location = new System.Drawing.Point(12, 8);
			this.FilterTypeLabel.Name = "FilterTypeLabel";
			this.FilterTypeLabel.Size = new System.Drawing.Size(99, 16);
			this.FilterTypeLabel.TabIndex = 35;
			this.FilterTypeLabel.Text = "Filter Shape:";
			this.FilterTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FilterTypeComboBox
			// 
			this.FilterTypeComboBox.Location = new System.Drawing.Point(117, 8);
			this.FilterTypeComboBox.Name = "FilterTypeComboBox";
			this.FilterTypeComboBox.Size = new System.Drawing.Size(170, 21);
			this.FilterTypeComboBox.TabIndex = 30;
			this.FilterTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.Handle_FilterTypeComboBox_SelectedIndexChanged);
			// 
			// ResetAll
			// 
			this.ResetAll.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ResetAll.Location = new System.Drawing.Point(290, 126);
			this.ResetAll.Name = "ResetAll";
			this.ResetAll.Size = new System.Drawing.Size(100, 24);
			this.ResetAll.TabIndex = 29;
			this.ResetAll.Text = "Reset All";
			this.ResetAll.UseVisualStyleBackColor = false;
			this.ResetAll.Click += new System.EventHandler(this.ResetAllClicked);
			// 
			// ResetGains
			// 
			this.ResetGains.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ResetGains.Location = new System.Drawing.Point(290, 36);
			this.ResetGains.Name = "ResetGains";
			this.ResetGains.Size = new System.Drawing.Size(100, 24);
			this.ResetGains.TabIndex = 37;
			this.ResetGains.Text = "Reset Gains";
			this.ResetGains.UseVisualStyleBackColor = false;
			this.ResetGains.Click += new System.EventHandler(this.ResetGainsClicked);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyPasteWDRCMenuItem,
            this.toolStripSeparator1,
            this.copyPasteFiltersMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(169, 54);
			// 
			// copyPasteWDRCMenuItem
			// 
			this.copyPasteWDRCMenuItem.Name = "copyPasteWDRCMenuItem";
			this.copyPasteWDRCMenuItem.Size = new System.Drawing.Size(168, 22);
			this.copyPasteWDRCMenuItem.Text = "Copy &&& Paste WDRC";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(165, 6);
			// 
			// copyPasteFiltersMenuItem
			// 
			this.copyPasteFiltersMenuItem.Name = "copyPasteFiltersMenuItem";
			this.copyPasteFiltersMenuItem.Size = new System.Drawing.Size(168, 22);
			this.copyPasteFiltersMenuItem.Text = "Copy && Paste Filters";
			// 
			// CustomFilterComboBox
			// 
			this.CustomFilterComboBox.Items.AddRange(new object[] {
            "No Custom Filter Selected",
            "Apply custom filter 1",
            "Apply custom filter 2",
            "Apply custom filter 3",
            "Apply custom filter 4",
            "Apply custom filter 5",
            "Apply custom filter 6",
            "Apply custom filter 7",
            "Apply custom filter 8",
            "Apply custom filter 9",
            "Apply custom filter 10"});
			this.CustomFilterComboBox.Location = new System.Drawing.Point(117, 36);
			this.CustomFilterComboBox.Name = "CustomFilterComboBox";
			this.CustomFilterComboBox.Size = new System.Drawing.Size(170, 21);
			this.CustomFilterComboBox.TabIndex = 38;
			this.CustomFilterComboBox.SelectedIndexChanged += new System.EventHandler(this.CustomFilterComboBoxSelectedIndexChanged);
			// 
			// EQTypesLabel
			// 
			this.EQTypesLabel.BackColor = System.Drawing.Color.Transparent;
			this.EQTypesLabel.Location = new System.Drawing.Point(12, 36);
			this.EQTypesLabel.Name = "EQTypesLabel";
			this.EQTypesLabel.Size = new System.Drawing.Size(99, 20);
			this.EQTypesLabel.TabIndex = 39;
			this.EQTypesLabel.Text = "Filter Setting:";
			this.EQTypesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FilterType2Label
			// 
			this.FilterType2Label.BackColor = System.Drawing.Color.Transparent;
			this.FilterType2Label.Location = new System.Drawing.Point(13, 67);
			this.FilterType2Label.Name = "FilterType2Label";
			this.FilterType2Label.Size = new System.Drawing.Size(98, 24);
			this.FilterType2Label.TabIndex = 41;
			this.FilterType2Label.Text = "Fitting Type:";
			this.FilterType2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// bandCapacityPanel
			// 
			this.bandCapacityPanel.BackColor = System.Drawing.Color.LightSteelBlue;
			this.bandCapacityPanel.Controls.Add(this.FilterType2Label);
			this.bandCapacityPanel.Controls.Add(this.EQTypesLabel);
			this.bandCapacityPanel.Controls.Add(this.CustomFilterComboBox);
			this.bandCapacityPanel.Controls.Add(this.ResetFrequencies);
			this.bandCapacityPanel.Controls.Add(this.FrequenciesLabel);
			this.bandCapacityPanel.Controls.Add(this.GainsLabel);
			this.bandCapacityPanel.Controls.Add(this.BandwidthsLabel);
			this.bandCapacityPanel.Controls.Add(this.ResetBandwidths);
			this.bandCapacityPanel.Controls.Add(this.FilterTypeLabel);
			this.bandCapacityPanel.Controls.Add(this.FilterTypeComboBox);
			this.bandCapacityPanel.Controls.Add(this.ResetAll);
			this.bandCapacityPanel.Controls.Add(this.ResetGains);
			this.bandCapacityPanel.Location = new System.Drawing.Point(30, 4);
			this.bandCapacityPanel.Name = "bandCapacityPanel";
			this.bandCapacityPanel.Size = new System.Drawing.Size(400, 194);
			this.bandCapacityPanel.TabIndex = 40;
			// 
			// EqFilterView
			// 
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.Controls.Add(this.bandCapacityPanel);
			this.MinimumSize = new System.Drawing.Size(503, 200);
			this.Name = "EqFilterView";
			this.Size = new System.Drawing.Size(503, 200);
			this.contextMenuStrip1.ResumeLayout(false);
			this.bandCapacityPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs once per type, before its first use. It initialises the runtime guard and compares
		/// a hash of the assembly's public key token with a fixed value. On a mismatch it calls
		/// Halt in an endless loop; otherwise it validates the license through the provider in the
		/// attribute.
		/// </summary>
		static EqFilterView()
		{
			RuntimeGuard.Initialize();

			if( RuntimeGuard.ComputeHash( Convert.ToBase64String( typeof( EqFilterView ).Assembly.GetName().GetPublicKeyToken() ), "XK" )
				!= "FfgvxluGnusYwJBwTCVSyPcA+q8x+o92kH+OUOn5VU4=" )
			{
				while( true )
				{
					RuntimeGuard.Halt();
				}
			}

			// LicenseManager.Validate throws LicenseException when validation fails, and because
			// this happens in a static constructor the type then cannot be initialised.
			LicenseManager.Validate( typeof( EqFilterView ) );
		}
	}
}
