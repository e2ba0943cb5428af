using System;
using System.Windows;
using System.ComponentModel;
using System.Reflection;

namespace Miratia.WISCE.MVVM.Bindings
{
    /// <summary>
    /// A member of a MemberPath.
    /// </summary>
    public class Member
    {
        object subject;
        IAccessor Accessor;
        Action HandlerRef;
        EventInfo ChangedEvent;
        EventInfo KeyEvent;
        UpdateMode Mode;
        bool NotifierHooked;

        const string MemberNotFound = "{0} does not contain a property called {1}.";

        const string MethodError = 
                @"Method {0} cannot be used for data binding. Only parameterless
                                                      or single parameter methods are valid";

        /// <summary>
        /// Creates the head of a MemberPath: its value is the subject itself.
        /// </summary>
        public Member(object subject) { this.subject = subject; }

        /// <summary>
        /// Creates an instance from a PropertyInfo.
        /// </summary>
        public Member(PropertyInfo propInfo)
        {
            this.Name = propInfo.Name;
            this.SubjectType = propInfo.DeclaringType;
            this.ValueType = propInfo.PropertyType;
            this.Accessor = (IAccessor)Activator.CreateInstance(typeof(PropertyAccessor<>).MakeGenericType(propInfo.PropertyType), propInfo);
        }

        /// <summary>
        /// Creates an instance from a MethodInfo.
        /// </summary>
        public Member(MethodInfo methodInfo)
        {
            var parameters = methodInfo.GetParameters();
            // Zero parameters reads a value and one parameter writes it; more cannot be mapped
            // onto a single value.
            if (parameters.Length > 1)
                throw new ArgumentException(string.Format(MethodError, methodInfo.Name));

            this.Name = methodInfo.Name;
            this.SubjectType = methodInfo.DeclaringType;
            // For a one-parameter method the value type is the parameter's, so such a member is
            // treated as a setter.
            this.ValueType = parameters.Length == 1 ? parameters[0].ParameterType : methodInfo.ReturnType;
            this.Accessor = new MethodAccessor(methodInfo);
        }

        /// <summary>
        /// The name of the member.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The object that this member will reference.
        /// </summary>
        public object Subject { get { return this.subject; } }

        /// <summary>
        /// Returns the System.Type of the object that contains this member.
        /// </summary>
        public Type SubjectType { get; private set; }

        /// <summary>
        /// Returns the System.Type of the value returned by or set with this member.
        /// </summary>
        public Type ValueType { get; private set; }

        /// <summary>
        /// Gets or sets the next member in this member's chain. This property
        /// is managed by the MemberPath class.
        /// </summary>
        public Member Next { get; set; }

        /// <summary>
        /// Gets the MemberPath this member belongs to.
        /// </summary>
        public MemberPath Path { get; internal set; }

        /// <summary>
        /// Returns the value of this member.
        /// </summary>
        public object GetValue()
        {
            // Subject may be null when no subject has been set; how that is handled is left to the
            // accessor. The head of a path has no accessor: its value is the subject.
            return this.Accessor == null ? this.subject : this.Accessor.GetValue();
        }

        /// <summary>
        /// Assigns the value of this member.
        /// </summary>
        public void SetValue(object value)
        {
            this.Accessor.SetValue(value);
        }

        /// <summary>
        /// Changes the subject that this member references.
        /// </summary>
        public void SetSubject(object subject)
        {
            try
            {
                // first unregister any subscriptions
                this.RemoveListeners();

                // now set the subject, and hand the new value on down the chain
                this.subject = subject;
                if (this.Accessor != null)
                    this.Accessor.SetSubject(subject);
                if (this.Next != null)
                    this.Next.SetSubject(this.GetValue());

                // now re-register any subscriptions
                if (this.HandlerRef != null)
                    this.Subscribe(this.HandlerRef, this.Mode);
            }
            catch { }
        }

        /// <summary>
        /// Listens for any change in the value of this member and calls the callback delegate.
        /// </summary>
        public void Subscribe(Action callback, UpdateMode mode)
        {
            // Clearing first means calling Subscribe twice never attaches the same handler twice.
            this.RemoveListeners();
            this.HandlerRef = callback;
            this.Mode = mode;

            // The callback and mode are kept even when nothing is hooked, so a later SetSubject
            // can attach them.
            if (this.subject == null || callback == null)
                return;

            var notifier = this.subject as INotifyPropertyChanged;
            if (notifier != null)
            {
                // Any property change on the subject calls the callback, not only this member's
                // property.
                notifier.PropertyChanged += this.OnPropertyChanged;
                this.NotifierHooked = true;
            }

            var changedEvent = this.subject.GetType().GetEvent(this.Name + "Changed");
            // Only events named NameChanged with a plain EventHandler signature are used; generic
            // or custom handler types are skipped.
            if (changedEvent != null && changedEvent.EventHandlerType == typeof(EventHandler))
            {
                changedEvent.AddEventHandler(this.subject, new EventHandler(this.OnChanged));
                this.ChangedEvent = changedEvent;
            }

            // Immediate mode also refreshes on every KeyUp, so a text box updates while typing
            // rather than only when its change event fires.
            if (mode == UpdateMode.Immediate)
            {
                var keyEvent = this.subject.GetType().GetEvent("KeyUp");
                if (keyEvent != null && keyEvent.EventHandlerType == typeof(System.Windows.Forms.KeyEventHandler))
                {
                    keyEvent.AddEventHandler(this.subject, new System.Windows.Forms.KeyEventHandler(this.OnKeyEvent));
                    this.KeyEvent = keyEvent;
                }
            }
        }

        /// <summary>
        /// Deregisters the subscriber
        /// </summary>
        public void Unsubscribe()
        {
            this.RemoveListeners();
            this.HandlerRef = null;
        }

        /// <summary>
        /// Removes any listeners registered on the current subject.
        /// </summary>
        void RemoveListeners()
        {
            // A flag is kept because INotifyPropertyChanged is re-cast on removal, while the other
            // two events are stored.
            if (this.NotifierHooked)
            {
                var notifier = this.subject as INotifyPropertyChanged;
                if (notifier != null)
                    notifier.PropertyChanged -= this.OnPropertyChanged;
                this.NotifierHooked = false;
            }
            if (this.ChangedEvent != null)
                this.ChangedEvent.RemoveEventHandler(this.subject, new EventHandler(this.OnChanged));
            if (this.KeyEvent != null)
                this.KeyEvent.RemoveEventHandler(this.subject, new System.Windows.Forms.KeyEventHandler(this.OnKeyEvent));
            this.ChangedEvent = null;
            this.KeyEvent = null;
        }

        /// <summary>
        /// Event handler for INPC events.
        /// </summary>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Runs even when the change was for a different property name; callers must tolerate
            // extra refreshes.
            this.HandlerRef();
        }

        /// <summary>
        /// Event handler for .NET generic events.
        /// </summary>
        void OnChanged(object sender, EventArgs args)
        {
            this.HandlerRef();
        }

        /// <summary>
        /// Event handler for Keyboard events.
        /// </summary>
        void OnKeyEvent(object sender, System.Windows.Forms.KeyEventArgs args)
        {
            this.HandlerRef();
        }

        /// <summary>
        /// Debugging help.
        /// </summary>
        public override string ToString()
        {
            return "Member: " + this.Name;
        }
    }
}
