/*
 * Toggles the hardware link. When connected, it closes the hardware. Otherwise it shows a
 * connection dialog bound to the same hardware object and calls Connect only if the user confirms
 * with OK, so cancelling leaves the hardware unconnected.
 */
using System.Windows.Forms;
using Miratia.WISCE.UI.Views.PopUps;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    /// <summary>
    /// Command to toggle WISCE connection.
    /// </summary>
    public class ConnectSystemCommand : UICommandBase
    {
        #region Functions

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override void Execute()
        {
            if (this.Connected)
            {
                this.Hardware.Close();
            }
            else
            {
                WISCEBridgeConnectionForm connection = new WISCEBridgeConnectionForm();
                connection.Hardware = this.Hardware;
                if (connection.ShowDialog() == DialogResult.OK)
                {
                    this.Hardware.Connect();
                }
            }
        }
        #endregion Functions
    }
}
