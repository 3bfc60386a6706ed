using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace PluginInstaller.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)SettingsBase.Synchronized(new Settings());
    }
}
