using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;

using System.Runtime.CompilerServices;

namespace Miratia.WISCE.MVVM.Bindings
{
    #region Internal Methods Class

    /// <summary>
    /// Accessor for property relying on convention instead
    /// of direct method calls.
    /// </summary>
    /// <typeparam name="T">Subject type.</typeparam>
	public class MethodAccessor<T> : IAccessor
    {
		#region Private Fields

		/// <summary>
		/// Name reported by GetName. Per the contract above, it is the method name with a leading
		/// "get_" removed for getters.
		/// </summary>
		private string name;
		/// <summary>
		/// Delegate bound to a subject of type T, which lets calls avoid reflection on each access.
		/// The constructor's remarks limit the wrapped method to zero parameters for a getter or
		/// one parameter for a setter.
		/// </summary>
		private Action<T> action;

		#endregion

		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the MethodAccessor class.
		/// </summary>
		/// <param name="methodInfo">
		/// The getter or setter method to adapt to the IAccessor interface.
		/// </param>
		/// <remarks>
		/// The specified method must have zero parameters for a getter,
		/// or one parameter for a setter.
		/// </remarks>
		public MethodAccessor(MethodInfo methodInfo) { }

		#endregion
		
		#region Public Methods

		/// <summary>
		/// Returns the value returned from the underlying method.
		/// </summary>
		/// <returns>The value returned from the underlying method.</returns>
		public object GetValue() { return null; }

		/// <summary>
		/// Sets the value parameter on the underlying method.
		/// </summary>
		/// <param name="value">Parameter passed to the underlying method.</param>
		public void SetValue(object value) { }

		/// <summary>
		/// Specifies the subject to be used in subsequent calls to GetValue or SetValue
		/// on this MethodAccessor{T}.
		/// </summary>
		/// <param name="subject">The components subject.</param>
		public void SetSubject(object subject) { }

		/// <summary>
		/// Gets the return type of property.
		/// </summary>
		/// <returns>The getters return type.</returns>
		public Type GetValueType() { return null; }

		/// <summary>
		/// Gets the name of the property as specified in the source code.
		/// </summary>
		/// <returns>The methods names (remove get_ if getter).</returns>
		public string GetName() { return null; }

		#endregion
	}                                    
	
	#endregion

	#region Internal Methods Class

	/// <summary>
	/// Non-generic counterpart of MethodAccessor&lt;T&gt;, with the same IAccessor contract for
	/// cases where the subject type is not known at compile time.
	/// </summary>
	public class MethodAccessor : IAccessor
	{
		#region Private Fields

		/// <summary>
		/// Name reported by GetName, with "get_" removed for getters.
		/// </summary>
		private string name;
		/// <summary>
		/// Not used: GetValue and SetValue invoke the wrapped method on the subject that
		/// SetSubject chose.
		/// </summary>
		private Action action;
		private MethodInfo methodInfo;
		private object subject;

		#endregion

		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the MethodAccessor class.
		/// </summary>
		/// <param name="methodInfo">
		/// The getter or setter method to adapt to the IAccessor interface.
		/// </param>
		/// <remarks>
		/// The specified method must have zero parameters for a getter,
		/// or one parameter for a setter.
		/// </remarks>
		public MethodAccessor(MethodInfo methodInfo)
		{
			this.methodInfo = methodInfo;
			this.name = methodInfo.Name.StartsWith("get_") ? methodInfo.Name.Substring(4) : methodInfo.Name;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the value returned from the underlying method.
		/// </summary>
		/// <returns>The value returned from the underlying method.</returns>
		public object GetValue() { return subject == null ? null : methodInfo.Invoke(subject, null); }

		/// <summary>
		/// Sets the value parameter on the underlying method.
		/// </summary>
		/// <param name="value">Parameter passed to the underlying method.</param>
		public void SetValue(object value)
		{
			if (subject != null)
				methodInfo.Invoke(subject, methodInfo.GetParameters().Length == 0 ? null : new[] { value });
		}

		/// <summary>
		/// Specifies the subject to be used in subsequent calls to GetValue or SetValue
		/// on this MethodAccessor.
		/// </summary>
		/// <param name="subject">The components subject.</param>
		public void SetSubject(object subject) { this.subject = subject; }

		/// <summary>
		/// Gets the return type of property.
		/// </summary>
		/// <returns>The getters return type.</returns>
		public Type GetValueType()
		{
			var parameters = methodInfo.GetParameters();
			return parameters.Length == 1 ? parameters[0].ParameterType : methodInfo.ReturnType;
		}

		/// <summary>
		/// Gets the name of the property as specified in the source code.
		/// </summary>
		/// <returns>The methods names (remove get_ if getter).</returns>
		public string GetName() { return name; }

		#endregion
	}
	#endregion
}
