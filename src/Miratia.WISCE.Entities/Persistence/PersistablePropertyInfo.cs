/*
 * Wraps one reflected property together with its persistence attribute. At construction it works
 * out whether the property's type is a generic collection, implements IXmlSerializable or is
 * marked [Serializable]. PersistableTypeInfo builds one of these per attributed property and sorts
 * them by Order. UseCase reads these flags to choose how each value is written.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Miratia.WISCE.Entities.Attributes;

namespace Miratia.WISCE.Entities.Persistence
{
    public class PersistablePropertyInfo
    {
        #region -- Private fields -------------------------------

        // Property info
        private PropertyInfo internalInfo;

        private PersistableAttribute attribute;

        // value indicating is this a generic list
        private bool isList = false;

        private bool isXMLSerializable = false;

        private bool isSerializable = false;

        private int _Order = 0;

        #endregion

        #region -- Constructor ----------------------------------
        /// <summary>
        /// Both arguments are required, and a null for either throws ArgumentNullException. The
        /// type flags are computed only here, so assigning PropInfo afterwards leaves them
        /// describing the old property type.
        /// </summary>
        public PersistablePropertyInfo(PropertyInfo info, PersistableAttribute attribute)
        {
            // Check values
            if (info == null || attribute == null)
                throw new ArgumentNullException("Function requires non-null values");

            // Store values
            this.internalInfo = info;
            this.attribute = attribute;
            this.Order = attribute.Order;

            // GetInterface matches by name, so "ICollection`1" finds any closed generic
            // ICollection<T>. For example, List<int> gives true and string gives false.
            this.isList = info.PropertyType.GetInterface("ICollection`1") != null;
            this.isXMLSerializable = info.PropertyType.GetInterface("IXmlSerializable") != null;
            this.isSerializable = info.PropertyType.GetCustomAttributes(typeof(SerializableAttribute), true).Length > 0;
        }
        #endregion

        #region -- Public properties ----------------------------
        /// <summary>
        /// Type property Information
        /// </summary>
        public PropertyInfo PropInfo
        {
            get
            {
                return internalInfo;
            }
            set
            {
                internalInfo = value;
            }
        }

        public PersistableAttribute Attribute
        {
        	get 
        	{
                return attribute;
        	}
            set
            {
                attribute = value;
            }
        }


        public bool IsList
        {
            get
            {
                return isList;
            }
            set
            {
                isList = value;
            }
        }

        public bool IsIXmlSerializable 
        {
	        get
	        {
                return isXMLSerializable;
	        }
            set
            {
                isXMLSerializable = value;
            }
        }

        public bool IsSerializable
        {
            get
            {
                return isSerializable;
            }
            set
            {
                isSerializable = value;
            }
        }

        public int Order
        { 
            get
            {
                return _Order;
            }
            // Once a positive order is stored, later assignments are ignored; while it is zero or
            // negative, each assignment replaces it. For example, setting 3 then 5 keeps 3, while
            // setting -1 then 5 gives 5.
            set 
            {
                // only store the first order, ignore update
                if (_Order > 0)
                    return;

                // store the order
                _Order = value;
            }
        }

        #endregion

        /// <summary>
        /// Returns the reflected property's name, and throws NullReferenceException if PropInfo has
        /// been set to null.
        /// </summary>
        public override string ToString()
        {
            return internalInfo.Name;
        }
    }
}
