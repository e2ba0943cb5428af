using System;
using System.ComponentModel;

namespace Miratia.WISCE.UIComponents
{
	/// <summary>
	/// Base class of the data objects used to specify what <see cref="WISCEChart">WISCEChart</see> plots.
	/// </summary>
	[LicenseProvider(typeof(ControlLicenseProvider))]
	public class BaseData
	{
		/// <summary>
		/// Event fired when data has changed.
		/// </summary>
		public event UpdateHandler Update;
		/// <summary>
		/// Delegate function prototype
		/// </summary>
		public delegate void UpdateHandler();

		/// <summary>
		/// Runs before any derived type's static constructor completes, so every data type is
		/// checked against this base licence as well as its own.
		/// </summary>
		static BaseData()
		{
			LicenseManager.Validate(typeof(BaseData));
		}

		/// <summary>
		/// Internal so that only data types in this assembly can derive from BaseData and be passed
		/// to WISCEChart.
		/// </summary>
		internal BaseData()
		{		
		}

		/// <summary>
		/// Called to fire Update event
		/// </summary>
		protected virtual void OnUpdate()
		{
			// Copy the delegate to a local first, so a handler removed on another thread between
			// the null test and the call cannot cause a NullReferenceException.
			UpdateHandler handler = Update;
			if (handler != null)
				handler();
		}
	}
}
