/*
 * Wraps a core user-preferences object so a view can bind to it. Each setting is a property that
 * reads straight from the wrapped object and writes back through RaiseAndSetIfChanged with a
 * lambda that stores the value, so the core object is always the one source of truth and this
 * entity keeps no copy. Companion "Range" properties give each bindable value its allowed limits
 * through GetValueRange. The four SPI and I2C baud properties convert between the kHz shown to the
 * user and the integer stored in core. A static constructor checks the licence before the type can
 * be used.
 */
using Ext = Miratia.WISCE.Extensions;
using DTOs = Miratia.WISCE.DTOs;
using Miratia.WISCE.DTOs.Diagramming;
using Core = Miratia.WISCE.Core;
using Miratia.WISCE.Common;
using MVVM = Miratia.WISCE.MVVM;
using Plugins = Miratia.WISCE.Plugins;
using System;
using Miratia.WISCE.Entities.Properties;
using System.ComponentModel;
using Miratia.WISCE.DTOs.Panels;
using Miratia.WISCE.Entities.Attributes;
using System.Windows.Forms;

namespace Miratia.WISCE.Entities
{
	/// <summary>
	/// Names the provider that LicenseManager.Validate consults in the static constructor below.
	/// </summary>
	[LicenseProvider(typeof(Miratia.WISCE.Entities.LicenseProvider))]
	public class UserPreferencesEntity : Entity
	{
		#region Member variables

		/// <summary>
		/// Held by reference, so every setter changes the same core object the caller passed in,
		/// and other holders of it see the change at once.
		/// </summary>
		private Core.UserPreferences _preferences;

		#endregion

		/// <summary>
		/// Preferences is not checked here; if it is null, every property getter and setter throws
		/// NullReferenceException on first use.
		/// </summary>
		public UserPreferencesEntity(Core.UserPreferences preferences)
			: base(null)
		{
			this._preferences = preferences;
		}

		#region Properties

		#region Preferences

		/// <summary>
		/// Gets the custom preferences object that core uses
		/// </summary>
		/// <remarks>This exists only for the view and isn't persisted</remarks>
		public Core.UserPreferences Preferences
		{
			get
			{
				return this._preferences;
			}
		}

		#endregion

		#region ShowDiagramGrid

		/// <summary>
		/// Gets or sets whether the diagram grid should be displayed
		/// </summary>
		public bool ShowDiagramGrid
		{
			get
			{
				return this.Preferences.ShowDiagramGrid;
			}
			set
			{
				// The first lambda gives the new value and the second writes it into core; every
				// setting below follows this same pattern.
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.ShowDiagramGrid = v);
			}
		}

		#endregion

		#region AutoRefresh

