using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using Taltezo.Services.Win32;

namespace Taltezo.UI.Drawing
{
    /// <summary>
    /// Cursor set
    /// </summary>
    public class CursorSet : IDisposable
    {
        #region Static Members

        /// <summary>
        /// These are the Win32 system cursor ids that SetSystemCursor accepts, used as keys in the
        /// set.
        /// </summary>
        public const uint OCR_NORMAL = 32512;
        public const uint OCR_IBEAM = 32513;
        public const uint OCR_WAIT = 32514;
        public const uint OCR_CROSS = 32515;
        public const uint OCR_UP = 32516;
        public const uint OCR_SIZENWSE = 32642;
        public const uint OCR_SIZENESW = 32643;
        public const uint OCR_SIZEWE = 32644;
        public const uint OCR_SIZENS = 32645;
        public const uint OCR_SIZEALL = 32646;
        public const uint OCR_NO = 32648;
        public const uint OCR_HAND = 32649;
        public const uint OCR_APPSTARTING = 32650;


        [DllImport("user32.dll", EntryPoint = "LoadCursorFromFile")]
        static extern IntPtr LoadCursorFromFile(string lpFileName);
        [DllImport("User32.dll")]
        static extern IntPtr CopyCursor(IntPtr handle);

        #endregion

        #region Member Variables

        /// <summary>
        /// List of repalced system cursors
        /// </summary>
        private Dictionary<uint, Cursor> cursors;

        /// <summary>
        /// Constructor
        /// </summary>
        public CursorSet()
        {
            
            // Initialize the dicationary
            cursors = new Dictionary<uint, Cursor>();

        }

        /// <summary>
        /// Set a cursor
        /// </summary>
        /// <param name="cursor_id">Cursor system id</param>
        /// <param name="cursor">Cursor object</param>
        public void SetCursor(uint cursor_id, Cursor cursor)
        {
            // Set it!

            cursors[cursor_id] = cursor;
        }

        /// <summary>
        /// Gets a cursor, if contained in this set
        /// </summary>
        /// <param name="cursor_id">Cursor system id</param>
        /// <returns></returns>
        public Cursor GetCursor(uint cursor_id)
        {
            // Returns null when the id has not been set, rather than throwing.
            return  (cursors.ContainsKey(cursor_id)) ? cursors[cursor_id] : null;
        }

        /// <summary>
        /// Create a cursor from raw cursor data
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static Cursor CreateCursorFromData(byte[] data)
        {
            // Get a temp file name
            string file = Path.GetTempFileName();

            // Write the cursor data there
            File.WriteAllBytes(file, data);
            // LoadCursorFromFile needs a file path, so the data is written to a temporary file
            // that is deleted once the cursor is loaded; if loading fails, the handle is zero.
            Cursor c = new Cursor(LoadCursorFromFile(file));
            File.Delete(file);

            return c;
        }

        /// <summary>
        /// Dispose all cursors in the set
        /// </summary>
        public void Dispose()
        {
            // Disposing twice is allowed because the dictionary is nulled after the first call.
            // After that, other members cannot be used.
            if (cursors == null)
                return;


            foreach (Cursor c in cursors.Values)
            {
                // Every cursor stored in the set is disposed here, so callers should not pass
                // shared cursors to SetCursor.
                c.Dispose();
            }

            cursors.Clear();
            cursors = null;
        }

        /// <summary>
        /// Set the windows system cursors
        /// </summary>
        public void SetSystemCursors()
        {
            Cursor cursor;
            IntPtr pointer;

            foreach (uint cursor_id in cursors.Keys)
            {
                cursor = cursors[cursor_id];
                // The handle is copied because SetSystemCursor takes ownership of the handle it is
                // given, so this set's cursors remain usable.
                pointer = cursor.CopyHandle();

                // This changes the cursor for the whole system, not just this application.
                User32.SetSystemCursor(pointer, cursor_id);
            }

        }


        #endregion
    }
}
