/*
 * Soft-resets a DSP core as an asynchronous UI command. The core comes from the constructor or,
 * failing that, from the command's Owner, else it is the current device's first DSP core. Execute
 * shows a wait cursor for the length of the reset call.
 */
using System;
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.Core;
using Miratia.WISCE.Plugins;
using System.Windows.Forms;
namespace Miratia.WISCE.UI.Views.Commands
{
    public class DSPSoftResetCommand : UIAsyncCommand
    {
        #region Private Fields

        private const int _numRead = -1;
        private Miratia.WISCE.Common.ICore.IDSPCore2 _core;

        #endregion
        #region Constructors

        /// <summary>
        /// With this constructor no core is stored, so Execute finds an IDSPCore2 in Owner or takes
        /// the current device's core.
        /// </summary>
        public DSPSoftResetCommand()
        {
        }
        public DSPSoftResetCommand(Miratia.WISCE.Common.ICore.IDSPCore2 dspCore)
        {
            _core = dspCore;
        }

        #endregion
        #region Private Properties

        private Miratia.WISCE.Common.ICore.IDSPCore2 Core
        {
            get { return _core; }
            set { _core = value; }
        }

        #endregion
        #region Protected Methods

        public override void Refresh()
        {
            CanExecute = (_core ?? Owner as Miratia.WISCE.Common.ICore.IDSPCore2 ?? CurrentCore) != null;
        }

		protected override void Execute()
        {
            // An injected core takes precedence; Owner is only cast when none was passed, and a
            // failed cast (the main window) falls back to the current device's core.
            var core = _core ?? Owner as Miratia.WISCE.Common.ICore.IDSPCore2 ?? CurrentCore;


            // With no core from either source the command fails here instead of attempting a
            // reset.
            if (core == null)
            {
                throw new InvalidCastException("The owner object is not castable to IDSPCore2.");
            }

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                core.SoftReset();
            }
            catch (Exception ex)
            {

                // Restores the default cursor before rethrowing, so a failed reset does not leave
                // the wait cursor showing.
                Cursor.Current = Cursors.Default;
                throw ex;
            }
            Cursor.Current = Cursors.Default;
        }

        #endregion
    }
}
