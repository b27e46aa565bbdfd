/*
 * Serves file transfers from a local folder. Every path is joined to the folder given at
 * construction. Each operation runs through Try, which turns IO and access errors into false (or a
 * null stream) together with the exception's message, and lets any other exception reach the
 * caller.
 */
using System;
using System.IO;
using Taltezo.Apps.MRC.MRCLibrary.Connection;

namespace Taltezo.Apps.MRC.Controller
{
    /// <summary>
    /// Files of a demo folder, read and written in place.
    /// </summary>
    internal class DemoFileTransfer : IMruFileTransfer
    {
        /// <summary>
        /// Base folder that every relative path is combined with; Path.Combine returns the second
        /// path unchanged when it is rooted.
        /// </summary>
        private readonly string _folder;

        public DemoFileTransfer(string folder)
        {
            _folder = folder;
        }

        public string ConfigurationFileName { get { return "mru.cfu"; } }

        public string AddressFileName { get { return "address.cfu"; } }

        public Stream GetFile(string filePath, string displayMessage, bool silent, out string errorMessage)
        {
            Stream stream = null;
            // The whole file is read into a MemoryStream, so the returned stream holds no file
            // handle; on failure stream stays null and errorMessage carries the reason.
            Try(() => stream = new MemoryStream(File.ReadAllBytes(Path.Combine(_folder, filePath))), out errorMessage);
            return stream;
        }

        public bool PutFile(string filePath, Stream contents, string displayMessage, bool silent, out string errorMessage)
        {
            return Try(() =>
            {
                // Rewinds the caller's stream so that the whole contents are copied, even if the
                // stream was just written to.
                contents.Position = 0;
                // File.Create overwrites an existing file, so a put replaces the file whole.
                using (var file = File.Create(Path.Combine(_folder, filePath)))
                {
                    contents.CopyTo(file);
                }
            }, out errorMessage);
        }

        public bool DeleteFile(string filePath, string displayMessage, bool silent, out string errorMessage)
        {
            return Try(() => File.Delete(Path.Combine(_folder, filePath)), out errorMessage);
        }

        public bool RenameFile(string fromFilePath, string toFilePath, string displayMessage, bool silent, out string errorMessage)
        {
            return Try(() => File.Move(Path.Combine(_folder, fromFilePath), Path.Combine(_folder, toFilePath)), out errorMessage);
        }

        /// <summary>
        /// Nothing is held open between calls, so there is nothing to close.
        /// </summary>
        public void Disconnect()
        {
        }

        /// <summary>
        /// Gives true and an empty message on success; only IOException and
        /// UnauthorizedAccessException are caught, with their message, and any other exception
        /// propagates.
        /// </summary>
        private static bool Try(Action action, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                action();
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
}
