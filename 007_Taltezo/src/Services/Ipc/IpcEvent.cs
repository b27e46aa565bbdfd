/*
 * Wraps a Win32 event shared by name. GetEvent keeps one instance per name in a static Hashtable,
 * and RaiseEvent signals the event. A static one-shot 10 ms timer snapshots all registered handles
 * and waits on them, raising EventRaised on each instance that is signalled. It keeps draining
 * until a 100 ms wait times out, then restarts itself. Dispose removes the instance from the
 * table, so the poller stops watching it.
 */
using System;
using System.Collections;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace Taltezo.Services.Ipc
{
	/// <summary>
	/// Summary description for IpcEvent.
	/// </summary>
	public class IpcEvent : IDisposable
	{
        private const uint EventAllAccess = 0x1F0003;

        private string evt_name = "";

        /// <summary>
        /// Opens an existing event with that name first. Only when none exists does it create a
        /// manual-reset, unsignalled event and mark this instance as its owner. The kernel handle
        /// then replaces the AutoResetEvent's own handle, so reset behaviour follows the kernel
        /// event.
        /// </summary>
        protected IpcEvent(string name)
        {
            evt_name=name;
            evt=new AutoResetEvent(false);
            SafeWaitHandle handle=Taltezo.Services.Win32.Kernel32.OpenEvent(EventAllAccess, false, evt_name);
            if (handle.IsInvalid)
            {
                handle=Taltezo.Services.Win32.Kernel32.CreateEvent(IntPtr.Zero, true, false, evt_name);
                owner = true;
            }
            evt.SafeWaitHandle=handle;
        }


        /// <summary>
        /// Gets and sets the object used to marshal event-handler calls that are issued when 
        /// an interval has elapsed on the instance of this timer.
        /// </summary>
        public System.ComponentModel.ISynchronizeInvoke SynchronizingObject
        {
            // The timer is shared by every instance and is created by the first GetEvent call, so
            // setting this affects all events.
            get { return timer.SynchronizingObject; }
            set { timer.SynchronizingObject = value; }
        }

        /// <summary>
        /// Repeated calls with the same name return the same instance. Only the lookup and insert
        /// are locked; the lazy creation of the table and timer is not.
        /// </summary>
        public static IpcEvent GetEvent(string name)
        {
            if (events == null)
            {
                events = new Hashtable();
            }

            if (timer == null)
            {
                timer = new System.Timers.Timer();
                // AutoReset is false, so each Elapsed run restarts the timer itself and runs never
                // overlap.
                timer.Interval = 10;
                timer.AutoReset = false;
                timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);

                timer.Enabled=true;
            }

            IpcEvent evt=null;

            lock (events)
            {
                evt = events[name] as IpcEvent;
                if (evt == null)
                {
                    evt = new IpcEvent(name);
                    events[name] = evt;
                }
            }


            return evt;
        }

        public bool Owner
        {
            get { return owner; }
        }

        /// <summary>
        /// Does nothing after Dispose, because evt is null by then.
        /// </summary>
        public void RaiseEvent()
        {
            if (evt != null)
            {
                evt.Set();
            }
        }

        public static bool DisplayAndLogExceptions
        {
            set { displayAndLogExceptions=value; }
        }

        /// <summary>
        /// Removal happens first, so later snapshots no longer include this handle before it is
        /// closed.
        /// </summary>
        public void Dispose()
        {
            RemoveFromWaitList(this);
            if (evt!= null)
            {
                if (!evt.SafeWaitHandle.IsInvalid)
                {
                    evt.SafeWaitHandle.Close();
                    evt = null;
                }
            }
        }


        protected static void RemoveFromWaitList(IpcEvent evt)
        {
            if (events == null)
            {
                return;
            }


            lock(events)
            {
                events.Remove(evt.evt_name);
            }

        }


        /// <summary>
        /// The snapshot order matches the table's value order. timer_Elapsed maps the WaitAny index
        /// back through this same array.
        /// </summary>
        private static AutoResetEvent[] GetEvents()
        {
            if (events.Count == 0)
            {
                return new AutoResetEvent[0];
            }

            AutoResetEvent[] tmp_events = new AutoResetEvent[events.Count];
            int i = 0;
            foreach (IpcEvent evt in events.Values)
            {
                tmp_events[i++] = evt.evt;
            }
            return tmp_events;
        }


        static private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
          
            try
            {
                if (events == null || events.Count == 0)
                {
                    timer.Start();
                    return;
                }

                AutoResetEvent[] evts=GetEvents();

                // Returns the index of a signalled handle, or WaitTimeout after 100 ms. The loop
                // below repeats until a wait times out.
                int result=WaitHandle.WaitAny(evts,100, true);

                lock(events)
                {
                    while (result != WaitHandle.WaitTimeout )
                    {
                        foreach (IpcEvent evt in events.Values)
                        {
                            if (evt.evt == evts[result])
                            {
                                // The created event is manual-reset, so without this Reset it
                                // would stay signalled and WaitAny would keep returning the same
                                // index.
                                evt.evt.Reset();
                                if (evt.eventRaised != null)
                                {
                                    // Handlers run on the timer thread, or through
                                    // SynchronizingObject, while the table lock is held.
                                    evt.eventRaised(evt, EventArgs.Empty);
                                }
                            }
                        }

                        result=WaitHandle.WaitAny(evts,100, true);
                    }
                }
            }
            catch (NotSupportedException nse)
            {
                // Every exception is swallowed here. It is logged and shown only when
                // DisplayAndLogExceptions has been set to true.
                if (displayAndLogExceptions)
                {
                    ShowException(nse);
                }
            }
            catch (DuplicateWaitObjectException dwe)
            {
                if (displayAndLogExceptions)
                {
                    ShowException(dwe);
                }
            }
            catch (ArgumentException ae)
            {
                if (displayAndLogExceptions)
                {
                    ShowException(ae);
                }
            }
            catch (ThreadAbortException tae)
            {
                if (displayAndLogExceptions)
                {
                    ShowException(tae);
                }
            }

            catch (Exception ex)
            {
                if (displayAndLogExceptions)
                {
                    ShowException(ex);
                }
            }

            // Reached after normal runs and caught exceptions alike, so polling continues.
            timer.Start();

        }


        static private void ShowException(Exception e)
        {
            // Appends the stack trace, stamped with local time as year.month.day hh:mm:ss.fff, to
            // Exception.log in the working directory, then shows a blocking message box.
            System.IO.StreamWriter wr= new System.IO.StreamWriter("Exception.log", true);

            DateTime d = DateTime.Now;

            wr.WriteLine("{0}.{1}.{2} {3:00}:{4:00}:{5:00}.{6:000} {7}", d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second, d.Millisecond, e.StackTrace);
            wr.Close();
            Taltezo.UI.Forms.CaldeviaMessageBox.Show("Exception occured. See exception log file.", "Exception", Taltezo.UI.Forms.MessageButtons.OK, Taltezo.UI.Forms.MessageIcons.Stop);
        }

        private static Hashtable events=null;

        private static System.Timers.Timer timer;

        private static bool displayAndLogExceptions=false;

        private EventHandler eventRaised;
        public event EventHandler EventRaised
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]

            add {
                eventRaised += value;
                    }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]

            remove {
                eventRaised -= value;
                    }
        }
        private AutoResetEvent evt;

        /// <summary>
        /// True only when this instance created the named event rather than opening an existing
        /// one.
        /// </summary>
        private bool owner = false;
    }

}
