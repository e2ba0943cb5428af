/*
 * Shows an FRF filter's file name and two coefficient displays, and turns edits of four numeric
 * settings into undoable actions. LoadValuesFromState copies the file name and both coefficient
 * sets from an FRFFilterState and then repaints the displays. Each numeric ValueChanged handler
 * either adds its action to an open group or runs it at once through the action router, then
 * raises FilterDataChanged. The update button raises an Apply button event instead. A static
 * constructor runs the runtime guard and license check once per type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Miratia.Wisce.UI.Desktop.Controls;
using Licensing;
using Protection;

namespace Miratia.Wisce.UI.Desktop
{
	[LicenseProvider(typeof( LicenseProviderImpl))]
	public class FRFFilterView : FilterSharedWidgetView
	{
		#region Component Designer generated code
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Receives state.GeneratedCoefficients on load, while displayMagnitude receives
		/// state.Coefficients.
		/// </summary>
		private FRFCoefficientDisplay displayCoefficients;
		private CheckBox displayPlot;
		private FRFCoefficientDisplay displayMagnitude;
		private Button FFTSizeResetButton;
		private Button cmdReset;
		private Button updateButton;
		private Label FFTSizeLabel;
		private Label DisplayLabel;
		private NumericUpDown cmdFFTNum_up;
		private NumericUpDown ppEQNum_up;
		private NumericUpDown nEQbitsNum_up;
		private NumericUpDown nAntiBitsNum_up;
		private Label label5;
		private ValidatingTextBox CustomFilterFileName;
		private Label SettingsFileName;
		private Label label6;

		#endregion
		#region instance constructors

		///<summary>
		///Default constructor for an frf filter view.
		///</summary>
		public FRFFilterView() : this( new FRFFilterState() )
		{
		}

		///<summary>
		///Constructor for an frf filter view.
		///</summary>
		///<param name="filter">
		///The state object of the filter used to initialise the filter view.
		///</param>
		public FRFFilterView( FilterState filter ) : base( filter )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			DisableContextMenu();
		}
		#endregion

		#region instance methods

		///<summary>
		///Loads the filter from the FilterState object given to the FilterControlBase instance.
		///</summary>
		public override void LoadValuesFromState()
		{
			FRFFilterState state = State as FRFFilterState;

			if( state == null )
				throw new ArgumentException( "Can only deal with FRFFilterState objects" );

			 // Only the file name part of the stored path is shown, so C:\filters\eq.txt displays
			 // as eq.txt.
			 CustomFilterFileName.Text = System.IO.Path.GetFileName(state.CustomFileName);

			displayCoefficients.Coefficients = state.GeneratedCoefficients;
			displayMagnitude.Coefficients = state.Coefficients;

			// The handler is reused here only to invalidate both displays so they repaint with the
			// new coefficients.
			Handle_FilterTypeComboBox_SelectedIndexChanged( this, new EventArgs() );
		}

		#region event handling methods

		private void Handle_FilterTypeComboBox_SelectedIndexChanged( object sender, EventArgs e )
		{
			displayCoefficients.Invalidate();
			displayMagnitude.Invalidate();
		}

		/// <summary>
		/// While a group is open, the action is added to the group instead of going through
		/// DoAction. Listeners are notified in every case, even when there is no router.
		/// </summary>
		private void Handle_CMDFFTNum_up_ValueChanged( object sender, EventArgs e )
		{
			if (ActionRouter != null)
			{
				if (ActionRouter.GroupedActions != null)
				{
					ActionRouter.GroupedActions.Add(new FRFCommandFFTDataChangedAction(ActionRouter.Filter as FRFFilterState));
				}
				else
				{
					ActionRouter.DoAction(new FRFCommandFFTDataChangedAction(ActionRouter.Filter as FRFFilterState));
				}
			}
			OnFilterDataChanged( this, e );
		}

		/// <summary>
		/// This handler and the two bit-count handlers below follow the same pattern, each with its
		/// own action type.
		/// </summary>
		private void Handle_PPEQNum_up_ValueChanged( object sender, EventArgs e )
		{
			if (ActionRouter != null)
			{
				if (ActionRouter.GroupedActions != null)
				{
					ActionRouter.GroupedActions.Add(new FRFPostProcessingDataChangedAction(ActionRouter.Filter as FRFFilterState));
				}
				else
				{
					ActionRouter.DoAction(new FRFPostProcessingDataChangedAction(ActionRouter.Filter as FRFFilterState));
				}
			}
			OnFilterDataChanged( this, e );
		}

		private void Handle_NEQbitsNum_up_ValueChanged( object sender, EventArgs e )
		{
			if (ActionRouter != null)
			{
				if (ActionRouter.GroupedActions != null)
				{
					ActionRouter.GroupedActions.Add(new FRFEQBitsDataChangedAction(ActionRouter.Filter as FRFFilterState));
				}
				else
				{
					ActionRouter.DoAction(new FRFEQBitsDataChangedAction(ActionRouter.Filter as FRFFilterState));
				}
			}
			OnFilterDataChanged( this, e );
		}

		private void Handle_NAntiBitsNum_up_ValueChanged( object sender, EventArgs e )
		{
			if (ActionRouter != null)
			{
				if (ActionRouter.GroupedActions != null)
				{
					ActionRouter.GroupedActions.Add(new FRFAntiBitsDataChangedAction(ActionRouter.Filter as FRFFilterState));
				}
				else
				{
					ActionRouter.DoAction(new FRFAntiBitsDataChangedAction(ActionRouter.Filter as FRFFilterState));
				}
			}
			OnFilterDataChanged( this, e );
		}

		/// <summary>
		/// Raises FilterButtonClicked with the Apply type; no action is recorded here.
		/// </summary>
		private void OnApplyResetButtonClicked(object sender, EventArgs e)
		{
			OnFilterButtonClicked(new ButtonClickedEventArgs(ButtonClickedEventArgs.ButtonTypes.Apply));
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.displayCoefficients = new FRFCoefficientDisplay();
			this.displayPlot = new System.Windows.Forms.CheckBox();
			this.displayMagnitude = new FRFCoefficientDisplay();
			this.FFTSizeResetButton = new System.Windows.Forms.Button();
			this.cmdReset = new System.Windows.Forms.Button();
			this.updateButton = new System.Windows.Forms.Button();
			this.FFTSizeLabel = new System.Windows.Forms.Label();
			this.DisplayLabel = new System.Windows.Forms.Label();
			this.cmdFFTNum_up = new System.Windows.Forms.NumericUpDown();
			this.ppEQNum_up = new System.Windows.Forms.NumericUpDown();
			this.nEQbitsNum_up = new System.Windows.Forms.NumericUpDown();
			this.nAntiBitsNum_up = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.CustomFilterFileName = new ValidatingTextBox();
			this.SettingsFileName = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.cmdFFTNum_up)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ppEQNum_up)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nEQbitsNum_up)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nAntiBitsNum_up)).BeginInit();
			this.SuspendLayout();
			this.displayCoefficients.Name = "displayCoefficients";
			this.displayPlot.Name = "displayPlot";
			this.displayMagnitude.Name = "displayMagnitude";
			this.FFTSizeResetButton.Name = "FFTSizeResetButton";
			this.cmdReset.Name = "cmdReset";
			this.updateButton.Name = "updateButton";
			this.updateButton.Click += new System.EventHandler(this.OnApplyResetButtonClicked);
			this.FFTSizeLabel.Name = "FFTSizeLabel";
			this.DisplayLabel.Name = "DisplayLabel";
			this.cmdFFTNum_up.Name = "cmdFFTNum_up";
			this.cmdFFTNum_up.ValueChanged += new System.EventHandler(this.Handle_CMDFFTNum_up_ValueChanged);
			this.ppEQNum_up.Name = "ppEQNum_up";
			this.ppEQNum_up.ValueChanged += new System.EventHandler(this.Handle_PPEQNum_up_ValueChanged);
			this.nEQbitsNum_up.Name = "nEQbitsNum_up";
			this.nEQbitsNum_up.ValueChanged += new System.EventHandler(this.Handle_NEQbitsNum_up_ValueChanged);
			this.nAntiBitsNum_up.Name = "nAntiBitsNum_up";
			this.nAntiBitsNum_up.ValueChanged += new System.EventHandler(this.Handle_NAntiBitsNum_up_ValueChanged);
			this.label5.Name = "label5";
			this.CustomFilterFileName.Name = "CustomFilterFileName";
			this.SettingsFileName.Name = "SettingsFileName";
			this.label6.Name = "label6";
			this.Controls.Add(this.displayCoefficients);
			this.Controls.Add(this.displayPlot);
			this.Controls.Add(this.displayMagnitude);
			this.Controls.Add(this.FFTSizeResetButton);
			this.Controls.Add(this.cmdReset);
			this.Controls.Add(this.updateButton);
			this.Controls.Add(this.FFTSizeLabel);
			this.Controls.Add(this.DisplayLabel);
			this.Controls.Add(this.cmdFFTNum_up);
			this.Controls.Add(this.ppEQNum_up);
			this.Controls.Add(this.nEQbitsNum_up);
			this.Controls.Add(this.nAntiBitsNum_up);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.CustomFilterFileName);
			this.Controls.Add(this.SettingsFileName);
			this.Controls.Add(this.label6);
			this.Name = "FRFFilterView";
			((System.ComponentModel.ISupportInitialize)(this.cmdFFTNum_up)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ppEQNum_up)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nEQbitsNum_up)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nAntiBitsNum_up)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Runs the same guard and license sequence as the other views, with its own second
		/// argument and expected hash.
		/// </summary>
		static FRFFilterView()
		{
			RuntimeGuard.Initialize();

			if( RuntimeGuard.ComputeHash( Convert.ToBase64String( typeof( FRFFilterView ).Assembly.GetName().GetPublicKeyToken() ), "tN" )
				!= "cDdgadz1Q2SDDx+m3cCsRi23PVe2H7GxryQ9RpyMLsM=" )
			{
				while( true )
				{
					RuntimeGuard.Halt();
				}
			}

			LicenseManager.Validate( typeof( FRFFilterView ) );
		}
	}
}
