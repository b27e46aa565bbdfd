/*
 * Checks that the user and machine registry configuration stores keep values under a key per
 * application name. A name that was never written must fall back to the default. Both names carry
 * a GUID so runs cannot collide, and the finally block removes the SOFTWARE\Taltezo subtrees from
 * both hives.
 */
using System;
using Microsoft.Win32;
using Taltezo.Services.Configuration;
using Xunit;

namespace Taltezo.Tests
{
    public class ServicesRegistryTests
    {
        [Fact]
        public void RegistryStoresKeepEachApplicationsValues()
        {
            string a = "SvcTestA" + Guid.NewGuid().ToString("N"), b = "SvcTestB" + Guid.NewGuid().ToString("N");
            try
            {
                // Each store is disposed before fresh instances read the values back, which shows
                // the values outlive the object that wrote them.
                using (IConfiguration user = new UserRegistryConfiguration(a))
                    Assert.True(user.SetInt("Port", 4001));
                using (IConfiguration system = new SystemRegistryConfiguration(a))
                    Assert.True(system.SetString("Host", "127.0.0.1"));

                Assert.Equal(4001, new UserRegistryConfiguration(a).GetInt("Port", 0));
                Assert.Equal(0, new UserRegistryConfiguration(b).GetInt("Port", 0));
                Assert.Equal("127.0.0.1", new SystemRegistryConfiguration(a).GetString("Host", ""));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Taltezo\" + a, false);
                // With false, DeleteSubKeyTree does not throw when a key was never created, for
                // example if an earlier set failed.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Taltezo\" + a, false);
            }
        }
    }
}
