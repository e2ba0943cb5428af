/*
 * Prepares a filter handed in by the caller for frequency-response processing and then processes
 * it, as one asynchronous command. A caller such as the file loader sets FRFFilter and State, then
 * invokes the command. Execute binds the state to the filter, rewrites the filter's configuration
 * for equalisation, runs Process and reports progress at 10, 70 and 100. State.ProcessCompleted is
 * cleared first and set again only after Process returns, so the shared state shows whether this
 * run got through processing.
 */
using System;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.Filters;
using Miratia.Wisce.UI.Desktop;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    /// <summary>
    /// Command to configure FRF settings.
    /// </summary>
    public class ConfigureFRFCommand : UIAsyncCommand
    {
        #region Variables
        /// <summary>
        /// The FRF filter being edited.
        /// </summary>
        private Filter frfFilter = null;

        /// <summary>
        /// FRF filter state.
        /// </summary>
        private FRFFilterState state = null;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the FRF filter to be processed.
        /// </summary>
        public Filter FRFFilter
        {
            // The getters are private, so outside code can only hand values in. Both this property
            // and State must be set before the command runs, because Execute dereferences them
            // without a null check.
            private get { return this.frfFilter; }
            set { this.frfFilter = value; }
        }

        /// <summary>
        /// Gets or sets the processing state.
        /// </summary>
        public FRFFilterState State
        {
            private get { return this.state; }
            set { this.state = value; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Creates an instance of ConfigureFRFCommand.
        /// </summary>
        public ConfigureFRFCommand() { }
        #endregion

        #region Functions

        /// <summary>
        /// The command runs on the filter and state its caller (the file loader) hands in; with
        /// nothing handed in, as from a menu, it can't run.
        /// </summary>
        public override void Refresh()
        {
            CanExecute = frfFilter != null && state != null;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override void Execute()
        {
            this.RaiseExecutionPosition("Configuring FRF...");

            // Make sure we're not marked as process complete
            state.ProcessCompleted = false;

            // Process the FRF in the file and create an FRF filter
            frfFilter.ProcessingState = state;
            // The configuration is read, edited and then assigned back below. The edits turn on
            // equaliser mode, gentle filtering and both band-limit frequencies, and set output
            // attenuation to zero.
            Filter.FilterConfiguration config = frfFilter.Configuration;
            config.Epsilon = frfFilter.Configuration.Epsilon;
            config.UseGentleFilter = true;
            config.ExtrapolationNormalised = frfFilter.Configuration.ExtrapolationNormalised;
            // The convolution length comes from the shared state, not from the filter, so whoever
            // builds the state decides the length used here.
            config.ConvolutionLength = state.FilterLength;
            config.OutputAttenuationDB = 0.0f;
            config.Equaliser = true;
            config.DisableBandLimiting = false;
            config.LowPassFrequencyIsSet = true;
            config.HighPassFrequencyIsSet = true;

            // Assigning the edited configuration back through the property makes the changes reach
            // the filter even if the getter handed out a copy.
            frfFilter.Configuration = config;

            string progressText = "Generating filter functions... ";
            Action<int> reportProgress = (progress) =>
                {
                    this.RaiseExecutionPosition(progress, progressText);
                };
            // Progress 10 is reported before Process is called, and the next report (70) comes
            // only after Process returns.
            reportProgress(10);

            // Process the filter
            frfFilter.Process(false, false, false);

            // Set the new filter as the FRF filter
            this.RaiseExecutionPosition(70, "Setting FRF...");
            // This is reached only if Process returns without throwing. An exception leaves the
            // flag false, as it was cleared at the start.
            state.ProcessCompleted = true;

            // Finished!
            this.RaiseExecutionPosition(100);
        }
        #endregion Functions
    }
}
