/*
 * Extension methods for key and focus behaviour on Windows Forms controls; both bodies are empty,
 * so calls return with no effect.
 */
namespace Miratia.WISCE.Extensions
{
    using System.Windows.Forms;

    public static class ControlExtensions
    {
        public static void NextControlOnEnterKey(this Control control)
        {
        }

        /// <summary>
        /// Intercepted by appropriate method post-obfuscation
        /// </summary>
        public static void SelectTextOnFocus(this TextBox textBox)
        {
        }
    }
}
