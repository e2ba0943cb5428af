using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Miratia.Wisce.UI.Desktop
{
    #region Enumerations
    /// <summary>
    /// Enumeration defining the style of the filter tabs
    /// </summary>
    [Flags]
    enum FilterTabStyle
    {
        /// <summary>
        /// The tab is drawn in its normal state.
        /// </summary>
        Normal = 0x0,
        /// <summary>
        /// The tab is selected.
        /// </summary>
        Selected = 0x1,
        /// <summary>
        /// The tab is highlighted.
        /// </summary>
        Highlighted = 0x2,
        /// <summary>
        /// The tab is pressed.
        /// </summary>
        Pressed = 0x4
    }

    /// <summary>
    /// Enumeration of the UI controls that have MiratiaButtons.
    /// The value can be used to retrieve a MiratiaButton from the MiratiaUIController
    /// </summary>
    /// <seealso cref="Miratia.Wisce.UI.Desktop.MiratiaUIController.GetButtons"/>
    public enum ButtonTypeEnum
    {
        /// <summary>
        /// Response measure
        /// </summary>
        ResponseMeasure,
        /// <summary>
        /// Response load
        /// </summary>
        ResponseLoad,
        /// <summary>
        /// Response save
        /// </summary>
        ResponseSave,
        /// <summary>
        /// Target response load
        /// </summary>
        TargetResponseLoad,
        /// <summary>
        /// Save settings
        /// </summary>
        SaveSettings,
        /// <summary>
        /// Load Settings
        /// </summary>
        LoadSettings,
        /// <summary>
        /// Coefficient file load
        /// </summary>
        CoefficientsLoad,
        /// <summary>
        /// Coefficient file save
        /// </summary>
        CoefficientsSave,
        /// <summary>
        /// Update device
        /// </summary>
        UpdateDevice,
        /// <summary>
        /// Set WAV file filename
        /// </summary>
        WavFileSetFilename,
        /// <summary>
        /// WAV file play
        /// </summary>
        WavFilePlay,
        /// <summary>
        /// WAV file stop
        /// </summary>
        WavFileStop,
        /// <summary>
        /// Button to add presets to a PresetManager
        /// </summary>
        AddPreset,
        /// <summary>
        /// Button to delete presets in a PresetManager
        /// </summary>
        DeletePreset,
        /// <summary>
        /// Button to rename presets in a PresetManager
        /// </summary>
        RenamePreset,
        
        /// <summary>
        /// Button to generate FRF
        /// </summary>
        FRFGenerate,

        /// <summary>
        /// Button to add FRF
        /// </summary>
        FRFAdd,
        
        /// <summary>
        /// Button to copy FRF
        /// </summary>
        FRFCopy
    }
    #endregion
}
