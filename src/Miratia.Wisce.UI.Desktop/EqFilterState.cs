namespace Miratia.Wisce.UI.Desktop
{
	/// <summary>
	/// The values of an EQ: its type and shape, and per band the gain in dB, the centre frequency
	/// and the bandwidth in Hz.
	/// </summary>
	public class EqFilterState : FilterState
	{
		private int eqType;
		private int type;
		private double[] gains;
		private double[] frequencies;
		private double[] bandwidths;

		public int EqType
		{
			get { return eqType; }
			set { eqType = value; OnPropertyChanged( "EqType" ); }
		}

		public int Type
		{
			get { return type; }
			set { type = value; OnPropertyChanged( "Type" ); }
		}

		public double[] Gains
		{
			get { return gains; }
			set { gains = value; OnPropertyChanged( "Gains" ); }
		}

		public double[] Frequencies
		{
			get { return frequencies; }
			set { frequencies = value; OnPropertyChanged( "Frequencies" ); }
		}

		public double[] Bandwidths
		{
			get { return bandwidths; }
			set { bandwidths = value; OnPropertyChanged( "Bandwidths" ); }
		}
	}
}
