using System;
using System.IO;
using Taltezo.HmiLib.Models.DataEntities;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>The OS image build of the unit, read from c:\WERUNTIME.INI (here a file of that name in the working folder).</summary>
    public class PlatformInfoTests
    {
        [Fact]
        public void BuildNumberAndDateComeFromTheRuntimeIni()
        {
            const string ini = @"c:\WERUNTIME.INI";
            // Under MONO_IOMAP Mono wants a folder "c:" before it opens the file, and only a move
            // (not a write) leaves the name as it is.
            Directory.CreateDirectory("c:");
            File.WriteAllText("WERUNTIME.tmp", "[RunTimeID]\r\nRunTimeOEMRev=2.31.7\r\nWEBuildDate=2019-03-14 10:22:05\r\n");
            File.Move("WERUNTIME.tmp", ini);
            try
            {
                Assert.Equal("2.31.7", PlatformInfo.Instance.OsImageBuildNo);
                Assert.Equal(new DateTime(2019, 3, 14, 10, 22, 5), PlatformInfo.Instance.OsImageBuildDate);
            }
            finally
            {
                File.Delete(ini);
                Directory.Delete("c:");
            }
        }
    }
}
