using System.Configuration.Assemblies;
namespace Miratia.WISCE.Entities.Properties {
    [System.ComponentModel.LicenseProvider(typeof(Miratia.WISCE.Entities.LicenseProvider))]
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        static Settings() {
            global::System.ComponentModel.LicenseManager.Validate(typeof(Settings));
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
