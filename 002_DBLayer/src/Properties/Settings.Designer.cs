using System.Configuration;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace DBLayer.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("Provider=SQLNCLI.1;Data Source=db-server.example\\DPUSERVER;Integrated Security=SSPI;Initial Catalog=dpuserver")]
        [DebuggerNonUserCode]
        public string ConnectionString
        {
            get
            {
                return (string)this["ConnectionString"];
            }
        }
    }
}
