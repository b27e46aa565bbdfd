/*
 * Drives the Config front end against a configuration store that SWLIB_CONFIG_FILE points at a
 * per-test XML file. Each test initialises the store and builds contexts and parameters, then
 * either saves and reopens the store or checks which requests it refuses. The Configlib collection
 * keeps these tests from running in parallel, which matters because the environment variable is
 * process-wide.
 */
using System;
using System.IO;
using System.Net;
using Taltezo.Services.Configuration.Configlib;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>
    /// The Config front end over the configuration store the swlibDLL stand-in keeps in the file
    /// SWLIB_CONFIG_FILE names.
    /// </summary>
    [Collection("Configlib")]
    public class ServicesConfigTests : IDisposable
    {
        /// <summary>
        /// xunit builds a new instance for each test, so every test gets its own file name.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "config-" + Guid.NewGuid() + ".xml");
        private readonly PicdConnectionInfo _engine = new PicdConnectionInfo(IPAddress.Loopback, 31001);
        private readonly Config _config = new Config(Config.ConfigMode.Headless, new Picd());

        public ServicesConfigTests()
        {
            Environment.SetEnvironmentVariable("SWLIB_CONFIG_FILE", _file);
        }

        public void Dispose()
        {
            // The store is closed before its file is deleted and the variable cleared, so the next
            // test starts with no leftover data.
            _config.Close();
            File.Delete(_file);
            Environment.SetEnvironmentVariable("SWLIB_CONFIG_FILE", null);
        }

        [Fact]
        public void ContextAndParameterAddedSavedAndReadBackAfterReopening()
        {
            Assert.True(_config.Init(_engine));
            ConfigContext vessel = _config.AddContext("Vessel", _config.RootContext);
            ConfigContext geometry = _config.AddContext("Geometry", vessel, null);
            Assert.NotNull(_config.AddParam("LOA", "80.5", geometry));
            Assert.True(_config.Save());
            // Closing after Save and then calling Init again makes the reads below come from the
            // saved file.
            _config.Close();

            Assert.True(_config.Init(_engine));
            // A null parent and RootContext both reach the top level, which is how Vessel is found
            // on both lines.
            ConfigContext reread = _config.GetContextByName("Geometry", _config.GetContextByName("Vessel", null));
            Assert.Equal("Geometry", _config.GetContextByIndex(0, _config.GetContextByName("Vessel", _config.RootContext)).Name);
            Assert.Equal("80.5", _config.GetParamByName("LOA", reread).Value);
            Assert.Equal("LOA", _config.GetParamByIndex(0, reread).Name);
            // Geometry holds one parameter, so index 1 is past the end and yields null.
            Assert.Null(_config.GetParamByIndex(1, reread));
        }

        [Fact]
        public void ChangesLeftUnsavedAreDroppedByClose()
        {
            Assert.True(_config.Init(_engine));
            ConfigContext network = _config.AddContext("Network", null);
            ConfigParam port = _config.AddParam("Port", "31001", network);
            _config.AddContext("Old", network);
            Assert.True(_config.Save());

            Assert.True(_config.SetParam(port, "4000"));
            Assert.True(_config.DeleteContext(_config.GetContextByName("Old", network)));
            // Closing without another Save discards the new port value and the deletion, so the
            // reopened store still holds the saved state.
            _config.Close();

            Assert.True(_config.Init(_engine));
            network = _config.GetContextByName("Network", null);
            Assert.Equal("31001", _config.GetParamByName("Port", network).Value);
            Assert.NotNull(_config.GetContextByName("Old", network));
        }

        [Fact]
        public void WhatTheStoreRefusesIsAnsweredByNullOrFalse()
        {
            Assert.True(_config.Init(_engine));
            ConfigContext network = _config.AddContext("Network", null);
            Assert.Null(_config.AddContext("Network", null));
            _config.AddParam("Port", "31001", network);
            Assert.Null(_config.AddParam("Port", "1", network));
            Assert.False(_config.SetParamByName("Address", "127.0.0.1", network));
            Assert.True(_config.SetParamByName("Port", "4000", network));
            Assert.False(_config.DeleteContext(_config.RootContext));

            // The INTEGER meta info is made by a direct native call and then wrapped. With it
            // attached, the store refuses "many" and "3.5", and the parameter keeps 3.
            ConfigMetaInfo integer = new ConfigMetaInfo(ConfiglibDLLConfig_CreateMetaInfo(Config.MetaInfoTypeId.INTEGER, "Count"));
            Assert.Null(_config.AddParam("Count", "many", network, integer));
            ConfigParam count = _config.AddParam("Count", "3", network, integer);
            Assert.False(_config.SetParam(count, "3.5"));
            Assert.Equal(3, count.ValueInteger);
        }

        [System.Runtime.InteropServices.DllImport("swlibDLL.dll")]
        private static extern IntPtr ConfiglibDLLConfig_CreateMetaInfo(Config.MetaInfoTypeId type, string name);
    }
}
