using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;

namespace ImportCertificate
{
    internal class Program
    {
        /// <summary>
        /// Describes the programs operation mode
        /// </summary>
        private enum ProgramMode
        {
            Error,
            Check,
            Import
        }

        /// <summary>
        /// Program entry point.
        /// This program can work in two operation modes:
        /// Check mode: "ImportCertificate.exe -c -spc [certificate]" (certificate is the full path to the certificate). Will return 0 for
        /// non-installed certificates and 1 for installed certificate. Negative values are for potential errors.
        /// Import mode. "ImportCertificate.exe -i -spc [certificate]" will import the speciefied certificate. Returns 0 for success and negative
        /// values for various errors. All Error messages is shown in the command line.         
        /// </summary>
        private static int Main(string[] args)
        {
            Console.WriteLine("Lormemex Taltezo AS certificate tool");
            string certificateFileName, password;
            var mode = ExtractArguments(args, out certificateFileName, out password);
            // Exit codes: -1 bad arguments, -2 import failed, -3 file missing. In check mode 1
            // means installed and 0 means not installed, so callers must not read 0 as success
            // there.
            switch (mode)
            {
                case ProgramMode.Check:
                    // The file's existence is tested here so that a missing file is reported as -3
                    // rather than surfacing as a load error inside the certificate methods.
                    if (File.Exists(certificateFileName))
                    {
                        // Load and permission failures also come back as false, so exit code 0
                        // covers both "not in the store" and "could not tell".
                        if (CheckCertificate(certificateFileName, password))
                        {
                            Console.WriteLine("Certificate {0} was successfully checked", Path.GetFileName(certificateFileName));
                            return 1;
                        }
                        else
                        {
                            Console.WriteLine("Certificate {0} doesn't exist or existence could not be detirmined", Path.GetFileName(certificateFileName));
                            return 0;
                        }
                    }
                    Console.WriteLine("File not found: {0}", certificateFileName);
                    return -3;
                case ProgramMode.Import:
                    if (File.Exists(certificateFileName))
                    {
                        // Any caught failure during load, permission demand or store access ends
                        // up as -2.
                        if (InstallCertificate(certificateFileName, password))
                        {
                            Console.WriteLine("Certificate {0} was successfully imported", Path.GetFileName(certificateFileName));
                            return 0;
                        }
                        else
                        {
                            Console.WriteLine("Failed to import certificate {0}", Path.GetFileName(certificateFileName));
                            return -2;
                        }
                    }
                    Console.WriteLine("File not found: {0}", certificateFileName);
                    return -3;
                case ProgramMode.Error:
                default:
                    break;
            }
            return -1;
        }

        /// <summary>
        /// Retrieves and validates the certificate file name and password 
        /// as well as the program mode given on the command line.
        /// </summary>
        /// <param name="arguments">The argument list given on the command line.</param>
        /// <param name="fileName">Destination string to store the retrieved certificate location in.</param>
        /// <param name="password">Destination string to store the retrieved certificate password in.</param>
        /// <returns><c>ProgramMode.Error</c> if an error occurred during the parsing, the parsed program mode otherwise.</returns>
        private static ProgramMode ExtractArguments(string[] arguments, out string fileName, out string password)
        {
            // Both outputs are set up front because out parameters must be assigned on every
            // return path, including the error ones.
            fileName = string.Empty;
            password = string.Empty;
            var mode = ProgramMode.Error;
            // Options are positional: mode first, then "-spc" and the path, so "-spc x -c" is
            // rejected. All flag matches ignore case.
            if (arguments.Length==3)
            {
                // The mode is parsed before the flag check, so an unknown mode prints its own
                // usage line and still yields Error even when "-spc" is correct.
                mode = ParseProgramMode(arguments[0]);
                if (String.Equals(arguments[1], "-spc", StringComparison.OrdinalIgnoreCase))
                {
                    // With three arguments the password stays empty, and that empty string is what
                    // the certificate loader receives.
                    fileName = arguments[2];
                    return mode;
                }
                Console.WriteLine("Invalid parameteres. Usage: ImportCertificate -c|-i -spc [certificate path]");
                return ProgramMode.Error;
            }
            else if (arguments.Length==5)
            {
                mode = ParseProgramMode(arguments[0]);

                if (String.Equals(arguments[1], "-spc", StringComparison.OrdinalIgnoreCase) &&
                    String.Equals(arguments[3], "-pi", StringComparison.OrdinalIgnoreCase))
                {
                    fileName = arguments[2];
                    password = arguments[4];
                    return mode;
                }
                Console.WriteLine("Invalid parameteres. Usage: ImportCertificate -c|-i -spc [certificate path] -pi [password]");
                return ProgramMode.Error;
            }
            Console.WriteLine("Invalid number of parameteres. Usage: ImportCertificate -c|-i -spc [certificate path]");
            return ProgramMode.Error;
        }

