/*
 * Shows the measured-response wizard over one MeasurementState: recording (microphone) calibration,
 * speaker calibration, the measurement setup and its start, in the order the pages name. The speaker
 * and microphone are the endpoints of the stand-in sound device; both the calibration and the start
 * run the measurement once the page that asked for it is showing. A finished wizard leaves the
 * measured response, which the speaker's filter holds, among the filters the commands share.
 */
using System.Windows.Forms;
using Miratia.WISCE.Stubs.Audio;
using Miratia.WISCE.UI.Views.MeasuredResponse;
using Wizard.UI;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    public class ShowMeasurementWizardCommand : UICommandBase
    {
        protected override void Execute()
        {
            SimulatedSpeaker speaker = new SimulatedSpeaker();
            MeasurementState state = new MeasurementState { Speaker = speaker, Microphone = new SimulatedMicrophone(speaker) };
            using (WizardSheet sheet = new WizardSheet(() => new RecordingCalibration(state), () => new SpeakerCalibration(state),
                () => new MeasurementSetup(state), () => new MeasurementStart(state)) { Text = "Measured response" })
            {
                state.BeginSetup = state.BeginMethod = () => sheet.BeginInvoke(new MethodInvoker(state.Measure));
                if (sheet.ShowDialog(Owner as IWin32Window) == DialogResult.Yes)
                    Miratia.WISCE.Filters.FilterSet.Default.AddFilter(speaker);
            }
        }
    }
}
