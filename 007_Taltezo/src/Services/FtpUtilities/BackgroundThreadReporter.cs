namespace Taltezo.Services.FtpUtilities
{
    using System.Threading;

    /// <summary>
    /// Helper object for reporting progress between background thread and a main thread
    /// </summary>
    public class BackgroundThreadReporter
    {
        /// <summary>
        /// Readers and writers wait at most this long for the lock.
        /// </summary>
        private const int TIME_OUT_MS = 500;

        private readonly ReaderWriterLock updateLock = new ReaderWriterLock();

        private int _progress;
        /// <summary>
        /// Get the progress measurement.
        /// </summary>
        public int Progress
        {
            get
            {
                int result = 0;
                
                // Try to acquire a reader lock.
                try
                {
                    // A timeout throws ApplicationException, which is caught below. Progress then
                    // reads 0, not the last stored value.
                    updateLock.AcquireReaderLock(TIME_OUT_MS); 

                    try
                    {
                        result = _progress;
                    }
                    finally
                    {
                        // Ensure that the lock is released.
                        updateLock.ReleaseReaderLock();
                    }
                }
                catch (System.ApplicationException)
                {
                    // timeout getting result
                }

                return result;
            }
        }

        /// <summary>
        /// Update the progress
        /// </summary>
        /// <param name="progress">The progress measurement from current background task</param>
        public void UpdateProgress(int progress)
        {
            try
            {
                // If the writer lock times out, this update is dropped without notice.
                updateLock.AcquireWriterLock(TIME_OUT_MS);

                try
                {
                    // Keeps non-negative values within 0..100 by wrapping, not clamping. For
                    // example, 150 becomes 49 and 101 becomes 0, while -5 stays -5.
                    _progress = progress%101;                    
                }
                finally
                {
                    updateLock.ReleaseWriterLock();
                }
            }
            catch (System.ApplicationException)
            {
                // timeout obtaining writer lock
            }


        }
    }
}
