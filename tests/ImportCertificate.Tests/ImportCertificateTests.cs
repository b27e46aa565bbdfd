/*
 * Each test runs ImportCertificate.exe as a separate mono process and checks only its exit code,
 * which RunAs sign-extends from its low byte. MakeCertificateFile gives each test that needs one a
 * fresh self-signed DER certificate in the temp folder, and that test deletes what it made in a
 * finally block. The import test also takes its certificate back out of the machine's Root store,
 * so the next run finds it absent again. The write-access test runs a temp copy of the tool as the
 * nobody account through runuser.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace ImportCertificate.Tests
{
    /// <summary>Runs the built certificate tool as a user would, under Mono.</summary>
    public class ImportCertificateTests
    {
        private static readonly string Exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ImportCertificate.exe");

        private static int Run(params string[] args)
        {
            return RunAs(null, Exe, args);
        }

        /// <summary>Runs the tool at exe as another user (runuser, which needs root) or, with null, as this one.</summary>
        private static int RunAs(string user, string exe, params string[] args)
        {
            // Only the tool's path is quoted; the arguments are joined with single spaces as they
            // stand.
            var command = "\"" + exe + "\" " + string.Join(" ", args);
            var psi = new ProcessStartInfo(user == null ? "mono" : "runuser", user == null ? command : "-u " + user + " -- mono " + command)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var p = Process.Start(psi))
            {
                // Both redirected streams are read to the end and dropped, so the tool's output
                // stays out of the test log.
                p.StandardOutput.ReadToEnd();
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                // Example: an exit of -2 reaches the process as 254, and (sbyte)254 gives -2
                // again; 0 and 1 pass through unchanged.
                return (sbyte)p.ExitCode; // the shell keeps only the low byte of a negative exit code
            }
        }

        private static string MakeCertificateFile(out X509Certificate2 certificate)
        {
            // Mono has no CertificateRequest: openssl makes the self-signed certificate.
            var stem = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // -nodes leaves the key unencrypted, so openssl asks for no passphrase; -days 1 keeps
            // the certificate short-lived.
            var psi = new ProcessStartInfo("openssl", "req -x509 -newkey rsa:2048 -nodes -days 1 -subj \"/CN=ImportCertificate test\" -keyout \"" + stem + ".key\" -outform DER -out \"" + stem + ".cer\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            using (var p = Process.Start(psi))
            {
                p.StandardError.ReadToEnd();
                p.WaitForExit();
            }
            // The tool is handed only the .cer file, so the key is deleted at once.
            File.Delete(stem + ".key");
            // Loaded here so the import test's finally block can remove this exact certificate
            // from the store.
            certificate = new X509Certificate2(stem + ".cer");
            return stem + ".cer";
        }

        /// <summary>
        /// -c checks and -i imports: the check gives 0 while the certificate is absent, the import
        /// gives 0, and the same check then gives 1.
        /// </summary>
        [Fact]
        public void CheckImportCheck()
        {
            X509Certificate2 certificate;
            var file = MakeCertificateFile(out certificate);
            try
            {
                Assert.Equal(0, Run("-c", "-spc", file));
                Assert.Equal(0, Run("-i", "-spc", file));
                Assert.Equal(1, Run("-c", "-spc", file));
            }
            finally
            {
                // Undoes the import in LocalMachine Root, which needs the same write access the
                // import had; it runs even when an assertion failed.
                var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                store.Remove(certificate);
                store.Close();
                File.Delete(file);
            }
        }

        [Fact]
        public void ImportWithoutWriteAccessGivesMinusTwo()
        {
            // nobody cannot write the machine store (/usr/share/.mono/certs); Mono refuses with
            // UnauthorizedAccessException. nobody may not reach the build folder, so it runs a copy
            // in the temp folder.
            X509Certificate2 certificate;
            var file = MakeCertificateFile(out certificate);
            // A fresh GUID-named folder, removed with its contents by the recursive delete below.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                File.Copy(Exe, Path.Combine(folder, "ImportCertificate.exe"));
                Assert.Equal(-2, RunAs("nobody", Path.Combine(folder, "ImportCertificate.exe"), "-i", "-spc", file));
            }
            finally
            {
                Directory.Delete(folder, true);
                File.Delete(file);
            }
        }

        [Fact]
        public void MissingFileGivesMinusThree()
        {
            // A GUID-named path in the temp folder that was never created.
            Assert.Equal(-3, Run("-c", "-spc", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cer")));
        }

        [Fact]
        public void BadArgumentsGiveMinusOne()
        {
            // -x is not an option the tool knows.
            Assert.Equal(-1, Run("-x"));
        }
    }
}