		/// <summary>
		/// If true, the user will not see the refresh register buttons
		/// </summary>
		public bool AutoRefresh
		{
			get
			{
				return this.Preferences.AutoRefresh;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.AutoRefresh = v);
			}
		}

		#endregion

		#region AutoDetectDevices

		/// <summary>
		/// If true, the user will be asked about devices that are attached to the evaluation platform
		/// </summary>
		public bool AutoDetectDevices
		{
			get
			{
				return this.Preferences.AutoDetectDevices;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.AutoDetectDevices = v);
			}
		}

		#endregion

		#region WriteImmediately

		public bool WriteImmediately
		{
			get
			{
				return this.Preferences.WriteImmediately;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.WriteImmediately = v);
			}
		}

		#endregion

		#region ChartFrequencyMin

		/// <summary>
		/// Stored and returned unchanged; nothing in this class checks that ChartFrequencyMin stays
		/// below ChartFrequencyMax.
		/// </summary>
		public double ChartFrequencyMin
		{
			get
			{
				return this.Preferences.ChartFrequencyMin;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.ChartFrequencyMin = v);
			}
		}

		#endregion

		#region ChartFrequencyMinRange

		public MVVM.ValueRange ChartFrequencyMinRange
		{
			get
			{
				// The selector expression names the property, so GetValueRange can find the limits
				// for ChartFrequencyMin rather than taking its current value.
				return this.GetValueRange(() => this.ChartFrequencyMin);
			}
		}

		#endregion

		#region ChartFrequencyMax

		public double ChartFrequencyMax
		{
			get
			{
				return this.Preferences.ChartFrequencyMax;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.ChartFrequencyMax = v);
			}
		}

		#endregion

		#region ChartFrequencyMaxRange

		public MVVM.ValueRange ChartFrequencyMaxRange
		{
			get
			{
				return this.GetValueRange(() => this.ChartFrequencyMax);
			}
		}

		#endregion

		#region RegisterFormat

		/// <summary>
		/// Gets or sets the register format
		/// </summary>
		/// <value>The register format.</value>
		public DisplayFormat RegisterFormat
		{
			get
			{
				return this.Preferences.RegisterFormat;
			}
			set
			{
				// RegisterFormat and ValueFormat are separate core fields of the same
				// DisplayFormat type, so changing one leaves the other as it was.
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.RegisterFormat = v);
			}
		}

		#endregion

		#region RegisterFormatRange

		/// <summary>
		/// Gets the register format range of the Register Format
		/// </summary>
		/// <value>The register format range.</value>
		public MVVM.ValueRange RegisterFormatRange
		{
			get
			{
				return this.GetValueRange(() => this.RegisterFormat);
			}
		}

		#endregion

		#region ValueFormat

		/// <summary>
		/// Gets or sets the value format
		/// </summary>
		/// <value>The value format.</value>
		public DisplayFormat ValueFormat
		{
			get
			{
				return this.Preferences.ValueFormat;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.ValueFormat = v);
			}
		}

		#endregion

		#region ValueFormatRange

		/// <summary>
		/// Gets the value format range of the Value Format
		/// </summary>
		/// <value>The value format range.</value>
		public MVVM.ValueRange ValueFormatRange
		{
			get
			{
				return this.GetValueRange(() => this.ValueFormat);
			}
		}

		#endregion

		#region RowHeight

		public RowHeightSize RowHeight
		{
			get
			{
				return this.Preferences.RowHeight;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.RowHeight = v);
			}
		}

		#endregion

		#region RowHeightRange

		public MVVM.ValueRange RowHeightRange
		{
			get
			{
				return this.GetValueRange(() => this.RowHeight);
			}
		}

		#endregion

		#region HistoryLines

		/// <summary>
		/// An int with no local bounds check; any limits come only from HistoryLinesRange for the
		/// bound view.
		/// </summary>
		public int HistoryLines
		{
			get
			{
				return this.Preferences.HistoryLines;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.HistoryLines = v);
			}
		}

		#endregion

		#region HistoryLinesRange

		public MVVM.ValueRange HistoryLinesRange
		{
			get
			{
				return this.GetValueRange(() => this.HistoryLines);
			}
		}

		#endregion

        #region FieldNameAlignment

        public NameAlignment FieldNameAlignment
        {
            get
            {
                return this.Preferences.FieldNameAlignment;
            }
            set
            {
                this.RaiseAndSetIfChanged(() => value, v => this.Preferences.FieldNameAlignment = v);
            }
        }

        #endregion

        #region FieldNameAlignmentRange

        public MVVM.ValueRange FieldNameAlignmentRange
        {
            get
            {
                return this.GetValueRange(() => this.FieldNameAlignment);
            }
        }

        #endregion


		#region FUSBSPIBaud

		/// <summary>
		/// Gets or sets FUSB SPI Baud.
		/// </summary>
		/// <value>FUSB SPI Baud.</value>
		/// <remarks>Takes the value in kHz</remarks>
		public double FUSBSPIBaud
		{
			get
			{
				// Core stores a whole number with 1000 per kHz. The cast to double comes before
				// the division so fractions are kept: 400500 stored reads back as 400.5, not 400.
				return (double)this.Preferences.FUSBSPIBaud / 1000;
			}
			set
			{
				// The value is multiplied by 1000 and cast to UInt32, which drops any fraction:
				// 400.5 kHz is stored as 400500, but 400.0004 gives 400000.4, is stored as 400000
				// and reads back as 400. The converted value, not the kHz value, is what gets
				// compared and written.
				this.RaiseAndSetIfChanged(() => (UInt32)(value * 1000), v => this.Preferences.FUSBSPIBaud = v);
			}
		}

		#endregion

		#region AardvarkSPIBaud

		/// <summary>
		/// Gets or sets Aardvark SPI Baud.
		/// </summary>
		/// <value>Aardvark SPI Baud.</value>
		/// <remarks>Takes the value in kHz</remarks>
		public double AardvarkSPIBaud
		{
			get
			{
				return (double)this.Preferences.AardvarkSPIBaud / 1000;
			}
			set
			{
				// Same kHz-to-stored-unit conversion and truncation as FUSBSPIBaud, applied to the
				// Aardvark SPI field.
				this.RaiseAndSetIfChanged(() => (UInt32)(value * 1000), v => this.Preferences.AardvarkSPIBaud = v);
			}
		}

		#endregion

		#region FUSBI2CBaud

		/// <summary>
		/// Gets or sets FUSB I2C Baud.
		/// </summary>
		/// <value>FUSB I2C Baud.</value>
		/// <remarks>Takes the value in kHz</remarks>
		public double FUSBI2CBaud
		{
			get
			{
				return (double)this.Preferences.FUSBI2CBaud / 1000;
			}
			set
			{
				// Same conversion as the SPI baud setters, applied to the FUSB I2C field.
				this.RaiseAndSetIfChanged(() => (UInt32)(value * 1000), v => this.Preferences.FUSBI2CBaud = v);
			}
		}

		#endregion

		#region AardvarkI2CBaud

		/// <summary>
		/// Gets or sets Aardvark I2C Baud.
		/// </summary>
		/// <value>Aardvark I2C Baud.</value>
		/// <remarks>Takes the value in kHz</remarks>
		public double AardvarkI2CBaud
		{
			get
			{
				return (double)this.Preferences.AardvarkI2CBaud / 1000;
			}
			set
			{
				// Same conversion again, applied to the Aardvark I2C field.
				this.RaiseAndSetIfChanged(() => (UInt32)(value * 1000), v => this.Preferences.AardvarkI2CBaud = v);
			}
		}

		#endregion

		#region MergeCommands

		public bool MergeCommands
		{
			get
			{
				return this.Preferences.MergeCommands;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.MergeCommands = v);
			}
		}

		#endregion

		#region Use Transports

		/// <summary>
		/// The four transport flags are independent booleans; this class does not require any one
		/// of them to be set.
		/// </summary>
		public bool UseUSBTransport
		{
			get
			{
				return this.Preferences.UseUSBTransport;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.UseUSBTransport = v);
			}
		}

		public bool UseFUSBTransport
		{
			get
			{
				return this.Preferences.UseFUSBTransport;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.UseFUSBTransport = v);
			}
		}

		public bool UseAardvarkTransport
		{
			get
			{
				return this.Preferences.UseAardvarkTransport;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.UseAardvarkTransport = v);
			}
		}

		public bool UseDriverTransport
		{
			get
			{
				return this.Preferences.UseDriverTransport;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.UseDriverTransport = v);
			}
		}

		#endregion

		#region Aardvark Device Settings

		/// <summary>
		/// Like the other settings, the Aardvark flags only reach core here; nothing in this class
		/// sends them to a device.
		/// </summary>
		public bool AardvarkTargetPower
		{
			get
			{
				return this.Preferences.AardvarkTargetPower;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.AardvarkTargetPower = v);
			}
		}

		public bool AardvarkPullupResistors
		{
			get
			{
				return this.Preferences.AardvarkPullupResistors;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.AardvarkPullupResistors = v);
			}
		}

		#endregion

		#region Port Close Time

		/// <summary>
		/// Stored as uint, so the setter cannot take a negative time; upper limits come only from
		/// XMOSPortCloseTimeRange.
		/// </summary>
		public uint XMOSPortCloseTime
		{
			get
			{
				return this.Preferences.XMOSPortCloseTime;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this.Preferences.XMOSPortCloseTime = v);
			}
		}

		public MVVM.ValueRange XMOSPortCloseTimeRange
		{
			get
			{
				return this.GetValueRange(() => this.XMOSPortCloseTime);
			}
		}
		#endregion

		#endregion
		
		/// <summary>
		/// Raises change notices for both the range and the value, so a bound view reads the limits
		/// and the current close time again.
		/// </summary>
		private void OnXMOSPortCloseTimeRangeChanged()
		{
			this.OnPropertyChanged(() => this.XMOSPortCloseTimeRange);
			this.OnPropertyChanged(() => this.XMOSPortCloseTime);
		}

		#region Restore Defaults

		/// <summary>
		/// Hands off to core and raises no property change from this entity, so a view that shows
		/// file paths must read them again itself.
		/// </summary>
		public void RestoreDefaultFilePaths()
		{
			 this.Preferences.RestoreDefaultFilePaths();
		}
		#endregion

		#region Licensing

		static UserPreferencesEntity()
		{
			// Runs once, before first use of the type. If no licence is granted, Validate throws
			// LicenseException; because it is thrown in a static constructor, it reaches callers
			// as TypeInitializationException and the type stays unusable for the rest of the
			// AppDomain.
			LicenseManager.Validate(typeof(UserPreferencesEntity));
		}

		#endregion
	}
}
