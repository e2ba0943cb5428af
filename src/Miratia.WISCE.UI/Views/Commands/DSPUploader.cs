/*
 * Uploads a firmware image to a DSP core: stops the core, loads the image's file and starts the
 * core again.
 */
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Core;

namespace Miratia.WISCE.UI.Views.Commands
{
    public class DSPUploader
    {
        private readonly IDSPCore m_core;

        public DSPUploader(IDSPCore core)
        {
            m_core = core;
        }

        public Miratia.WM_RESULT Upload(Firmware firmware)
        {
            Miratia.WM_RESULT result = m_core.StopCore();
            if (result != Miratia.WM_RESULT.WMR_SUCCESS)
                return result;
            if (m_core.LoadFirmware(firmware.FileName) == null)
                return Miratia.WM_RESULT.WMR_BAD_FILE_FORMAT;
            return m_core.StartCore();
        }
    }
}
