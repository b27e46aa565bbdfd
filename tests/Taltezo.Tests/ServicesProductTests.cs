/*
 * Checks TaltezoProductUtils in two ways. Every product value written with ToString(p, true) must
 * parse back to itself, except the two that name no model. GetProductVersion must read the version
 * from the version file one directory above the folder it is given, here dir for dir/bin.
 */
using System;
using System.IO;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.Tests
{
    public class ServicesProductTests
    {
        [Fact]
        public void EveryProductNameParsesBackToItsProduct()
        {
            foreach (TaltezoProduct p in Enum.GetValues(typeof(TaltezoProduct)))
            {
                // "DPS" alone names no model and parses to Unknown, as "Taltezo" does.
                bool family = p == TaltezoProduct.Unknown || p == TaltezoProduct.DPS;
                Assert.Equal(family ? TaltezoProduct.Unknown : p, TaltezoProductUtils.Parse(TaltezoProductUtils.ToString(p, true)));
            }
        }

        [Fact]
        public void ProductVersionIsReadFromVersionFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "svc-ver-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            try
            {
                // Only the number on the first line is expected back; the second line must not
                // disturb parsing.
                File.WriteAllText(Path.Combine(dir, TaltezoProductUtils.VERSION_FILE_NAME), "Version 4.2.17\nbuilt by CI\n");
                CaldeviaVersion v = TaltezoProductUtils.GetProductVersion(Path.Combine(dir, "bin"));
                Assert.True(v.IsValid);
                Assert.Equal("4.2.17", v.ToString());
            }
            finally { Directory.Delete(dir, true); }
        }
    }
}
