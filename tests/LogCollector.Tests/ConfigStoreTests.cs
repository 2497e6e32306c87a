using System;
using System.IO;
using Telravio.Common.Configs;
using Xunit;

public class ConfigStoreTests
{
    [Fact]
    public void SettingsComeFromAppSettingsElseFromTheOptionDefault()
    {
        string file = Path.GetTempFileName();
        try
        {
            File.WriteAllText(file, "<configuration><appSettings><add key=\"BaseFolders:LogFolder\" value=\"%HOME%/logs\" /></appSettings></configuration>");
            var folders = new ConfigStore(null, file).Build<SharedConfigurations.IBaseFolders>();
            Assert.Equal(Environment.GetEnvironmentVariable("HOME") + "/logs", folders.LogFolder);
            Assert.Equal(Environment.ExpandEnvironmentVariables(@"%ProgramData%\Zalrevel Medical\TELRAVIO\Config"), folders.ConfigFolder);
        }
        finally
        {
            File.Delete(file);
        }
    }
}
