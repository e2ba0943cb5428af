using System;
using System.Linq.Expressions;

using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.MVVM
{
	#region Public Class: Bindable

	/// <summary>
    /// Implements basic binding support in the .NET property system.
	/// The default behavior provided by INotifyPropertyChanged is unchanged
	/// and it's still possible to manually call OnPropertyChanged.
    /// </summary>
	public abstract class Bindable : INotifyPropertyChanged, Bindings.INotifier
	{
		#region Private Fields

		/// <summary>
		/// Single backing delegate for the explicit event accessors below. Handlers are kept in one
		/// multicast delegate in subscription order, and it is null when nobody subscribes.
		/// </summary>
		private PropertyChangedEventHandler propertyChanged;

		#endregion

		#region Public Events

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			// Adding the same handler twice registers it twice, so it is invoked twice per
			// notification.
			add { propertyChanged += value; }
			// Removing a handler that was never added leaves the list unchanged and throws
			// nothing. Removing a handler added twice drops only its last occurrence.
			remove { propertyChanged -= value; }
		}

		#endregion

		#region Protected Constructors

		/// <summary>
		/// Protected so that only derived types can create instances of this abstract base.
		/// </summary>
		protected Bindable() { }

		#endregion

		#region Protected Events

		/// <summary>
		/// Virtual hook for derived types. Overrides receive the event data for a single property
		/// change.
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (propertyChanged != null)
				propertyChanged(this, e);
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Takes the property as an expression such as () =&gt; Name rather than as a string, so a
		/// renamed property is caught at compile time.
		/// </summary>
		protected virtual void NotifyPropertyChanged<T>(Expression<Func<T>> propertyExpr)
		{
			RaisePropertyChanged(((MemberExpression)propertyExpr.Body).Member.Name);
		}

		#endregion

		#region Public Methods
        
		/// <summary>
        /// Indicates whether or not subscribers are currently listening
        /// to <see cref="PropertyChanged"/>.
        /// </summary>
        /// <returns><value>true</value> if there are subscribers.</returns>
		public bool IsObserved() { return propertyChanged != null; }

		/// <summary>
        /// Gets the current subscribers to <see cref="PropertyChanged"/>.
        /// </summary>
        /// <returns>Array of <see cref="System.Delegate"/> or <value>null</value>.</returns>
		public Delegate[] GetSubscribers() { return propertyChanged == null ? null : propertyChanged.GetInvocationList(); }

		/// <summary>
		/// Raises <see cref="PropertyChanged"/> for the named property.
		/// </summary>
		public void RaisePropertyChanged(string propertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
        /// Gets the current bindings targeting this instance.
        /// </summary>
        /// <returns>Array of <see cref="Bindings.BindingBase"/> or <value>null</value>.</returns>
		public Bindings.BindingBase[] GetBindings() { return null; }

		#endregion
	}                                    

	#endregion
}
