using System;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop
{
	/// <summary>
	/// Lists a filter's coefficients, one per line.
	/// </summary>
	public class CoefficientDisplay : UserControl
	{
		private ListBox list = new ListBox();
		private double[] coefficients;

		public CoefficientDisplay()
		{
			list.Dock = DockStyle.Fill;
			Controls.Add( list );
		}

		public double[] Coefficients
		{
			get { return coefficients; }
			set
			{
				coefficients = value;
				list.Items.Clear();
				if( value != null )
					foreach( double c in value )
						list.Items.Add( c.ToString( "G6" ) );
			}
		}
	}

	/// <summary>
	/// The coefficient display of the FRF filter view.
	/// </summary>
	public class FRFCoefficientDisplay : CoefficientDisplay
	{
	}

	public enum TrackBarOrientation
	{
		Top,
		Bottom
	}

	/// <summary>
	/// A track bar over a range of doubles, in steps of one hundredth.
	/// </summary>
	public class DoubleTrackbar : TrackBar
	{
		private const double Scale = 100.0;
		private double tickFrequencyOffset;
		private int tickDensity = 1;

		public double MaxValue
		{
			get { return Maximum / Scale; }
			set { Maximum = (int)Math.Round( value * Scale ); TickDensity = tickDensity; }
		}

		public double MinValue
		{
			get { return Minimum / Scale; }
			set { Minimum = (int)Math.Round( value * Scale ); TickDensity = tickDensity; }
		}

		public new double Value
		{
			get { return base.Value / Scale; }
			set { base.Value = Math.Max( Minimum, Math.Min( Maximum, (int)Math.Round( value * Scale ) ) ); }
		}

		public double TickFrequencyOffset
		{
			get { return tickFrequencyOffset; }
			set { tickFrequencyOffset = value; }
		}

		public int TickDensity
		{
			get { return tickDensity; }
			set { tickDensity = Math.Max( 1, value ); TickFrequency = Math.Max( 1, ( Maximum - Minimum ) / tickDensity ); }
		}

		public new TrackBarOrientation Orientation
		{
			get { return TickStyle == TickStyle.TopLeft ? TrackBarOrientation.Top : TrackBarOrientation.Bottom; }
			set { TickStyle = value == TrackBarOrientation.Top ? TickStyle.TopLeft : TickStyle.BottomRight; }
		}
	}
}
