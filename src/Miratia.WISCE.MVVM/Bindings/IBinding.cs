/*
 * Declares a binding that can be attached and later detached.
 */
namespace Miratia.WISCE.MVVM.Bindings
{
    public interface IBinding
	{
		void Bind();
        void Unbind();
	}
}
