/*
 * Names of the system templates the start dialog (NewSystemForm) offers.
 */
namespace Miratia.WISCE.UI.Views.PopUps
{
    public static class Configuration
    {
        public const string Default = "Default";
        public const string Smart = "Smart";
        public const string Trilogi = "Trilogi";
    }
}
