using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Taltezo.HmiLib.Utils;
using Xunit;
using ApplicationContext = Taltezo.Services.AppFramework.ApplicationContext;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>An external tool started by the launcher, the way a Tools menu entry hands it over.</summary>
    public class ToolLauncherTests
    {
        /// <summary>
        /// The launcher looks for "folder\tool"; Mono finds that file only when it maps backslashes
        /// (MONO_IOMAP=all, as README and .ci/run run the tests).
        /// </summary>
        private sealed class BackslashPathsFactAttribute : FactAttribute
        {
            public BackslashPathsFactAttribute()
            {
                if (Environment.GetEnvironmentVariable("MONO_IOMAP") != "all")
                    Skip = "needs MONO_IOMAP=all: the launcher joins folder and tool with a backslash";
            }
        }

        [BackslashPathsFact]
        public void ToolIsStartedInItsFolderWithItsArguments()
        {
            string folder = Environment.CurrentDirectory;
            string tool = Path.Combine(folder, "launch-probe.sh");
            string effect = Path.Combine(folder, "launch-probe.out");
            File.WriteAllText(tool, "#!/bin/sh\necho \"$PWD $*\" > launch-probe.out\n");
            Process.Start("chmod", "+x " + tool).WaitForExit();
            var launcher = new ExternalApplicationExecuter(new ApplicationContext());
            var exited = new ManualResetEvent(false);
            launcher.ApplicationExited += delegate { exited.Set(); };
            try
            {
                // The folder written from the root, as the code takes it; the engine is left running.
                launcher.ExecuteApplication("launch-probe.sh", "-vessel North", folder.Replace('/', '\\'), false, false);
                Assert.True(exited.WaitOne(20000), "the tool did not exit");
                Assert.Equal(folder + " -vessel North", File.ReadAllText(effect).Trim());
            }
            finally
            {
                File.Delete(tool);
                File.Delete(effect);
            }
        }
    }
}
