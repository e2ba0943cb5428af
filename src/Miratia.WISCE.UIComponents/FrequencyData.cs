using System;
using System.ComponentModel;

namespace Miratia.WISCE.UIComponents
{
	/// <summary>
	/// Plot a frequency
	/// </summary>
	/// <remarks>
	/// <para>
	/// By setting properties such as <see cref = "Response"/> and <see cref = "ReferenceResponse"/> a
	/// SPL or ERB frequency response can be plotted.
	/// </para>
	/// </remarks>
	/// <example>
	/// <code>
	/// FrequencyData spldata;
	/// 
	/// spldata = new FrequencyData();
	/// 
	/// WISCEChart1.BeginUpdate();
	/// 
	/// spldata.Response = WISCEPluginControl1.BuildFilter("PGA RESPONSE", 1000);
	/// 
	/// WISCEChart1.FilterName = "PGA RESPONSE";
	/// WISCEChart1.DataSource = spldata;
	/// 
	/// WISCEChart1.ChartMax = 30000;
	/// WISCEChart1.ChartMin = 1;
	/// WISCEChart1.MaxY = 12;
	/// WISCEChart1.MinY = -50;
	/// 
	/// WISCEChart1.EndUpdate();
	/// </code>
	/// </example>
	/// <seealso cref = "WISCEChart"/>
	[LicenseProvider(typeof(ControlLicenseProvider))]
	public class FrequencyData : BaseData
	{
		/// <summary>
		/// Width in samples of the unit impulse used when Response is not set.
		/// </summary>
		private double m_ImpulseSize;
		/// <summary>
		/// Response values in order of increasing frequency; WISCEChart spaces them logarithmically
		/// between its ChartMin and ChartMax.
		/// </summary>
		private double[] m_Response;
		/// <summary>
		/// Drawn only when it has exactly as many entries as Response; otherwise it is silently
		/// ignored.
		/// </summary>
		private double[] m_ReferenceResponse;
		private double m_Max;

		/// <summary>
		/// Same per-type licence check as BaseData; it runs once, before first use of
		/// FrequencyData.
		/// </summary>
		static FrequencyData()
		{
			LicenseManager.Validate(typeof(FrequencyData));
		}

		/// <summary>
		/// </summary>
		public FrequencyData()
		{
		}

		/// <summary>
		/// Width in samples of the unit impulse used to calculate the response when <see cref = "Response"/> is not set.
		/// </summary>
		/// <example>
		/// <code>
		/// int i;
		/// double freq;
		/// double[] plotvalues;
		/// double[] resvalues;
		/// 
		/// plotvalues = new double[5000];
		/// for (i = 0; i &lt; plotvalues.Length; i++)
		/// {
		/// 	freq = (20000 - 20)* i / plotvalues.Length + 20;
		/// 	resvalues = WISCEPluginControl1.GetResponse("JED PLAYBACK", freq);
		/// 	plotvalues[i] = resvalues[3];
		/// }
		/// 
		/// JedData = new FrequencyData();
		/// 
		/// JedData.Response = plotvalues;
		/// JedData.ReferenceResponse = null;
		/// </code>
		/// </example>
		public double ImpulseSize
		{
			get
			{
				return (m_ImpulseSize);
			}
		}
		/// <summary>
		/// Array of values representing the power response of the device.
		/// </summary>
		/// <example>
		/// <code>
		/// int i;
		/// double freq;
		/// double[] plotvalues;
		/// double[] resvalues;
		/// 
		/// plotvalues = new double[5000];
		/// for (i = 0; i &lt; plotvalues.Length; i++)
		/// {
		/// 	freq = (20000 - 20)* i / plotvalues.Length + 20;
		/// 	resvalues = WISCEPluginControl1.GetResponse("JED PLAYBACK", freq);
		/// 	plotvalues[i] = resvalues[3];
		/// }
		/// 
		/// JedData = new FrequencyData();
		/// 
		/// JedData.Response = plotvalues;
		/// JedData.ReferenceResponse = null;
		/// </code>
		/// </example>
		public double[] Response
		{
		  get
		  {
			return (m_Response);
		  }
		  set
		  {
		  	m_Response = value;
		  	OnUpdate();
		  }
		}
		/// <summary>
		/// Optional array of values to be used as a reference response to Response.
		/// </summary>
		/// <remarks>
		/// Useful when plotting the difference between a filter and a reference response.
		/// </remarks>
		/// <example>
		/// <code>
		/// int i;
		/// double freq;
		/// double[] plotvalues1;
		/// double[] refvalues1;
		/// double[] spl;
		/// 
		/// plotvalues1 = new double[5000];
		/// refvalues1 = new double[5000];
		/// for (i = 0; i &lt; plotvalues1.Length; i++)
		/// {
		/// 	freq = 20 * (double) Math.Pow(10,(float) i / plotvalues1.Length * 3);
		/// 	spl = WISCEPluginControl1.GetResponse("Reverb - C - f22k",freq);
		/// 	plotvalues1[i] = spl[3];
		/// 	spl = WISCEPluginControl1.GetResponse("Reverb - C - f2k",freq);
		/// 	refvalues1[i] = spl[3];
		/// }
		/// 
		/// ReverbData = new FrequencyData();
		/// ReverbData.Response = plotvalues1;
		/// ReverbData.ReferenceResponse = refvalues1;
		/// </code>
		/// </example>
		public double[] ReferenceResponse
		{
			get
			{
				return (m_ReferenceResponse);
			}
			set
			{
				m_ReferenceResponse = value;
				OnUpdate();
			}
		}
		/// <summary>
		/// Maximim absolute value of Response[] and ReferenceResponse[] arrays.
		/// </summary>
		/// <remarks>
		/// May be changed if the plot is not displaying correctly.
		/// </remarks>
		public double Max
		{
			get
			{
				return (m_Max);
			}
		  set
		  {
		  	m_Max = value;
		  	OnUpdate();
		  }
		}
	}
}
