using System;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace Miratia.WISCE.MVVM.Bindings
{
    /// <summary>
    /// Makes the bindings of a BindingCollection one after another: Bind(source, x => x.P) names
    /// the source, then To(control) binds it both ways to the control's value, and To(() => path)
    /// hands it on to the path the lambda reads from the caller's object. Each binding is bound
    /// when it is made, if canBind allows.
    /// </summary>
    public class BindingChain
    {
        private readonly BindingCollection bindings;
        private readonly Func<bool> canBind;
        private MemberPath source;

        public BindingChain(BindingCollection bindings, Func<bool> canBind)
        {
            this.bindings = bindings;
            this.canBind = canBind;
        }

        public BindingChain Bind<S, P>(S subject, Expression<Func<S, P>> path)
        {
            source = MemberPath.CreatePropertyPath(subject, path);
            return this;
        }

        public BindingChain Bind<S, P, T>(S subject, Expression<Func<S, P>> path, Expression<Func<T>> target)
        {
            return Bind(subject, path).To(target);
        }

        /// <summary>
        /// Binds the source both ways to a track bar's Value, a check box's Checked, a list's
        /// SelectedIndex or another control's Text.
        /// </summary>
        public BindingChain To(Control control)
        {
            string property = control is TrackBar ? "Value" : control is CheckBox ? "Checked" : control is ListControl ? "SelectedIndex" : "Text";
            return Add(MemberPath.Create(control, property), BindingMode.TwoWay);
        }

        /// <summary>
        /// Binds the source one way to a path of properties from the object the lambda captures,
        /// such as () => Entity.Name.
        /// </summary>
        public BindingChain To<T>(Expression<Func<T>> target)
        {
            Expression root = target.Body;
            while (root is MemberExpression)
                root = ((MemberExpression)root).Expression;
            return Add(MemberPath.Create(((ConstantExpression)root).Value, target.GetMemberPath()), BindingMode.OneWay);
        }

        private BindingChain Add(MemberPath target, BindingMode mode)
        {
            Binding binding = bindings.CreateBinding();
            binding.SourcePath = source;
            binding.TargetPath = target;
            binding.BindingMode = mode;
            if (canBind())
                binding.Bind();
            return this;
        }
    }
}
