/*
 * Loads one file, chosen by the user or passed in, and adds the resulting filter or signal to the
 * shared State, or applies a register or command file to the current system's device. The parameterless Invoke shows an open-file dialog and forwards the chosen name to
 * Invoke(string), which stores it and starts the base asynchronous run that ends in Execute.
 * Execute picks a loader by file extension: .eqfir builds an FIR filter, .frf builds a filter and
 * configures it through ConfigureFRFCommand, .act and .wav files are loaded as active signals, and
 * any other file is loaded onto the current device as a register or command file; a failure is
 * shown when the command completes.
 * Progress events from every loader are forwarded through OnForwarding.
 */
using System;
using System.Windows.Forms;
using Miratia.WISCE.Filters;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Commands;
using Miratia.Wisce.UI.Desktop;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    /// <summary>
    /// Command to load a file.
    /// </summary>
    public class LoadFileCommand : UIAsyncCommand
    {
        #region Variables
        /// <summary>
        /// The name of the file to be loaded.
        /// </summary>
        private string fileName;

        /// <summary>
        /// The failure of a register or command file, shown when the command completes.
        /// </summary>
        private string failure;
        #endregion Variables

        #region Functions
        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Invoke()
        {
            // The first entry lists every supported type but matches *.*, so any file can be
            // picked. Files ending in .act or .wav reach the active-signal branch, any unlisted
            // extension the register and command file branch.
            string filter = "All Supported Types (*.act,*.eqfir,*.frf,*.txt,*.wav)|*.*|" +
                "Register and Command Files (*.txt)|*.txt|" +
                "WISCE Active Signal (*.act)|*.act|WISCE Equalisation Filter (*.eqfir)|*.eqfir|" +
                "WISCE FRF (*.frf)|*.frf|Wave Format Data (*.wav)|*.wav|All Files|*.*";

            if (this.Dialog("OFD", filter) == DialogResult.OK)
            {
                this.Invoke(this.Dialog()["FileName"]);
            }
        }

        /// <summary>
        /// Executes the command on the specified file.
        /// </summary>
        public void Invoke(string fileName)
        {
            this.fileName = fileName;
            base.Invoke();
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override void Execute()
        {
            // Check file exists
            if (!System.IO.File.Exists(this.fileName))
            {
                // A missing file ends the command silently, with no message and no progress
                // report.
                return;
            }

            // Lowercasing makes the match case-insensitive, so DATA.FRF goes to the .frf branch.
            switch (System.IO.Path.GetExtension(this.fileName).ToLower())
            {
                case ".eqfir":
                    this.RaiseExecutionPosition("Loading EQFIR...");
                    // The FIR filter takes its sample rate (Fs) from the filter that State holds
                    // for the current system's active signal.
                    Filters.FIRFilter firFilter = new Filters.FIRFilter(this.State.GetFilter(this.CurrentSystem.ActiveSignal).Fs, false);
                    firFilter.ExecutionUpdated += this.OnForwarding;
                    firFilter.Load(this.fileName);
                    this.State.AddFilter(firFilter);
                    break;
                case ".frf":
                    Configuration configuration = this.State.GetConfigurationFor<DevicesConfiguration>();
                    Filter frfFilter = new Filter();
                    // The same order, 750, is then passed into the FRFFilterState, so the filter
                    // and its state are built with matching orders.
                    frfFilter.FilterOrder = 750;
                    frfFilter.Load(this.fileName);
                    frfFilter.ProcessingState = new FRFFilterState(configuration.SystemSampleRate, configuration.FrequencyDomainMaximum, frfFilter.FilterOrder);
                    frfFilter.ExecutionUpdated += this.OnForwarding;
                    // The nested command shares this filter and its state. Both its progress and
                    // the filter's own events reach this command's listeners through OnForwarding.
                    ConfigureFRFCommand configureCommand = new ConfigureFRFCommand();
                    configureCommand.FRFFilter = frfFilter;
                    // The cast is needed because ProcessingState is held under a more general
                    // type. The value is the FRFFilterState created just above.
                    configureCommand.State = (FRFFilterState)frfFilter.ProcessingState;
                    configureCommand.ExecutionUpdated += this.OnForwarding;
                    configureCommand.Invoke();
                    this.State.AddFilter(frfFilter);
                    break;
                case ".act":
                case ".wav":
                    this.RaiseExecutionPosition("Loading Active Signal...");
                    Sounds.ActiveSignal activeSoundScript = new Sounds.ActiveSignal();
                    activeSoundScript.ExecutionUpdated += this.OnForwarding;
                    activeSoundScript.Load(this.fileName);
                    this.State.AddSoundScript(activeSoundScript);
                    break;
                default:
                    this.RaiseExecutionPosition("Loading File...");
                    this.failure = null;
                    WM_RESULT result = this.CurrentSystem.WMSystem.LoadFile(this.fileName);
                    if (result == WM_RESULT.WMR_BAD_FILE_FORMAT || result == WM_RESULT.WMR_INVALID_COMMAND || result == WM_RESULT.WMR_UNSUPPORTED)
                        this.failure = string.Format(Views.Properties.Resources.LoadFileFormatError, this.fileName, result);
                    else if (result != WM_RESULT.WMR_SUCCESS)
                        this.failure = string.Format(Views.Properties.Resources.LoadFileNotValid, this.fileName, result);
                    break;
            }
        }

        protected override void OnRunCompleted(UICommandCompletedEventArgs e)
        {
            if (this.failure != null)
                MessageBox.Show(this.failure, "Load File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            base.OnRunCompleted(e);
        }
        #endregion
    }
}
