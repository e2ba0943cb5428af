/*
 * The licence operation a WelrotecOperation asks for.
 */
namespace Miratia.WISCE.UI.Views.Commands.Implementation
{
    public enum WelrotecOperationType
    {
        Activate,
        Deactivate
    }
}
