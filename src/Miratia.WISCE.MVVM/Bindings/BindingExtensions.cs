using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Miratia.WISCE.MVVM.Bindings;

namespace Miratia.WISCE.MVVM.Bindings
{
    /// <summary>
    /// A class providing extension methods for binding scenarios.
    /// </summary>
    public static class BindingExtensions
    {
        /// <summary>
        /// Configures the binding to be two-way.
        /// </summary>
        /// <param name="binding"></param>
        public static void BindTwoWay<B>(this B binding) where B : BindingBase
        {
            // Same as TwoWay, but drops the binding instead of returning it, so it cannot start or
            // continue a chain.
            Mode(binding, BindingMode.TwoWay);
        }

        /// <summary>
        /// Configures the binding's Source by specifying the object from which the Path
        /// begins.
        /// </summary>
        public static B Source<B, S, P>(this B binding, S subject, Expression<Func<S, P>> path, UpdateMode updateMode = UpdateMode.Immediate)
            where B : Binding
        {
            // Every Source or Target call overwrites UpdateMode, so the last call in a chain
            // decides it for the whole binding.
            binding.UpdateMode = updateMode;
            // The lambda is only read for its member path; it is never compiled or invoked against
            // the subject.
            binding.SetSource(subject, path.GetMemberPath());
            return binding;
        }

        /// <summary>
        /// Configures the binding's Source using a lambda method. The name of this
        /// method or property will be used as the Path.
        /// </summary>
        public static B Source<B, S>(this B binding, S subject, Expression<Action<S>> path, UpdateMode updateMode = UpdateMode.Immediate)
            where B : Binding
        {
            binding.UpdateMode = updateMode;
            // Only the method name is taken; arguments in the lambda, typically Arg.Pass
            // placeholders, are ignored.
            binding.SetSource(subject, path.GetMethodName());
            return binding;
        }

        /// <summary>
        /// Configures one of the multibinding's Sources by specifying the object from which
        /// the Path begins.
        /// </summary>
        public static B AddSource<B, S, P>(this B binding, S subject, Expression<Func<S, P>> path, UpdateMode updateMode = UpdateMode.Immediate)
            where B : MultiBinding
        {
            binding.UpdateMode = updateMode;
            // Each call appends one more source; the sources are passed to the IMultiConverter in
            // the order they were added.
            binding.AddSource(subject, path.GetMemberPath());
            return binding;
        }

        /// <summary>
        /// Configures the binding's Target by specifying the object from which
        /// the Path begins.
        /// </summary>
        public static B Target<B, S, P>(this B binding, S subject, Expression<Func<S, P>> path, UpdateMode updateMode = UpdateMode.Immediate)
            where B : BindingBase
        {
            // UpdateMode is shared with the source side and is overwritten here too.
            binding.UpdateMode = updateMode;
            binding.SetTarget(subject, path.GetMemberPath());
            return binding;
        }

        /// <summary>
        /// Configures the binding's Target using a lambda method. The name of this
        /// method or property will be used as the Path.
        /// </summary>
        public static B Target<B, S>(this B binding, S subject, Expression<Action<S>> path, UpdateMode updateMode = UpdateMode.Immediate)
            where B : BindingBase
        {
            binding.UpdateMode = updateMode;
            binding.SetTarget(subject, path.GetMethodName());
            return binding;
        }

        /// <summary>
        /// Sets the binding mode on this binding.
        /// </summary>
        public static B Mode<B>(this B binding, BindingMode mode) where B : BindingBase
        {
            binding.BindingMode = mode;
            return binding;
        }

        /// <summary>
        /// Sets the value to be used if the binding cannot provide one.
        /// </summary>
        public static B Default<B>(this B binding, object value) where B : BindingBase
        {
            binding.DefaultValue = value;
            return binding;
        }

        /// <summary>
        /// Sets the TwoWay binding mode on this binding.
        /// </summary>
        public static B TwoWay<B>(this B binding) where B : BindingBase
        {
            return Mode(binding, BindingMode.TwoWay);
        }

        /// <summary>
        /// Sets the OneWayToSource binding mode on this binding.
        /// </summary>
        public static B OneWayToSource<B>(this B binding) where B : BindingBase
        {
            return Mode(binding, BindingMode.OneWayToSource);
        }

        /// <summary>
        /// Configures the binding to use an IConverter.
        /// </summary>
        public static B Converter<B>(this B binding, IConverter converter) where B : Binding
        {
            binding.ValueConverter = converter;
            return binding;
        }

        /// <summary>
        /// Configures the binding to use an IMultiConverter.
        /// </summary>
        public static B Converter<B>(this B binding, IMultiConverter converter) where B : MultiBinding
        {
            binding.ValueConverter = converter;
            return binding;
        }

        /// <summary>
        /// Configures the binding to use an Action as a IConverter.
        /// </summary>
        public static Binding Converter<Tin, Tout>(this Binding binding, Func<Tin, Tout> convert,
                                                   Func<Tout, Tin> convertBack = null)
        {
            // With no convertBack given, values are converted toward the target only. Any
            // converter set earlier is replaced.
            binding.ValueConverter = new DelegateConverter<Tin, Tout>(convert, convertBack);
            return binding;
        }

        /// <summary>
        /// Configures the binding to use the specified formatter to convert the value 
        /// to or from a string.
        /// </summary>
        public static B Format<B>(this B binding, string format) where B : Binding
        {
            // Replaces any converter set earlier on the binding, and a later Converter call
            // replaces this one.
            var converter = new Converters.FormattingConverter(format);
            binding.ValueConverter = converter;

            return binding;
        }

        /// <summary>
        /// Sets the callback to invoke if an error occurs during the bind
        /// operation.
        /// </summary>
        public static B OnError<B>(this B binding, Action<Binding, Exception> callback) where B : BindingBase
        {
            // Handlers accumulate; calling OnError twice runs both callbacks. sender is passed as
            // null when it is not a Binding.
            binding.BindingError += (sender, args) => callback(sender as Binding, args.Exception);
            return binding;
        }

        /// <summary>
        /// Sets a callback to be invoked when a successful bind operation occurs.
        /// </summary>
        public static B OnSuccess<B>(this B binding, Action callback) where B : BindingBase
        {
            // Handlers accumulate as with OnError; the event arguments are dropped.
            binding.BindingUpdated += (sender, args) => callback();
            return binding;
        }

        /// <summary>
        /// Gets the dotted path of property names that a lambda such as x => x.A.B reads.
        /// </summary>
        public static string GetMemberPath(this LambdaExpression expression)
        {
            var names = new List<string>();
            for (var member = expression.Body as MemberExpression; member != null; member = member.Expression as MemberExpression)
                names.Insert(0, member.Member.Name);
            return string.Join(".", names);
        }

        /// <summary>
        /// Gets the name of the method that a lambda such as x => x.M(Arg.Pass&lt;int&gt;()) calls.
        /// </summary>
        public static string GetMethodName(this LambdaExpression expression)
        {
            return ((MethodCallExpression)expression.Body).Method.Name;
        }

        /// <summary>
        /// Converts the string value of an object to a boolean.
        /// </summary>
        public static bool ToBoolean(this object value)
        {
            // Despite the summary, this is System.Convert.ToBoolean on the object itself, so
            // unsupported values throw.
            return System.Convert.ToBoolean(value);
        }
    }
}
