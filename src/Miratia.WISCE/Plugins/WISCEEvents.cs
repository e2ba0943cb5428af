using System;

namespace Miratia.WISCE.Plugins
{
    /// <summary>
    /// An event the WISCE host sends to plug-ins (ready, closing, reset, refresh, firmware, file load, devices).
    /// </summary>
    public class WISCEEventArgs : EventArgs
    {
        public WISCEEventArgs(string message, object data)
        {
            Message = message;
            Data = data;
        }

        public string Message { get; private set; }
        public object Data { get; private set; }
    }

    public delegate void WISCEEventHandler(object sender, WISCEEventArgs e);
}
