using System.Collections.Generic;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Plugins
{
    /// <summary>
    /// A plug-in that writes blocks of coefficient registers on its device.
    /// </summary>
    public interface ICoefficientOperations
    {
        CoefficientSettings GetCoefficientSettings();
    }

    /// <summary>
    /// The coefficient register blocks a plug-in writes.
    /// </summary>
    public class CoefficientSettings
    {
        public List<CoefficientRegister> MemoryBlocks { get; set; }
    }
}
