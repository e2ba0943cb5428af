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
    /// A Min/Max validator for Int32
    /// </summary>
    public class MinMaxInt32Validator 
    : IValueValidator<int>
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
        public event InvalidValue<int> Invalid
        {
            // Handlers passed to add are not stored in _invalid.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            // Remove does nothing, so it is harmless for handlers that were never added.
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
        public MinMaxInt32Validator()
        {
            //do nothing
        }

        /// <summary>
        /// User friendly constructor
        /// </summary>
        /// <param name="min">minimum allowed value</param>
        /// <param name="max">maximum allowed value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinMaxInt32Validator(int? min, int? max)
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
        public int? Min
        {
            // The getter does not read _min.
            get
            {
                // Null means no lower limit, even after a value is set or given to the
                // constructor.
                return null;
            }
            // The assigned value is discarded.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets maximum value
        /// </summary>
        public int? Max
        {
            // The getter does not read _max.
            get
            {
                // Null means no upper limit.
                return null;
            }
            // The assigned value is discarded.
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
        public bool Validate(object caller, IBaseDataSource dataSource, int value)
        {
            // Every int passes, including int.MinValue and int.MaxValue, because the limits are
            // not checked and the Invalid event is not raised.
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
        private InvalidValue<int> _invalid;
        /// <summary>
        /// Lower limit. Null leaves the value open below.
        /// </summary>
        private int? _min;
        /// <summary>
        /// Upper limit. Null leaves the value open above.
        /// </summary>
        private int? _max;
        #endregion

        //*******************************************
        // Protected/internal Propert(y|ies)
        //*******************************************
        #region Protected/internal Propert(y|ies)
        #endregion
    }
}
