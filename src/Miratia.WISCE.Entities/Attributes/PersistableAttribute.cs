using System;
using System.Linq;

namespace Miratia.WISCE.Entities.Attributes
{
    /// <summary>
    /// Attribute that specifies whether a property is available for serialization
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public sealed class PersistableAttribute : System.Attribute
    {
        private object _DefaultValue = null;
        private Boolean _UseDefaultValue = true;
        private bool _IsID = false;
        private int _Order = 0;

        /// <summary>
        /// Is this property a primary key
        /// </summary>
        public bool IsID
        {
            get 
            { 
                return this._IsID; 
            }
            set 
            { 
                this._IsID = value; 
            }
        }

        /// <summary>
        /// This is the Order in which the property appears
        /// </summary>
        public int Order 
        {
            set 
            { 
                this._Order = value; 
            }
            get 
            { 
                return _Order; 
            }
        }

        /// <summary>
        /// This is the default value for the property
        /// </summary>
        public object DefaultValue
        {
            get
            {
                return this._DefaultValue;
            }

            set
            {
                this._DefaultValue = value;
            }
        }

        /// <summary>
        /// If this value is FALSE then the property will not have a Default Value
        /// This is useful when you want to know if a property has been set to a default value or not.
        /// </summary>
        public bool UseDefaultValue
        {
            get
            {
                return this._UseDefaultValue;
            }
            set
            {
                this._UseDefaultValue = value;
            }
        }
    }
}
