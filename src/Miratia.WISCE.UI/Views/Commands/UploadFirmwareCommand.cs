/*
 * Holds the inputs for a firmware upload to a DSP core as settable properties: the core, its
 * definition, the target data region and the firmware, plus IsUploading and WaitForFinish flags.
 * The class is an asynchronous UI command that also acts as a message subscriber, reporting itself
 * as the subscriber's Owner and exposing a settable OnMessage handler. Run from the menu, it asks
 * for the firmware file and uploads it to the current device's first DSP core; while it uploads,
 * the core's progress messages are its own progress.
 */
using System;
using Miratia.WISCE.Core;
using Miratia.WISCE.Common.ICore;
using System.Resources;
using Miratia.WISCE.Plugins;
using Miratia.WISCE.Entities;

using System.Management;
using System.Windows.Forms;


namespace Miratia.WISCE.UI.Views.Commands
{
    public class UploadFirmwareCommand : UIAsyncCommand, ISubscriber, IDisposable
    {
        #region Public Properties
        private DSPUploader _uploader;

        public Miratia.WISCE.Core.DSPCore DSPCore
        {
            get;
            set;
        }

        public DSPCoreDef CoreDef
        {
            get;
            set;
        }
        public DataRegion Region
        {
            get;
            set;
        }
        public Firmware Firmware
        {
            get;
            set;
        }
        public bool IsUploading { get; set; }
        public bool WaitForFinish { get; set; }

        #endregion
        #region Protected Methods

		protected void Dispose(bool disposing)
        {
            if (disposing && AppEntity.Notifications != null)
                AppEntity.Notifications.RemoveSubscriber(this);
        }

        #endregion
        #region ISubscriber Members

		/// <summary>
		/// Returns the command instance itself as the subscriber's owner.
		/// </summary>
		public object Owner
        {
            get { return this; }
        }

        public MessageHandler OnMessage
        {
            get;
            set;
        }
        
        private void UploadFirmwareCommand_OnMessage(object e, ITopicMessage o)
        {
            IProgressMessage progress = o.Message as IProgressMessage;
            if (progress != null)
                RaiseExecutionPosition(progress.Percent, progress.Message);
        }
        #endregion
        #region Protected Methods

        public override void Refresh()
        {
            CanExecute = CurrentCore != null;
        }

        /// <summary>
        /// Asks for the firmware file (.bin) and uploads it to the current device's core; the file
        /// is read in Execute, so one that is no firmware fails the command.
        /// </summary>
        public override void Invoke()
        {
            Refresh();
            if (!CanExecute || Dialog("OFD", "DSP Firmware (*.bin)|*.bin|All Files|*.*") != DialogResult.OK)
                return;
            DSPCore = CurrentCore;
            CoreDef = DSPCore.Definition;
            Region = DSPCore.ParentRegion;
            base.Invoke();
        }

        protected override void Execute()
        {
            IsUploading = true;
            OnMessage = UploadFirmwareCommand_OnMessage;
            if (AppEntity.Notifications != null)
                AppEntity.Notifications.Subscribe(this, TopicType.Progress);
            try
            {
                Firmware = new Firmware(Dialog()["FileName"]);
                _uploader = new DSPUploader(DSPCore as IDSPCore);
                WM_RESULT result = _uploader.Upload(Firmware);
                if (result != WM_RESULT.WMR_SUCCESS)
                    throw new InvalidOperationException("Uploading " + Firmware.FileName + " to " + DSPCore.Name + " failed: " + result);
            }
            finally
            {
                // lets go of the progress topic
                Dispose(true);
                IsUploading = false;
            }
        }

        #endregion
    }
}
