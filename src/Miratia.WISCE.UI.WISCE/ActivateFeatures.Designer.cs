namespace Miratia.WISCE.UI.WISCE
{
    partial class ActivateFeatures
    {
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label txtFeaturesLicenseFile;
        private System.Windows.Forms.TextBox txtFlexLicenseResponsePath;
        private System.Windows.Forms.Panel pnlFlexLicComplete;
        private System.Windows.Forms.Label lblSecondLineOfActivXXXMessage;
        private System.Windows.Forms.TextBox txtLicenseCodeToActivate;
        private System.Windows.Forms.Button btnSelectLicenseCodeToActivate;
        private System.Windows.Forms.PictureBox picCertificateResponseFileComplete;
        private System.Windows.Forms.PictureBox picCertificationFilePresence;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.LinkLabel lblLnkGenerateCertificationLicenseResponsFile;
        private System.Windows.Forms.Panel pnlEnableProductsPart;
        private System.Windows.Forms.RadioButton rdbUseDefaultSuiteFile;
        private System.Windows.Forms.RadioButton rdbUseFlexEnableConfigurationFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnActivateExe;
        private System.Windows.Forms.Button btnGenerateResponseFile;
        private System.Windows.Forms.PictureBox picNoResponsePath;
        private System.Windows.Forms.PictureBox picResponesePathExistance;
        private System.Windows.Forms.LinkLabel lblLnkFlexLevelRequest;
        private System.Windows.Forms.Button btnCertificate;
        private System.Windows.Forms.ToolTip ttpMain;
        private System.Windows.Forms.Panel pnlCertificationPart;
        private System.Windows.Forms.Label lblReasonOfCloudActivNotAvailable;
        private System.Windows.Forms.Label lblP2;
        private System.Windows.Forms.Panel pnlCertificationPart2;
        private System.Windows.Forms.PictureBox picCloudResult;
        private System.Windows.Forms.PictureBox picCloudProcess;
        private System.Windows.Forms.Button btnActivateCode;
        private System.Windows.Forms.Button btnCancelActivateCode;
        private System.Windows.Forms.TextBox txtActivCodeReport;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label lblP3;
        private System.Windows.Forms.Label lblP4;
        private System.Windows.Forms.Button btnSelectResponsePath;
        private System.Windows.Forms.Label lblFileBrro;

        #endregion
    }
}
