using System;
using System.ComponentModel;

namespace Miratia.WISCE.UIComponents
{
	/// <summary>
	/// Plot an amplitude (level) calculated by a function.
	/// </summary>
	/// <remarks>
	/// <para>
	/// AmplitudeData allows an amplitude function requiring only an input level to be plotted, 
	/// for example distortion/noise or dynamic range. The function is sampled at intervals
	/// between the two maximum and minimum input levels supplied and the resulting datapoints
	/// are joined with lines.
	/// </para>
	/// </remarks>
	/// <example>
	/// <code>
	/// AmplitudeData data;
	/// 
	/// data = new AmplitudeData();
	/// 
	/// data.MinGain = 28;
	/// data.MaxGain = 20;
	/// 
	/// data.KneeInputLevel = -76;
	/// data.KneeOutputLevel = -20.5;
	/// 
	/// data.Knee2OutputEnabled = true;
	/// 
	/// data.Knee2InputLevel = -85;
	/// data.Knee2OutputLevel = -20.5;
	/// 
	/// WISCEChart1.ChartMax = 0;
	/// WISCEChart1.ChartMin = -120;
	/// WISCEChart1.MaxY = 130;
	/// WISCEChart1.MinY = -10;
	/// 
	/// WISCEChart1.DataSource = data;
	/// </code>
	/// </example>
	[LicenseProvider(typeof(ControlLicenseProvider))]
	public sealed class AmplitudeData : BaseData
	{
		// Default (reasonable) values to make designer easier to use */
		private const int DefaultGraphPoints = 1201;

		/// <summary>
		/// Per-point output levels in dB, one for each input level sampled between GraphMin and
		/// GraphMax.
		/// </summary>
		private double[] m_OutputLevels;
		/// <summary>
		/// Gain limit as the input level approaches negative infinity; see MaxGain for how it
		/// relates to MinGain.
		/// </summary>
		private int m_MaxGain;
		private int m_MinGain;
		/// <summary>
		/// Replaces MinGain while NoiseGateEnabled is set.
		/// </summary>
		private int m_NgMinGain;
		private bool m_NoiseGateEnabled;
		/// <summary>
		/// When false, the second curve section set by the Knee2 fields takes no part in the curve.
		/// </summary>
		private bool m_Knee2OutputEnabled;
		private double m_KneeInputLevel;
		private double m_KneeOutputLevel;
		private double m_Knee2InputLevel;
		private double m_Knee2OutputLevel;
		/// <summary>
		/// Ceiling for the second curve section: the curve levels off here instead of continuing to
		/// fall.
		/// </summary>
		private double m_Knee2TopLevel;
		
		/// <summary>
		/// Validation runs once per AppDomain, before the first instance or static member is used,
		/// so a licence failure surfaces as a TypeInitializationException on first use.
		/// </summary>
		static AmplitudeData()
		{
			LicenseManager.Validate(typeof(AmplitudeData));
		}

		/// <summary>
		/// </summary>
		public AmplitudeData()
		{
			CalculateOutputLevels();
		}

		/// <summary>
		/// Recalculates the output levels before telling the chart that the data has changed.
		/// </summary>
		protected override void OnUpdate()
		{
			CalculateOutputLevels();
			base.OnUpdate();
		}

		/// <summary>
		/// Samples the curve: flat at KneeOutputLevel above the knee; with Knee2 on, a line from the
		/// second knee up to the knee and, below the second knee, a unity-slope fall capped at
		/// knee2TopLevel; the gain (output - input) is then kept between MaxGain and MinGain
		/// (NgMinGain while the noise gate is on).
		/// </summary>
		private void CalculateOutputLevels()
		{
			double[] levels = new double[GraphPoints];
			int minGain = m_NoiseGateEnabled ? m_NgMinGain : m_MinGain;
			for (int i = 0; i < levels.Length; i++)
			{
				double input = GraphMin + (double)(GraphMax - GraphMin) * i / Math.Max(levels.Length - 1, 1);
				double output = m_KneeOutputLevel;
				if (m_Knee2OutputEnabled && input < m_Knee2InputLevel)
					output = Math.Min(m_Knee2OutputLevel + input - m_Knee2InputLevel, m_Knee2TopLevel);
				else if (m_Knee2OutputEnabled && input < m_KneeInputLevel)
					output = m_Knee2OutputLevel + (input - m_Knee2InputLevel) * (m_KneeOutputLevel - m_Knee2OutputLevel) / (m_KneeInputLevel - m_Knee2InputLevel);
				double gain = Math.Max(Math.Min(output - input, Math.Max(minGain, m_MaxGain)), Math.Min(minGain, m_MaxGain));
				levels[i] = input + gain;
			}
			m_OutputLevels = levels;
		}
		
		/// <summary>
		/// Smallest value of the output level to draw
		/// </summary>
		public int GraphMin
		{
			get
			{
				return (-120);
			}
		}
		/// <summary>
		/// Highest value of the output level to draw
		/// </summary>
		public int GraphMax
		{
			get
			{
				return (0);
			}
		}
		/// <summary>
		/// Number of points for which to calculate the output level
		/// </summary>
		/// <remarks>
		/// The more points that are calculated the higher the resoltion of the graph.
		/// </remarks>
		public int GraphPoints
		{
			get
			{
				return (DefaultGraphPoints);
			}
		}

