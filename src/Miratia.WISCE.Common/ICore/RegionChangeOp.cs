using System;

using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Common.ICore
{
    /// <summary>
    /// Enum to identify the different region change operations that may occur.
    /// </summary>
    public enum RegionChangeOp
	{
        ValueChange,
        Read,
        Write,
        BlockRead,
        BlockWrite,
        Reset,
        Wake,
        ConnectionChange,
        FeaturesAdded,
        FeaturesRemoved,
        ClockingChanged
	}
}
