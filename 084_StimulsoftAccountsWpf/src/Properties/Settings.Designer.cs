using System.CodeDom.Compiler;
using System.Configuration;

namespace Stimulsoft.Accounts.Wpf.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
	internal sealed class Settings : ApplicationSettingsBase
	{
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        private static Settings defaultInstance = ((Settings)(object)Synchronized((Settings)new Settings()));
    }
}
