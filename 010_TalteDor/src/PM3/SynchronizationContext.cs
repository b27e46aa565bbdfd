/*
 * Sends callbacks to the thread that first read Current, using a hidden Control created on that
 * thread. Post queues the callback with BeginInvoke and returns at once, while Send blocks with
 * Invoke until the callback has run; both pass state as the delegate's only argument. All
 * instances share the same static control, so they all target that same thread.
 */
using System.Windows.Forms;

namespace PM3
{
  public class SynchronizationContext
  {
    private static Control contextControl;
    private static SynchronizationContext context;

    public SynchronizationContext()
    {
    }

    public static SynchronizationContext Current
    {
      get
      {
        // The first read of Current creates both static fields, so that caller's thread
        // becomes the target for every instance.
        if (SynchronizationContext.context == null)
        {
          SynchronizationContext.context = new SynchronizationContext();
          SynchronizationContext.contextControl = new Control();
        }
        // Reading Handle makes the control create its window handle on the calling thread, and
        // that handle is what later Invoke and BeginInvoke calls use to reach this thread.
        if (SynchronizationContext.contextControl.Handle != null)
          return SynchronizationContext.context;
        return null;
      }
    }

        public void Post(SynchronizationContext.SendOrPostCallback d, object state)
    {
      // If Current has never been read, the control is null and the callback is dropped without
      // running and without any error.
      if (SynchronizationContext.contextControl != null)
        SynchronizationContext.contextControl.BeginInvoke(d, new object[1]
        {
          state
        });
    }

    public void Send(SynchronizationContext.SendOrPostCallback d, object state)
    {
      if (SynchronizationContext.contextControl != null)
        SynchronizationContext.contextControl.Invoke(d, new object[1]
        {
          state
        });
    }

        public delegate void SendOrPostCallback(object state);
  }
}
