/*
 * Declares the state and control fields of a Windows Forms window, plus two nested status enums,
 * and tags the class with HeaderLicenseProvider as its license provider. Plain fields hold the
 * chosen core type, parser, output and log paths, the selected algorithm, the release version and
 * settings flags. The remaining fields reference the window's labels, text boxes, lists, buttons
 * and other controls.
 */
namespace AlgorithmPackagerForms {
    using System.ComponentModel;
    using System.Windows.Forms;
    using Miratia.WISCE.AlgorithmPackager;
    using Miratia.WISCE.Common;

    /// <summary>
    /// Summary description for AlgorithmPackager.
    /// </summary>
    [LicenseProvider(typeof(HeaderLicenseProvider))]
    internal class AlgorithmPackagerForm : Form {
        private DSPCoreType dspCoreType;
        private HeaderParser headerParser;
        private string outputFolder;
        private string logFilePath;
        private string statusMessage;
        private string selectedAlgorithm;
        private ReleaseVersion releaseVersion;
        private bool verboseEnabled;
        private bool algorithmsLoaded;
        private string lastDirectory;
        /// <summary>
        /// Being readonly, these three setting keys can only be assigned in a field initializer or
        /// constructor, and they stay fixed after that.
        /// </summary>
        private readonly string outputFolderSettingKey;
        private readonly string logFileSettingKey;
        private readonly string algorithmSettingKey;
        private IContainer components;
        private Label headerLabel;
        private TextBox headerTextBox;
        private Button browseHeaderButton;
        private Button packageButton;
        private Label includePathsLabel;
        private Button addIncludePathButton;
        private ListBox includePathsListBox;
        private GroupBox includePathsGroupBox;
        private TextBox outputFolderTextBox;
        private Label outputFolderLabel;
        private Button browseOutputFolderButton;
        private GroupBox algorithmsGroupBox;
        private ListView algorithmsListView;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader statusColumnHeader;
        private ColumnHeader detailsColumnHeader;
        private Button clearButton;
        private TextBox logTextBox;
        private Label logLabel;
        private ComboBox coreTypeComboBox;
        private Label coreTypeLabel;
        private TextBox logFileTextBox;
        private Label logFileLabel;
        private Button browseLogFileButton;
        private TextBox definitionsTextBox;
        private Label definitionsLabel;
        private CheckBox verboseCheckBox;
        private NumericUpDown retryCountNumericUpDown;
        private Label retryCountLabel;
        private TextBox statusTextBox;
        private Label statusLabel;

        /// <summary>
        /// The overall result of packaging the algorithms.
        /// </summary>
        public enum AlgorithmStatus {
            /// <summary>
            /// The explicit values run from 0 to 3, and NoAlgorithms is 0, so it is also the value
            /// of any AlgorithmStatus that was never assigned.
            /// </summary>
            NoAlgorithms = 0,
            Succeeded = 1,
            Warnings = 2,
            Errors = 3,
        }

        /// <summary>
        /// The overall result of building the firmware.
        /// </summary>
        public enum FirmwareStatus {
            /// <summary>
            /// NoFirmware is 0, so a FirmwareStatus that was never assigned reads as NoFirmware
            /// rather than Succeeded or Failed.
            /// </summary>
            NoFirmware = 0,
            Succeeded = 1,
            Failed = 2,
        }
    }
}
