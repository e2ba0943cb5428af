using Miratia.WISCE.Common.ServerReference;

namespace Miratia.WISCE.MVVM.Services
{
    /// <summary>
    /// The control interface of a system reached through a remote WISCE server.
    /// </summary>
    public class ControlInterface
    {
        public WISCEServerConnange Connection { get; set; }
    }
}
