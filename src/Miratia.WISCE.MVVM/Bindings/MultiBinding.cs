using System.Collections.Generic;
using System.Linq;

namespace Miratia.WISCE.MVVM.Bindings
{
    public class MultiBinding : BindingBase
    {
        #region fields
        const string InnumeracyConvertMessage = "Multibinings always require a value converter to be defined.";
        List<MemberPath> paths;
        IMultiConverter innumeratingValueConverter;
        #endregion

        #region properties
        /// <summary>
        /// Gets the path objects used to define this binding.
        /// </summary>
        public List<MemberPath> SourcePaths
        {
            get
            {
                return (paths == null) ? paths = new List<MemberPath>() : paths;
            }
        }

        /// <summary>
        /// Gets or sets the value converter that this binding uses
        /// when transfering data. This value by default is null
        /// unless inferred through the registered converters.
        /// </summary>
        public IMultiConverter ValueConverter
        {
            get { return innumeratingValueConverter; }
            set
            {
                if (value == null)
                    throw new ArallBindingException(InnumeracyConvertMessage);

                innumeratingValueConverter = value;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Adds a source: the dotted member path starting at subject.
        /// </summary>
        public void AddSource(object subject, string path)
        {
            SourcePaths.Add(MemberPath.Create(subject, path));
        }

        /// <summary>
        /// Binds each element of the data path, causing property changed notifications
        /// to be rerouted to this binding, and sets the target once.
        /// </summary>
        public override void Bind()
        {
            BindPaths();
            UpdateTarget();
        }

        /// <summary>
        /// Sets the target to the converted values of all sources.
        /// </summary>
        void UpdateTarget()
        {
            Transfer(SourcePaths, TargetPath, () => ValueConverter.Convert(SourcePaths.Select(path => path.GetValue()).ToArray(), TargetPath.ValueType));
        }

        /// <summary>
        /// Unbinds all binding elements from notifying this binding of change.
        /// </summary>
        public override void Unbind()
        {
            UnbindPaths();
        }

        void BindPaths()
        {
            foreach (MemberPath path in SourcePaths)
            {
                path.Binding = this;
                path.Callback = UpdateTarget;
                path.UpdateMode = UpdateMode;
                path.Bind();
            }
        }

        void UnbindPaths()
        {
            foreach (MemberPath path in SourcePaths)
                path.Unbind();
        }
        #endregion
    }
}
