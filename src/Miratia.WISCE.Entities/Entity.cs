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
using System.Linq;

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
    public abstract partial class Entity : ViewModel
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
        protected Entity() { }

        public Entity(Entity parent)
        {
            _parent = parent;
        }

        public Entity(DiagrammingBaseDTO definition, Entity parent)
        {
            _parent = parent;
        }

        public Entity(String type, String name, Entity parent)
        {
            _type = type;
            _name = name;
            _parent = parent;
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
                return _name;
            }
            set
            {
                // String's == operator is ordinal and treats two nulls as equal, so assigning the
                // same text, or null twice, skips the body.
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public String Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type != value)
                {
                    _type = value;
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
                return _parent;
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
            base.NotifyPropertyChanged(propertyExpr);
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpr)
        {
            base.NotifyPropertyChanged(propertyExpr);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises PropertyChanged for the calling property.
        /// </summary>
        protected void Changed([CallerMemberName] string propertyName = null)
        {
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Stores the new value through setter and raises PropertyChanged for the calling property,
        /// unless the property already reads that value.
        /// </summary>
        protected void RaiseAndSetIfChanged<T>(Func<T> newValue, Action<T> setter, [CallerMemberName] string propertyName = null)
        {
            T value = newValue();
            System.Reflection.PropertyInfo property = GetType().GetProperty(propertyName);
            if (property != null && property.CanRead && Equals(property.GetValue(this, null), value))
                return;
            setter(value);
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// The range a property can take: the values of an enum, or the limits of its numeric type.
        /// </summary>
        protected MVVM.ValueRange GetValueRange<T>(Expression<Func<T>> propertyExpr)
        {
            Type type = typeof(T);
            if (type.IsEnum)
            {
                double[] values = Enum.GetValues(type).Cast<object>().Select(v => Convert.ToDouble(v)).ToArray();
                return new MVVM.ValueRange(values.Min(), values.Max(), 1);
            }
            bool whole = type != typeof(double) && type != typeof(float) && type != typeof(decimal);
            return new MVVM.ValueRange(Convert.ToDouble(type.GetField("MinValue").GetValue(null)), Convert.ToDouble(type.GetField("MaxValue").GetValue(null)), whole ? 1 : 0);
        }

        /// <summary>
        /// Publishes a message on the named topic through the application's notification manager.
        /// </summary>
        protected void DispatchMessage(string topicName, TopicMessage message)
        {
            message.TopicName = topicName;
            INotificationManager notifications = AppEntity.Notifications;
            if (notifications != null)
                notifications.Publish(message);
        }

        /// <summary>
        /// Hook for derived entities to drop the state they hold for their views.
        /// </summary>
        protected virtual void ClearUIProperties()
        {
        }
        #endregion
    }
}