		#region additional data for calculation
		/// <summary>
		/// Level of the signal, in dB, calculated by the AmplitudeData object.
		/// </summary>
		public double[] OutputLevels
		{
		  get
		  {
			return (m_OutputLevels);
		  }
		  
		}
		/// <summary>
		/// Maximum value of Gain as the Input Level approaches Negative Infinity
		/// </summary>
		/// <remarks>
		/// This can be greater than <see cref = "MinGain"/> to create a normal expansion curve, less than <see cref = "MinGain"/> for a reverse expansion or equal for a graph with a linear portion.
		/// </remarks>
		public int MaxGain
		{
			get
			{
				return (m_MaxGain);
			}
			set
			{
				m_MaxGain = value;
				OnUpdate();
			}
		}
		/// <summary>
		/// Value of Gain as Input Level approaches Zero.
		/// </summary>
		/// <remarks>
		/// This generally reflects the level of the DAC that will be used as the output, and so is usually negative.
		/// </remarks>
		public int MinGain
		{
			get
			{
				return (m_MinGain);
			}
			set
			{
				m_MinGain = value;
				OnUpdate();
			}
		}
		/// <summary>
		/// NoiseGate Value of MinGain when NoiseGate is enabled.
		/// </summary>
		/// <remarks>
		/// This allows you to set what the Gain of the signal will be when the Noise Gate is turned on.  Unless you are implementing your own noise gate functionality independently to the amplitude curve it should be set low enough to ensure the output signal is muted.  Be aware, the Gate may never be turned on, and the Noise Gate Gain may always need to be set.
		/// </remarks>
		public int NgMinGain
		{
			get
			{
				return (m_NgMinGain);
			}
			set
			{
				m_NgMinGain = value;
				OnUpdate();
			}
		}
		/// <summary>
		/// Indicates if the Noise Gate is is turned on or off
		/// </summary>
		public bool NoiseGateEnabled
		{
			get
			{
				return (m_NoiseGateEnabled);
			}
			set
			{
				m_NoiseGateEnabled = value;
				OnUpdate();
			}
		}
		/// <summary>
		/// Indicates if the second section of the amplitude curve is turned on or off
		/// </summary>
		public bool Knee2OutputEnabled
		{
			get
			{
				return (m_Knee2OutputEnabled);
			}
			set
			{
				m_Knee2OutputEnabled = value;
				OnUpdate();
			}
		}
		/// <summary>
		/// Level at which the curve changes from constant (minimum) output level to the first section of curve.
		/// </summary>
		/// <remarks>
		/// This sets the point at which the curve changes from a flat lined output level to the first section of the curve.  This should generally be the -18dB value of whatever programme material the device is being set up for.  The value is dependant on whether the device is up to managed headroom (such as an Integrated I/O) or references full scale (such as converters)
		/// </remarks>
		public double KneeInputLevel
		{
			get
			{
				return (m_KneeInputLevel);
			}
			set
			{
				m_KneeInputLevel = value;
				OnUpdate();
			}
		}
		/// <summary>
		/// Output level at which the curve changes from constant (minimum) output level to the first section of curve.
		/// </summary>
		/// <remarks>
		/// This sets the point at which the curve changes from a flat lined output level to the first section of the curve.  This should generally match the maximum output level of the Line Outputs it is set up for as this section of the curve should be flat.
		/// </remarks>
		public double KneeOutputLevel
		{
			get
			{
				return (m_KneeOutputLevel);
			}
			set
			{
				m_KneeOutputLevel = value;
				OnUpdate();
			}
		}
		/// <summary>
		/// Level of Input Signal at which the curve changes from first section to second section.
		/// </summary>
		/// <remarks>
		/// This sets the point at which the curve changes from the first section to the second section.  This value depends on what noise floor factor your converters or Line Outputs have.  For Integrated I/O devices where noise floor was produced as a factor against the I/O Level (-18dBFS) a base level of -80dB below -18dBFS (-98dB) is often used.  This level allows for a background noise noise floor sufficient to support the -80dB background noise produced for full scale.  Where a noise floor is not osprecified the manufacturer noise or dynamic range specifications can be used.
		/// </remarks>
		public double Knee2InputLevel
		{
			get
			{
				return (m_Knee2InputLevel);
			}
			set
			{
				m_Knee2InputLevel = value;
				OnUpdate();
			}
		}
		/// <summary>
		/// Output level at which the curve changes from first section to second section.
		/// </summary>
		/// <remarks>
		/// With the 'Knee2InputLevel' this sets the point at which the curve changes from one section to the other.  Generally this is a safety margin (often 6dB) above Knee2InputLevel providing a buffer between the curve sass and the end of the first section.
		/// </remarks>
		public double Knee2OutputLevel
		{
			get
			{
				return (m_Knee2OutputLevel);
			}
			set
			{
				m_Knee2OutputLevel = value;
				OnUpdate();
			}
		}
		/// <summary>
		/// Output level limit for second section of curve
		/// </summary>
		/// <remarks>
		/// If this value is reached by the curve, instead of falling as quickly as it would, it will level off at this level until the input level increases.
		/// </remarks>
		public double knee2TopLevel
		{
			get
			{
				return (m_Knee2TopLevel);
			}
			set
			{
				m_Knee2TopLevel = value;
				OnUpdate();
			}
		}
		#endregion
	}
}
