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
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                _invalid += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                _invalid -= value;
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
            _min = min;
            _max = max;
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
            get
            {
                return _min;
            }
            set
            {
                _min = value;
            }
        }

        /// <summary>
        /// Gets or sets maximum value
        /// </summary>
        public int? Max
        {
            get
            {
                return _max;
            }
            set
            {
                _max = value;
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
            bool valid = (!_min.HasValue || value >= _min.Value) && (!_max.HasValue || value <= _max.Value);
            if (!valid && _invalid != null)
                _invalid(caller, dataSource, value);
            return valid;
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
