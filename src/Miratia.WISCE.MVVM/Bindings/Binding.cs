using System;
using System.Windows.Forms;


namespace Miratia.WISCE.MVVM.Bindings
{
    public class Binding: BindingBase
    {
        /// <summary>
        /// Backing fields for the SourcePath and ValueConverter properties.
        /// </summary>
        MemberPath _path= null;
        IConverter _converter = null;
        public MemberPath SourcePath
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
            }
        }

        public IConverter ValueConverter
        {
            get
            {
                return _converter;
            }
            set
            {
                _converter = value;
            }
        }

        /// <summary>
        /// Sets the source to the dotted member path starting at subject.
        /// </summary>
        public void SetSource(object subject, string path)
        {
            SourcePath = MemberPath.Create(subject, path);
        }

        /// <summary>
        /// Listens to the source, and to the target unless the mode is OneWay, then moves the
        /// value once: to the source in OneWayToSource mode, else to the target.
        /// </summary>
        public override void Bind()
        {
            if (SourcePath == null || TargetPath == null)
                throw new ArallBindingException(BINDING_ERROR_PARAMS);
            SourcePath.UpdateMode = TargetPath.UpdateMode = UpdateMode;
            SourcePath.Binding = TargetPath.Binding = this;
            SourcePath.Callback = UpdateTarget;
            TargetPath.Callback = UpdateSource;
            if (BindingMode != BindingMode.OneWayToSource)
                SourcePath.Bind();
            if (BindingMode != BindingMode.OneWay)
                TargetPath.Bind();
            if (BindingMode == BindingMode.OneWayToSource)
                UpdateSource();
            else
                UpdateTarget();
        }

        public override void Unbind()
        {
            SourcePath.Unbind();
            TargetPath.Unbind();
        }

        /// <summary>
        /// Moves the source value, converted, to the target.
        /// </summary>
        public void UpdateTarget()
        {
            Transfer(SourcePath, TargetPath, () => _converter == null ? SourcePath.GetValue() : _converter.Convert(SourcePath.GetValue(), TargetPath.ValueType));
        }

        /// <summary>
        /// Moves the target value, converted back, to the source.
        /// </summary>
        private void UpdateSource()
        {
            if (Transfer(TargetPath, SourcePath, () => _converter == null ? TargetPath.GetValue() : _converter.ConvertBack(TargetPath.GetValue(), SourcePath.ValueType)))
                OnBindingUpdated(EventArgs.Empty);
        }
    }
}
