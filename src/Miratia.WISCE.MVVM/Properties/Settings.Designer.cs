using System.Runtime.CompilerServices;

namespace Miratia.WISCE.MVVM.Properties {
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));

		/// <summary>Gets the default settings object.</summary>
		public static Settings Default {
			get { return null; }
		}

		/// <summary>Initializes a new instance of the <see cref="Settings"/> class.</summary>
		public Settings() { }
	}
}
