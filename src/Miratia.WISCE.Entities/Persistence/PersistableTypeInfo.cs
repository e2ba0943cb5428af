using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Miratia.WISCE.Entities.Attributes;

namespace Miratia.WISCE.Entities.Persistence
{
    public class PersistableTypeInfo
    {
        #region -- Private fields -------------------------------

        // Identifier property
        private PersistablePropertyInfo identifier;

        // Persistable properties
        private List<PersistablePropertyInfo> properties;

        #endregion

        #region -- Constructor ----------------------------------
        public PersistableTypeInfo(Type type)
        {
            // Get Information from Assembly
            IEnumerable<PropertyInfo> retrieved = type.GetProperties();

            // Create internal list
            properties = new List<PersistablePropertyInfo>();

            // Find identifier
            identifier = null;

            // Go through the properties
            foreach (PropertyInfo info in retrieved)
            {
                // see if the property has a Persistable attribute
                var attrs = info.GetCustomAttributes(typeof(PersistableAttribute), true);

                // See if there are any attributes
                if (attrs.Length == 0)
                    continue;

                // get the persistable attribute
                PersistableAttribute view = (PersistableAttribute)attrs[0];

                // create temporary variable
                PersistablePropertyInfo view_info = new PersistablePropertyInfo(info, view);

                // add to properties
                properties.Add(view_info);

                // see if its ID
                if (view.IsID)
                    identifier = view_info;
            }

            // Sort the properties by order
            properties = properties.OrderBy(ordered => ordered.Order).ToList();
        }
        #endregion

        #region -- Public properties ----------------------------
        /// <summary>
        /// Identifier property
        /// </summary>
        public PersistablePropertyInfo ID
        {
            get
            {
                return identifier;
            }
            set
            {
                identifier = value;
            }
        }
        /// <summary>
        /// Get the properties
        /// </summary>
        public List<PersistablePropertyInfo> Properties
        {
            get
            {
                return properties;
            }
            set
            {
                properties = value;
            }
        }
        #endregion
    }
}
