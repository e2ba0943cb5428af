namespace Miratia.Wisce.UI.Desktop
{
	public class EqFilterBandDataChangedAction : FilterAction
	{
		public EqFilterBandDataChangedAction( EqFilterState filter ) : base( filter ) { }
	}

	public class FRFCommandFFTDataChangedAction : FilterAction
	{
		public FRFCommandFFTDataChangedAction( FRFFilterState filter ) : base( filter ) { }
	}

	public class FRFPostProcessingDataChangedAction : FilterAction
	{
		public FRFPostProcessingDataChangedAction( FRFFilterState filter ) : base( filter ) { }
	}

	public class FRFEQBitsDataChangedAction : FilterAction
	{
		public FRFEQBitsDataChangedAction( FRFFilterState filter ) : base( filter ) { }
	}

	public class FRFAntiBitsDataChangedAction : FilterAction
	{
		public FRFAntiBitsDataChangedAction( FRFFilterState filter ) : base( filter ) { }
	}
}
