/*
 * Holds the inputs for a firmware upload to a DSP core as settable properties: the core, its
 * definition, the target data region and the firmware, plus IsUploading and WaitForFinish flags.
 * The class is an asynchronous UI command that also acts as a message subscriber, reporting itself
 * as the subscriber's Owner and exposing a settable OnMessage handler.
 */
using System;
using Miratia.WISCE.Core;
using Miratia.WISCE.Common.ICore;
using System.Resources;
using Miratia.WISCE.Plugins;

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
            
        }
        #endregion
        #region Protected Methods

        protected override void Execute()
        {
            IsUploading = true;
            try
            {
                _uploader = new DSPUploader(DSPCore as IDSPCore);
                _uploader.Upload(Firmware);
            }
            finally
            {
                IsUploading = false;
            }
        }

        #endregion
    }
}
