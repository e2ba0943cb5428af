/*
 * Detects attached devices by connecting the hardware inside an asynchronous command, then raises
 * a DevicesUpdate completion. Both Invoke overloads record the target system in System (by default
 * the application's current system) before calling the base Invoke, which leads to Execute. Execute
 * brackets the Connect call with progress reports at 25 and 75.
 */
using System;
using Miratia.WISCE.Entities;
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.Views;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    /// <summary>
    /// Command to detect devices in use.
    /// </summary>
    public class DetectDevicesCommand : UIAsyncCommand
    {
        #region Properties
        /// <summary>
        /// Gets or sets the system for this command.
        /// </summary>
        protected SystemEntity System { get; set; }

        #endregion Properties

        #region Functions
        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Invoke()
        {
            this.Invoke(this.CurrentSystem);
        }

        /// <summary>
        /// Executes the command for the specified system.
        /// </summary>
        public void Invoke(SystemEntity system)
        {
            this.System = system;
            base.Invoke();
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override void Execute()
        {
            this.RaiseExecutionPosition("Detecting devices...", 25);
            this.System.WMSystem.Connect();
            this.RaiseExecutionPosition("Detecting devices...", 75);

            // The predicate returns true for every system, so the DevicesUpdate completion is not
            // narrowed to any one system.
            Func<SystemEntity, bool> predicate = (currentSystem) =>
            {
                return true;
            };

            this.RaiseExecutionCompleted("DevicesUpdate", predicate);
        }
        #endregion Functions
    }
}
