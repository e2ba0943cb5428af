using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Filters;
using Miratia.WISCE.Stubs.Audio;
using Miratia.WISCE.UI;
using Miratia.WISCE.UI.Views.MeasuredResponse;
using Miratia.WISCE.UI.WISCE.Commands;
using Wizard.UI;
using Xunit;

namespace Miratia.WISCE.Tests.UI
{
    public class MeasuredResponseTests
    {
        static MeasurementState State()
        {
            SimulatedSpeaker speaker = new SimulatedSpeaker();
            return new MeasurementState { Speaker = speaker, Microphone = new SimulatedMicrophone(speaker) };
        }

        static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            return default(T);
        }

        [Fact]
        public void TheMeasurementWizardRunsItsPagesFromItsCommand()
        {
            var seen = new List<string>();
            DialogResult result = DialogResult.None;
            string setupResult = null;
            Control acted = null;
            EventHandler drive = (s, e) =>
            {
                WizardSheet sheet = Application.OpenForms.OfType<WizardSheet>().FirstOrDefault();
                if (sheet == null || sheet.CurrentPage == acted)
                    return;
                if ((acted = sheet.CurrentPage) is RecordingCalibration)
                {
                    sheet.ControlAdded += (s2, e2) => seen.Add(e2.Control.GetType().Name);
                    sheet.FormClosed += (s2, e2) => result = sheet.DialogResult;
                    seen.Add(acted.GetType().Name);
                    Field<Button>(acted, "buttonNext").PerformClick();
                }
                else if (acted is MeasurementSetup)
                {
                    setupResult = Field<Label>(acted, "Left").Text;
                    Field<Button>(acted, "finishButton").PerformClick();
                }
            };
            using (Timer guard = new Timer { Interval = 30000 })
            {
                guard.Tick += (s, e) => Application.OpenForms.OfType<WizardSheet>().ToList().ForEach(f => f.Close());
                guard.Start();
                Application.Idle += drive;
                // the registry's commands may still name the main window another test closed
                ShowMeasurementWizardCommand command = UICommands.Default.Get<ShowMeasurementWizardCommand>();
                command.Owner = null;
                try { command.Invoke(); }
                finally { Application.Idle -= drive; }
            }
            // the speaker calibration measures once shown and the setup page shows it; the start page measures
            // again and ends the wizard, which keeps the measured response among the shared filters
            Assert.Equal(new[] { "RecordingCalibration", "SpeakerCalibration", "MeasurementSetup", "MeasurementStart" }, seen);
            Assert.StartsWith("Left: PASS", setupResult);
            Assert.Equal(DialogResult.Yes, result);
            Filter kept = Miratia.WISCE.Filters.FilterSet.Default.Filters.Last();
            Assert.IsType<SimulatedSpeaker>(kept);
            Assert.NotEmpty(kept.Response);
        }

        [Fact]
        public void SpeakerCalibrationSetsTheSpeakerLevelFromTheSignalAndMeasuresAtIt()
        {
            MeasurementState state = State();
            state.Signal.Filter.SetSetting(Outputs.OutputSignalLevel, -12);
            state.BeginMethod = state.Measure;
            using (SpeakerCalibration page = new SpeakerCalibration(state))
                Field<Button>(page, "reButton").PerformClick();
            Assert.Equal(-12, state.Speaker.SourceLevel);
            // loopback at unity gain: the raw response reads the source level at every frequency
            Assert.All(state.Data.LeftRawData.Concat(state.Data.RightRawData), p => Assert.InRange(p.Y, -12.1, -11.9));
            Assert.True(state.Pass);
        }

        [Fact]
        public void RecordingCalibrationSetsTheMicrophoneVolumeFromWhatItRecords()
        {
            MeasurementState state = State();
            using (RecordingCalibration page = new RecordingCalibration(state))
            {
                Field<NumericUpDown>(page, "sensitivity").Value = -20;
                Field<NumericUpDown>(page, "level").Value = -6;
                Field<Button>(page, "startButton").PerformClick();
                for (int i = 0; i < 7; i++)
                    page.GetType().GetMethod("OnTimerTick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty });
            }
            // -6 dB FS recorded at volume 50 must read -20 dB FS: 50 x 10^(-14/20) = 10
            Assert.Equal(10, state.Microphone.GetMicrophoneVolume());
        }

        [Fact]
        public void ConfigureFRFCannotRunFromTheMenuWithNothingHandedIn()
        {
            ConfigureFRFCommand command = UICommands.Default.Get<ConfigureFRFCommand>();
            command.Refresh();
            Assert.False(command.CanExecute);
        }
    }
}
