using System.Windows.Forms;


namespace Miratia.WISCE.MVVM.Bindings
{
    public class Binding: BindingBase
    {
        /// <summary>
        /// Fields that the SourcePath and ValueConverter properties do not use; both getters always
        /// return null.
        /// </summary>
        MemberPath _path= null;
        IConverter _converter = null;
        public MemberPath SourcePath
        {
            get
            {
                return null;
            }
            set
            { }
        }

        public IConverter ValueConverter
        {
            get
            {
                return null;
            }
            set
            { }
        }

        /// <summary>
        /// Bind and Unbind override the abstract pair in BindingBase and are the only members
        /// callers reach.
        /// </summary>
        public override void Bind()
        {
        }

        public override void Unbind()
        {
        }
        private void UpdateTarget()
        {
        }
        private void UpdateSource()
        {  
        }
    }
}
