using System;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Taltezo.HmiLib.Media
{
    /// <summary>
    ///Generic class for monitoring media changes
    /// </summary>
    public abstract class MediaBase
    {
        /// <summary>
        /// Polling thread that keeps _medias in step with the system drives. The dictionary itself
        /// is used as the lock for the list and the selection.
        /// </summary>
        private Thread _thread;
        private bool _stopCalled;
        private Media _selectedMedia;

        /// <summary>
        /// Return true if the given media is 'of interest'
        /// to this listener instance, e.g. USB drives only
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        protected abstract bool IsRelevantMedia(Media m);

        /// <summary>
        /// Raised when the list of available media has changed
        /// </summary>
        public event EventHandler MediaListChanged;

        /// <summary>
        /// Maintain list of available media instances
        /// </summary>
        private Dictionary<string, Media> _medias = new Dictionary<string, Media>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaBase"/> class.
        /// </summary>
        public MediaBase()
        {
        }

        /// <summary>
        /// Start media listener
        /// </summary>
        /// <returns>Returns true if thread has been started and is alive</returns>
        public bool StartMediaListener()
        {
            if (this._thread == null)
            {
                this._stopCalled = false;
                this._thread = new Thread(this.ThreadMain);
            }

            // Start may be called only once per thread object. Calling it again before Stop throws
            // ThreadStateException.
            this._thread.Start();

            return this._thread.IsAlive;
        }

        /// <summary>
        /// Stop media listener
        /// </summary>
        public void StopMediaListener()
        {
            this._stopCalled = true;

            if (this._thread != null)
            {
                // Waits up to 3 seconds, which covers the 1-second sleep plus one poll.
                // _stopCalled is reset when a new thread is created, so the listener can be
                // restarted on the same instance.
                if (!this._thread.Join(3000))
                {
                    this._thread.Abort(); //we have to abort it if not not close on it's own
                }
                this._thread = null;
            }
        }

        /// <summary>
        /// Get array of available medias
        /// </summary>
        public Media[] MediaList
        {
            get
            {
                // Without a listener thread, each read polls the drives itself. MediaListChanged
                // is then never raised.
                if (this._thread == null)
                {
                    //if thread is not set, test for new media and updated list here...
                    this.UpdateMediaList();
                }

                lock (this._medias)
                {
                    // Callers get copies, so changes made to them do not affect the tracked
                    // entries.
                    return this.CloneMediaList(this._medias.Values.ToArray());
                }
            }
        }

        /// <summary>
        /// Get selected media
        /// </summary>
        public Media SelectedMedia
        {
            get { return this._selectedMedia; }
        }

        /// <summary>
        /// Switch selected media
        /// </summary>
        public void SwitchSelectedMedia()
        {
            lock (this._medias)
            {
                // Selection follows dictionary enumeration order. If the current selection is not
                // found, the index runs past the end and wraps to the first entry.
                Media[] list = this._medias.Values.ToArray();

                if (list.Length == 0)
                {
                    this._selectedMedia = null; //no media to use
                    return;
                }

                if (this._selectedMedia == null)
                {
                    this._selectedMedia = list[0];
                }
                else
                {
                    int currentIndex = 0;
                    //find the current selection
                    for (; currentIndex < list.Length; currentIndex++)
                    {
                        if (this._selectedMedia.Equals(list[currentIndex]))
                        {
                            break;
                        }
                    }

                    //set new pointer
                    currentIndex++;

                    //index out of range
                    this._selectedMedia = list[currentIndex < list.Length ? currentIndex : 0];
                }
            }
        }

        private Media[] CloneMediaList(Media[] mediaList)
        {
            Media[] dest = new Media[mediaList.Length];
            for (int i = 0; i < mediaList.Length; i++)
            {
                dest[i] = new Media(mediaList[i]);
            }

            return dest;
        }

        /// <summary>
        /// Media listener thread having main endless loop
        /// </summary>
        /// <param name="obj"></param>
        public void ThreadMain(object obj)
        {
            while (!this._stopCalled)
            {
                bool changed = this.UpdateMediaList();

                if (changed && this.MediaListChanged != null)
                {
                    this.MediaListChanged(this, EventArgs.Empty);
                }

                Thread.Sleep(1000); //1 seconds
            }
        }

        /// <summary>
        /// Compares current list of drives to the available/previous media entries
        /// Adds and removes entries accordingly
        /// Updates available space on media instances
        /// </summary>
        /// <returns>Returns true if changes has been made to the list (add, remove, update available space), false otherwise</returns>
        private bool UpdateMediaList()
        {
            bool changed = false;
            List<String> updated = new List<string>();

            // The known keys are copied before the lock. Whatever is left after the drive scan has
            // disappeared and gets removed.
            foreach (string key in this._medias.Keys)
            {
                updated.Add(key);
            }

            lock (this._medias)
            {
                DriveInfo[] drives = DriveInfo.GetDrives();

                foreach (DriveInfo d in drives)
                {
                    // Drives that are not ready, such as empty card readers, are treated as
                    // absent. This drops their entries.
                    if (!d.IsReady)
                        continue;

                    Media m = this._medias.ContainsKey(d.Name) ? this._medias[d.Name] : null;

                    if (m == null)  // We didn't know about this one, add it if relevant first
                    {
                        m = new Media(d); // Create new Media instance

                        // Irrelevant drives are skipped without being stored, so they are tested
                        // again on every poll.
                        if (!this.IsRelevantMedia(m)) // Check if it is something we are interested in
                            continue; // Nope - not interesting, just continue.
                        else
                        {
                            this._medias.Add(m.Name, m); // Here you are - interesting, add it!
                            changed = true;
                        }
                        
                        
                    }

                    // Free space is the only property compared. Changes that keep the same free
                    // space go unnoticed.
                    if (m.AvailableFreeSpace != d.AvailableFreeSpace) // Something changed...update
                    {
                        m.Update(d);
                        changed = true;
                    }

                    updated.Remove(m.Name);
                }

                foreach (string key in updated)
                {
                    this._medias.Remove(key); //missing medias
                    changed = true;
                }

                if (this._medias.Count == 0) // No media
                {
                    this._selectedMedia = null;
                }
                else if (this._selectedMedia == null) // New media - Select first
                {
                    this._selectedMedia = this._medias.Values.First();
                }
                else if (!this._medias.ContainsKey(this._selectedMedia.Name))
                {
                    // Calling this inside the lock is allowed because Monitor locks are re-entrant
                    // on the same thread.
                    this.SwitchSelectedMedia(); //next media if current selection has been removed
                }
            } // lock

            return changed;
        }
    }

    /// <summary>
    ///USB specific media class
    /// </summary>
    public class UsbMedia : MediaBase
    {
        protected override bool IsRelevantMedia(Media m)
        {
            return m.InterfaceType == MediaIntefaceType.USB;
        }
    }
}
