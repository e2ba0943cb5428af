/*
 * Coordinates a comparison run as an asynchronous UI command and keeps its state between calls.
 * One comparison log is created in the constructor and kept for the command's lifetime. Each run
 * empties the log, so results never carry over from one run to the next. Execute raises the
 * comparing flag, clears the log and then passes the command to the global behaviours. The end
 * of the run, or the closing of the device, lowers the flag again; the end of the run shows the
 * results.
 */
namespace Miratia.WISCE.UI.WISCE.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Miratia.WISCE.Common.ICore;
    using Miratia.WISCE.UI.Views.PopUps;
    using System.Windows.Forms;
    using Miratia.WISCE.Entities;
    using Miratia.WISCE.UI.Views;

    using Miratia.WISCE.UI.WISCE.PopUps;

using System.Runtime.CompilerServices;

    /// <summary>
    /// Compare Device has the following results objects - 
    ///  Total : mismatches + not in either + errors + ignored 
    /// - Mismatch - data values differ in at least one byte
    /// - NotInEither - device file has entry not found in system
    /// - Errors - device file has entry, data in both file and system but the data is different in file to that of the system
    /// - Device Files - device files containing entries
    /// </summary>
    public class CompareDeviceCommand : Miratia.WISCE.UI.Views.Commands.UIAsyncCommand
    {
        /// <summary>Holds the device selected to be compared</summary>

        private DeviceEntity selectedDevice;

        // holds the currently selected device

        private DeviceEntity currentDevice;

        // indicates whether the selected entries are already being compared

        private bool isComparing;

        // the log of comparisons

        private System.Collections.Generic.List<CompareResultEntity> comparisonLog;

        /// <summary>
        /// Sets the parameters and information for the command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public CompareDeviceCommand()
            
        {
            // The log is created once here and then reused. Execute only clears it, so it must
            // exist before the first run. No method in this class reassigns it, so it is never
            // null afterwards.
            comparisonLog = new List<CompareResultEntity>();
        }

        /// <summary>
        /// Presents the user with the device comparison window if the command is valid for the current situation and if the user preferences have enabled it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public override void Invoke()
        {
            currentDevice = CurrentSystem != null ? CurrentSystem.SelectedDevice : null;
            if (currentDevice == null || Hardware == null || isComparing)
                return;
            DeviceEntity[] devices = Hardware.Devices.Select(region => DeviceEntity.Create(CurrentSystem, region)).ToArray();
            using (CompareDevicesSelectionForm form = new CompareDevicesSelectionForm(currentDevice, devices))
            {
                if (form.ShowDialog() != DialogResult.OK || form.SelectedDevice == null)
                    return;
                selectedDevice = form.SelectedDevice;
                refreshFirst = form.ResfreshDevicesBeforeCompare;
            }
            currentDevice.DeviceClosing += OnDeviceClosing;
            base.Invoke();
        }

        private bool refreshFirst;

        /// <summary>
        /// The results of the last run.
        /// </summary>
        public IList<CompareResultEntity> Results
        {
            get { return comparisonLog; }
        }

        /// <summary>
        /// Runs the comparison process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
protected override void Execute()
        {
            // Each run marks a comparison as in progress and empties the previous run's results,
            // so a second Execute throws away the first run's log instead of adding to it.
            isComparing = true;

            // Clear the comparison log

            comparisonLog.Clear();
            CompareDevice(selectedDevice);

            // Do any remaining global behaviours
            BehaviourProvider.ExecuteAll(this);
        }

        /// <summary>
        /// Performs the comparison against the device using the allocated system.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
private void CompareDevice(DeviceEntity device)
        {
            if (refreshFirst)
            {
                currentDevice.DataRegion.RefreshAll();
                device.DataRegion.RefreshAll();
            }
            foreach (KeyValuePair<string, ValueDifference> difference in currentDevice.DataRegion.CompareWith(device.DataRegion))
                comparisonLog.Add(new CompareResultEntity(difference.Key, difference.Value));
        }
        /// <summary>
        /// Ends the run and shows its results.
        /// </summary>
        protected override void OnRunCompleted(UICommandCompletedEventArgs e)
        {
            isComparing = false;
            currentDevice.DeviceClosing -= OnDeviceClosing;
            MessageBox.Show(currentDevice.FullTitle + " / " + selectedDevice.FullTitle + "\n" + new CompareDeviceMultiConverter().Convert(Results.ToArray(), typeof(string)),
                "Compare Devices", MessageBoxButtons.OK, MessageBoxIcon.Information);
            base.OnRunCompleted(e);
        }

        /// <summary>
        /// Event handler for device closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public void OnDeviceClosing(object sender, EventArgs e)
        {
            // Closing a device ends the comparing state but leaves the log as it is, so the last
            // run's results stay until the next Execute clears them.
            isComparing = false;
        }
    }
}
