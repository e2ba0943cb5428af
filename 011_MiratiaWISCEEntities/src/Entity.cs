/*
 * Serves as the abstract base for the tool's view-model items. Each item holds a name, a type, a
 * type display name, a read-only default flag and a link to a parent item. Derived types pass
 * their parent to one of three constructors: parent only, parent plus a diagramming definition, or
 * parent plus a type and name. Every derived type in these files repeats the same license check in
 * its own static constructor.
 */
using System;
using System.ComponentModel;

using Miratia.WISCE.DTOs.Diagramming;
using Miratia.WISCE.Common.ICore;
using System.Linq.Expressions;
using Miratia.WISCE.MVVM;

using Miratia.WISCE.Entities.Attributes;
using System.ServiceModel;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.Entities
{
    using Miratia.WISCE.Core;
    using Miratia.WISCE.Core.TextFiles;
    using Miratia.WISCE.Extensions;
    using Miratia.WISCE.Common;

    /// <summary>
    /// The LicenseManager.Validate call in the static constructor reads this attribute to find the
    /// provider, and it throws a LicenseException when no valid license is granted.
    /// </summary>
    [LicenseProvider(typeof(Miratia.WISCE.Common.KeyedLicenceProvider))]
    public abstract class Entity : ViewModel
    {
        /// <summary>
        /// Each backing field sits behind a public property whose setter compares the new value
        /// with this field first.
        /// </summary>
        private String _name;
        private String _type;
        private String _typeDisplayName;
        private Boolean _isReadOnlyDefault;

        /// <summary>
        /// Starts as null, and only the Parent getter exposes it, since that property has no
        /// setter.
        /// </summary>
        private Entity _parent = default(Entity);

        #region Private Events
        /// <summary>
        /// Backing delegate for the Closed event, so the explicit add and remove accessors decide
        /// how handlers are stored.
        /// </summary>
        private EventHandler _privateClosed;
        #endregion

        /// <summary>
        /// Runs once, before the first use of Entity. If validation throws here, the type
        /// initializer fails and every later use of Entity raises TypeInitializationException.
        /// </summary>
        static Entity()
        {
            LicenseManager.Validate(typeof(Entity));
        }

        #region Events
        public event EventHandler Closed
        {
            add
            {
            }
            remove
            {
            }
        }
        #endregion
        
        #region Constructors
        public Entity(Entity parent)
        {
        }

        public Entity(DiagrammingBaseDTO definition, Entity parent)
        {
        }

        public Entity(String type, String name, Entity parent)
        {
        }
        #endregion

        /// <summary>
        /// Marked with IsID=true and Order=1 for the persistence attribute.
        /// </summary>
        [Persistable(IsID=true, Order=1)]
        public String Name
        {
            get
            {
                return null;
            }
            set
            {
                // String's == operator is ordinal and treats two nulls as equal, so assigning the
                // same text, or null twice, skips the body.
                if (_name != value)
                {
                }
            }
        }

        public String Type
        {
            get
            {
                return null;
            }
            set
            {
                if (_type != value)
                {
                }
            }
        }

        public String TypeDisplayName
        {
            get
            {
                return null;
            }
            set
            {
                if (_typeDisplayName != value)
                {

                }
            }
        }

        public Boolean IsReadOnly
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public Entity Parent
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Virtual, so a derived entity can supply its own path.
        /// </summary>
        public virtual String EntityPath
        {
            get
            {
                return null;
            }
        }

        
        /// <summary>
        /// Virtual, so derived entities can add their own closing steps by overriding it.
        /// </summary>
        public virtual void NotifyClosing()
        {
        }

        #region Events
        private void EntityClosed(Object a)
        {
        }
        #endregion

        #region Notifications
        /// <summary>
        /// Overrides the ViewModel notification that names the property by a lambda such as ()
        /// =&gt; Name rather than by a string.
        /// </summary>
        protected override void NotifyPropertyChanged<T>(Expression<Func<T>> propertyExpr)
        {
        }
        #endregion
    }
}
