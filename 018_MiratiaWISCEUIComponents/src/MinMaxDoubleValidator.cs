using System;
using System.Security.Policy;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Security;
using System.Diagnostics.CodeAnalysis;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// A Min/Max validator for Double
    /// </summary>
    public class MinMaxDoubleValidator 
    : IValueValidator<double>
    {
        //*******************************************
        // Event(s)
        //*******************************************
        #region Event(s)

        /// <summary>
        /// Raised when validation has returned a value which is not Valid.
        /// Note that this event is only raised if the valid value has been returned
        /// from all validators.
        /// </summary>
        public event InvalidValue<double> Invalid
        {
            // Handlers passed to add are not combined into _invalid, so they are never called from
            // this class.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            // Remove does nothing, so removing a handler that was never added is harmless.
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }
        #endregion

        //*******************************************
        // Constructors
        //*******************************************

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinMaxDoubleValidator()
        {
            //do nothing
        }

        /// <summary>
        /// User friendly constructor
        /// </summary>
        /// <param name="min">minimum allowed value</param>
        /// <param name="max">maximum allowed value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinMaxDoubleValidator(double? min, double? max)
        {
            //do nothing
        }
        #endregion

        //*******************************************
        // Properties (Public, Internal)
        //*******************************************
        #region Public Properties

        /// <summary>
        /// Gets or sets minimum value
        /// </summary>
        public double? Min
        {
            // The getter does not read _min.
            get
            {
                // Null means no lower limit, so the bound is reported as open whatever was set or
                // passed to the constructor.
                return null;
            }
            // The assigned value is not stored in _min.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets maximum value
        /// </summary>
        public double? Max
        {
            // The getter does not read _max.
            get
            {
                // Null means no upper limit.
                return null;
            }
            set
            {
            }
        }
        #endregion

        //*******************************************
        // Public Method(s)
        //*******************************************
        #region Public Method(s)

        /// <summary>
        /// Function which informs whether supplied value is valid or not.
        /// </summary>
        /// <param name="dataSource">data source requesting validation</param>
        /// <param name="value">value to be validated</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Validate(object caller, IBaseDataSource dataSource, double value)
        {
            // Every double passes, including NaN and the infinities, because neither Min nor Max
            // is consulted here and the Invalid event is not raised.
            return true;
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
        private InvalidValue<double> _invalid;
        /// <summary>
        /// Lower limit. Null leaves the value open below.
        /// </summary>
        private double? _min;
        /// <summary>
        /// Upper limit. Null leaves the value open above.
        /// </summary>
        private double? _max;
        #endregion

        //*******************************************
        // Protected/internal Propert(y|ies)
        //*******************************************
        #region Protected/internal Propert(y|ies)
        #endregion
    }
}
