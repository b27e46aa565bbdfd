using System;
using System.IO;
using System.Runtime.InteropServices;
using static Taltezo.Services.Configuration.Configlib.Config;
using Taltezo.Services.Configuration.Configlib;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>
    /// The configuration tree behind ConfigContext, ConfigParam and ConfigMetaInfo. The tree calls
    /// are those the managed Config front end makes (it is not in the build yet).
    /// </summary>
    [Collection("Configlib")]
    public class NativeConfiglibTests
    {
        [DllImport("swlibDLL.dll")] static extern IntPtr ConfiglibDLLConfig_Open(string file);
        [DllImport("swlibDLL.dll")] static extern void ConfiglibDLLConfig_Close();
        [DllImport("swlibDLL.dll")] static extern bool ConfiglibDLLConfig_Save(string file);
        [DllImport("swlibDLL.dll")] static extern IntPtr ConfiglibDLLConfig_AddContext(string name, IntPtr parent, IntPtr meta);
        [DllImport("swlibDLL.dll")] static extern IntPtr ConfiglibDLLConfig_AddParam(string name, string value, IntPtr context, IntPtr meta);
        [DllImport("swlibDLL.dll")] static extern IntPtr ConfiglibDLLConfig_GetContextByName(string name, IntPtr parent);
        [DllImport("swlibDLL.dll")] static extern IntPtr ConfiglibDLLConfig_GetParamByName(string name, IntPtr context);
        [DllImport("swlibDLL.dll")] static extern IntPtr ConfiglibDLLConfig_CreateMetaInfo(MetaInfoTypeId type, string name);

        [Fact]
        public void ParamAddedSavedAndReadBackWithItsMetaInfo()
        {
            string file = Path.Combine(Path.GetTempPath(), "native-config-" + Guid.NewGuid() + ".xml");
            try
            {
                IntPtr root = ConfiglibDLLConfig_Open(file);
                ConfigContext vessel = new ConfigContext(ConfiglibDLLConfig_AddContext("Vessel", root, IntPtr.Zero));
                vessel.Description = "Main hull & <deck>";
                ConfigMetaInfo length = new ConfigMetaInfo(ConfiglibDLLConfig_CreateMetaInfo(MetaInfoTypeId.INTEGER, "Length"));
                length.Max = "400";
                Assert.True(length.Lock());
                ConfigParam param = new ConfigParam(ConfiglibDLLConfig_AddParam("Length", "120", vessel.UnmanagedHandle, length.UnmanagedHandle));
                Assert.Equal(120, param.ValueInteger);
                Assert.Equal(vessel, param.Context);
                Assert.True(ConfiglibDLLConfig_Save(null));
                ConfiglibDLLConfig_Close();

                root = ConfiglibDLLConfig_Open(file);
                ConfigContext reloaded = new ConfigContext(ConfiglibDLLConfig_GetContextByName("Vessel", root));
                ConfigParam readBack = new ConfigParam(ConfiglibDLLConfig_GetParamByName("Length", reloaded.UnmanagedHandle));
                Assert.Equal("Main hull & <deck>", reloaded.Description);
                Assert.Equal(new ConfigContext(root), reloaded.Parent);
                Assert.Equal("120", readBack.Value);
                Assert.Equal(MetaInfoTypeId.INTEGER, readBack.MetaInfo.TypeId);
                Assert.Equal("400", readBack.MetaInfo.Max);
                Assert.True(readBack.MetaInfo.Locked);
            }
            finally
            {
                ConfiglibDLLConfig_Close();
                File.Delete(file);
            }
        }

        [Fact]
        public void MetaInfoRefusesWhatItsTypeOrLockForbids()
        {
            ConfigMetaInfo text = new ConfigMetaInfo(ConfiglibDLLConfig_CreateMetaInfo(MetaInfoTypeId.STRING, "Name"));
            Assert.Throws<ConfigException>(() => text.Min = "1");
            text.MaxLength = 8;
            Assert.Null(text.Decimals);
            Assert.True(text.Lock());
            Assert.Throws<ConfigException>(() => text.MaxLength = 9);
            Assert.Equal(8, text.MaxLength);

            ConfigMetaInfo choice = new ConfigMetaInfo(ConfiglibDLLConfig_CreateMetaInfo(MetaInfoTypeId.ENUM, "Kind"));
            Assert.True(choice.AddEnumValue("Ship", "A ship"));
            Assert.False(choice.AddEnumValue("Ship"));
            Assert.Equal("A ship", choice.GetEnumValue(0).Description);
            Assert.Null(choice.GetEnumValue(1));
        }
    }
}
