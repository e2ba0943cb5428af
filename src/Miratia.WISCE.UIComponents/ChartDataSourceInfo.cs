using System.Drawing;
using System.ComponentModel;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Describes the data contained in one field in a data source.
    /// </summary>
    [LicenseProvider(typeof(WLicenseProvider))]
    public class ChartDataSourceInfo
    {
        /// <summary>
        /// Licence check runs once for the type. If it fails, a LicenseException is thrown on first
        /// use.
        /// </summary>
        static ChartDataSourceInfo()
        {
            LicenseManager.Validate(typeof(ChartDataSourceInfo));
        }

        /// <summary>
        /// Initialises a new instance of the ChartDataSourceInfo class.
        /// </summary>
        public ChartDataSourceInfo()
        {
        }

       /// <summary>
        /// Initialises a new instance of the ChartDataSourceInfo class.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        public ChartDataSourceInfo(IMultiFieldDataSource<double> dataSource)
        {
            this.dataSource = dataSource;
        }

       [DefaultValue(500)]
       [Browsable(true), Category("WISCE™"), Description("The poll interval in milliseconds must be greater than 0")]
       public int PollingInterval { get { return pollingInterval; } set { pollingInterval = value; } }

       /// <summary>
       /// This interval is only meaningful when Polling is true.
       /// </summary>
       [Browsable(true), Category("WISCE™"), Description("If the data source polls for data"), DefaultValue(false)]
       public bool Polling { get { return polling; } set { polling = value; } }
        
       /// <summary>
       /// When set, every poll raises a notification even if the values are the same as before.
       /// </summary>
       [Browsable(true), Category("WISCE™"), Description("If the data source notifies even if the data is unchanged"), DefaultValue(false)]
       public bool PollNotifyUnchanged { get { return pollNotifyUnchanged; } set { pollNotifyUnchanged = value; } }

      /// <summary>
        /// Gets or sets the type of the data source.
        /// </summary>
        [Description("The type of the data.")]
        [Category("WISCE™")]
        [Browsable(true)]
        public ConverterType DataSourceType { get { return dataSourceType; } set { dataSourceType = value; } }
        /// <summary>
        /// Gets or sets whether the fixed-point data is signed.
        /// </summary>
        [Category("WISCE™ Fixed-point Data Type Property")]
        [Browsable(true)]
        [Description("If the fixed-point data type is signed.")]
        public bool IsSigned { get { return isSigned; } set { isSigned = value; } }
        /// <summary>
        /// Gets or sets the count of the integer bits.
        /// </summary>
        [Browsable(true)]
        [Description("The number of the integer bits.")]
        [Category("WISCE™ Fixed-point Data Type Property")]
        public int NumberOfIntegerBits { get { return numberOfIntegerBits; } set { numberOfIntegerBits = value; } }
        /// <summary>
        /// Gets or sets the count of the fractional bits.
        /// </summary>
        [Description("The number of the fractional bits.")]
        [Browsable(true)]
        [Category("WISCE™ Fixed-point Data Type Property")]
        public int NumberOfFractionalBits { get { return numberOfFractionalBits; } set { numberOfFractionalBits = value; } }
        /// <summary>
        /// Gets or sets the name of the field in the datasource.
        /// </summary>
        [Description("The name of the start field.")]
        [Category("WISCE™")]
        [Browsable(true)]
        public string FieldName { get { return fieldName; } set { fieldName = value; } }
        /// <summary>
        /// Gets or sets the count of fields in the datasource.
        /// </summary>
        [Browsable(true), Category("WISCE™"), Description("The count of fields.")]
        public int FieldCount { get { return fieldCount; } set { fieldCount = value; } }

        /// <summary>
        /// These are the backing fields for the designer-visible properties. None of them is
        /// validated on assignment.
        /// </summary>
        private ConverterType dataSourceType;
        private Color dataSetColor;
        private bool isSigned;
        /// <summary>
        /// Together with numberOfFractionalBits and isSigned, this describes the fixed-point
        /// layout. For example, 8 integer bits and 8 fractional bits give a resolution of 1/256.
        /// </summary>
        private int numberOfIntegerBits;
        private int numberOfFractionalBits;
        private int pollingInterval = 500;
        private bool polling;
        private bool pollNotifyUnchanged;
        /// <summary>
        /// This is read-only after construction, so there is no setter.
        /// </summary>
        private IMultiFieldDataSource<double> dataSource;
        private string fieldName;
        private int fieldCount;
        /// <summary>
        /// This is the text shown in the chart legend for this series.
        /// </summary>
        private string dataSetName;

        /// <summary>
        /// Gets the data source.
        /// </summary>
        [Browsable(false)]
        public IMultiFieldDataSource<double> DataSource { get { return dataSource; } }
        /// <summary>
        /// Gets or sets the color of the dataset as represented in the chart.
        /// </summary>
        [Description("The colour representing this dataset in the chart.")]
        [Category("WISCE™"), Browsable(true)]
        public Color DataSetColor { get { return dataSetColor; } set { dataSetColor = value; } }
        /// <summary>
        /// Gets or sets the name the dataset as represented in the chart's legend.
        /// </summary>
        [Description("The name of the dataset that shows in the legend.")]
        [Category("WISCE™"), Browsable(true)]
        public string DataSetName { get { return dataSetName; } set { dataSetName = value; } }
    }
}
