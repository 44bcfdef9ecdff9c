/*
 * Tests of the setup utility helpers: MAC address formatting, validation of license path settings,
 * and running the analysis server registration. The registration test writes a shell script that
 * records its arguments and exits with a chosen code, then calls the helper through reflection, so
 * it needs a host with sh and chmod.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Dordanor.Vellelio.SetupUtilityApp;
using Xunit;

namespace Basics.Tests
{
    public class SetupUtilityTests
    {
        // S1/S5: host IDs as "AA-BB-CC-DD-EE-FF" per Ethernet adapter.
        [Fact]
        public void S1_HostIds()
        {
            var macs = MacAddressHelper.GetMacAddresses();
            // An empty dictionary also passes, as Assert.All checks only the keys present.
            Assert.All(macs.Keys, mac => Assert.Matches("^([0-9A-F]{2}-){5}[0-9A-F]{2}$", mac));
        }

        // S3: every ';'-separated entry must be an existing file or port@host.
        [Theory]
        [InlineData("{file}", true)]
        [InlineData("6200@licsrv", true)]
        [InlineData("6200@licsrv;{file}", true)]
        [InlineData("", false)]
        [InlineData("6200@licsrv;", false)]
        [InlineData("port@licsrv", false)]
        [InlineData("1@2@3", false)]
        [InlineData("{file}.missing", false)]
        public void S3_IsValidLicensePath(string setting, bool valid)
        {
            var file = Path.GetTempFileName();
            try
            {
                // {file} becomes a real temp file; a trailing ';' leaves an empty entry, and a
                // non-numeric port or a second '@' makes an entry invalid.
                Assert.Equal(valid, LicenseHelper.IsValidLicensePath(setting.Replace("{file}", file)));
            }
            finally { File.Delete(file); }
        }

        // S4: the analysis server is run with /silent and the (un)registration switch; its exit code decides.
        [Theory]
        [InlineData(0, true)]
        [InlineData(3, false)]
        public void S4_RegistrationProcess(int exitCode, bool success)
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var server = Path.Combine(dir, "server.sh");
            File.WriteAllText(server, $"#!/bin/sh\necho \"$@\" > \"{dir}/args\"\nexit {exitCode}\n");
            Process.Start("chmod", "+x " + server).WaitForExit();
            var run = typeof(LicenseHelper).Assembly.GetType("Dordanor.Vellelio.SetupUtilityApp.VellelioAnalysisRegistrationHelper")
                .GetMethod("RunVellelioAnalysisRegProcess");

            // Invoked as a static method with the server path, a flag, the switch and the
            // description that appears in the message.
            var (ok, message) = ((bool, string))run.Invoke(null, new object[] { server, false, "/regserverperuser", "per-user registration" });
            // A server path that does not exist yields false.
            var (missingOk, _) = ((bool, string))run.Invoke(null, new object[] { server + ".missing", false, "/regserver", "x" });

            Assert.Equal(success, ok);
            Assert.Equal(success ? "Registry clean up for per-user registration successful." : "Registry clean up failed during per-user registration", message);
            // The script saw /silent before the given switch.
            Assert.Equal("/silent /regserverperuser", File.ReadAllText(Path.Combine(dir, "args")).Trim());
            Assert.False(missingOk);
            Directory.Delete(dir, true);
        }
    }
}
