using System.Security.Policy;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Security;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Description;
using Miratia.WISCE.Common;
using Miratia.WISCE.UIComponents;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Defines a plot data item which plots one variable on an x axis and a second variable on a y axis
    /// </summary>
    public class TwoDimensionalPlotDataItem : PlotDataItem
    {
        //*******************************************
        // Constructors
        //*******************************************
        #region Constructors
        private TwoDimensionalPlotDataItem()
        {
            //do nthing
        }
        #endregion

        //*******************************************
        // Public Method(s)
        //*******************************************

        #region Public Method(s)

        public override void CreateFrom(ChartDataSourceInfo chartDataSourceInfo)
        {
        }

        #endregion

        //*******************************************
        // Private Method(s)
        //*******************************************
        #region Private Method(s)
        #endregion

        //*******************************************
        // Private Field(s)
        //*******************************************

        #region Private Field(s)
        private double[] _data1;
        /// <summary>
        /// Axis that Data1 is plotted against. It is paired with _data1 the same way
        /// _associatedAxis2 is paired with _data2.
        /// </summary>
        private AxisName _associatedAxis1;

        /// <summary>
        /// Values for the second variable. They are held apart from _data1 so that each series can
        /// be tied to its own axis.
        /// </summary>
        private double[] _data2;
        /// <summary>
        /// Axis that Data2 is plotted against. It may differ from _associatedAxis1, which is what
        /// lets one series be plotted against another on two axes.
        /// </summary>
        private AxisName _associatedAxis2;
        #endregion

        //*******************************************
        // Properties (Public, Internal)
        //*******************************************
        #region Public Properties

        /// <summary>
        /// Gets or sets the data of the 1st axis.
        /// </summary>
        public double[] Data1
        {
            // The getter does not read _data1, so callers get the same result whatever was
            // assigned.
            get
            {
                // Callers must allow for a null array here, not just an empty one.
                return null;
            }
            // The assigned array is not stored, so a later read of Data1 does not return it.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the associated 1st axis.
        /// </summary>
        public AxisName AssociatedAxis1
        {
            // The getter does not read _associatedAxis1.
            get
            {
                // This is the default value of the AxisName type, whatever axis was assigned.
                return default(AxisName);
            }
            // The assigned axis is not kept.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the data of the 2nd axis.
        /// </summary>
        public double[] Data2
        {
            // The getter does not read _data2, so nothing assigned through Data2 is visible here.
            get
            {
                // Callers must allow for a null array here.
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the associated 2nd axis.
        /// </summary>
        public AxisName AssociatedAxis2
        {
            // The getter does not read _associatedAxis2.
            get
            {
                // This is the default AxisName value regardless of any earlier assignment.
                return default(AxisName);
            }
            set
            {
            }
        }
        #endregion

        //*******************************************
        // Protected/internal Propert(y|ies)
        //*******************************************
        #region Protected/internal Propert(y|ies)
        #endregion

        //*******************************************
        // Events
        //*******************************************
        #region Events

        #endregion
    }
}