        /// <summary>
        /// Verifies and retrieves the program operation mode
        /// </summary>
        /// <param name="candidate">Value that will be interpreted</param>
        /// <returns>The program mode that should be used</returns>
        private static ProgramMode ParseProgramMode(string candidate)
        {
            if (String.Equals(candidate, "-c", StringComparison.OrdinalIgnoreCase))
            {
                return ProgramMode.Check;
            }
            else if (String.Equals(candidate, "-i", StringComparison.OrdinalIgnoreCase))
            {
                return ProgramMode.Import;
            }
            Console.WriteLine("Invalid parameteres. Usage: ImportCertificate -c|-i -spc [certificate path] -pi [password]");            
            return ProgramMode.Error;
        }

        /// <summary>
        /// Checks whether the given certificate is present in the local machine's root store.
        /// </summary>
        /// <param name="cerFileName">Full path to the certificate file.</param>
        /// <param name="password">Password of the certificate file.</param>
        /// <returns><c>true</c> if the certificate is installed, <c>false</c> otherwise.</returns>
        private static bool CheckCertificate(string cerFileName, string password)
        {
            // Only CryptographicException and SecurityException are caught; any other exception
            // propagates out of Main.
            try
            {
                // Define our permissions, must have UnmanagedCode permission so we can import the certificate
                var permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                // Demand the permissions
                permission.Demand();

                // Open our certificate file
                var certificate = new X509Certificate2(cerFileName, password);
                // The machine-wide trusted root store is used, not the current user's, so other
                // accounts on the machine see the same result.
                var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                // Read-only access is enough for a lookup and avoids needing write access to the
                // store.
                store.Open(OpenFlags.ReadOnly);
                // The lookup compares certificate objects, not file paths, so a store entry loaded
                // from a different file can still match.
                var ret = store.Certificates.Contains(certificate);
                store.Close();
                return ret;
            }
            catch (CryptographicException ex)
            {
                Console.WriteLine("Error while importing certificate: {0}", ex.Message);
                return false;
            }
            catch (SecurityException ex)
            {
                Console.WriteLine("Error while importing certificate: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Adds the certificate file, opened with the given password, to the local machine's
        /// trusted root store. Returns true when the add completes, false after a reported
        /// cryptographic, security or access error.
        /// </summary>
        private static bool InstallCertificate(string cerFileName, string password)
        {
            try
            {
                // Define our permissions, must have UnmanagedCode permission so we can import the certificate
                var permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                // Demand the permissions
                permission.Demand();

                // Open our certificate file
                var certificate = new X509Certificate2(cerFileName, password);
                // Open up our store
                var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                // Open the store for reading and writing
                store.Open(OpenFlags.ReadWrite);
                // Add our certificate to the store
                store.Add(certificate);
                // Reached only when the add did not throw. An exception skips this line and goes
                // straight to the catch blocks.
                store.Close();
                return true;
            }
            catch (CryptographicException ex)
            {
                Console.WriteLine("Error while importing certificate: {0}", ex.Message);
                return false;
            }
            catch (SecurityException ex)
            {
                Console.WriteLine("Error while importing certificate: {0}", ex.Message);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                Console.WriteLine("Error while importing certificate: {0}", ex.Message);
                return false;
            }
        }
    }
}
