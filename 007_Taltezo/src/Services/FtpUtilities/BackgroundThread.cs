using System.Threading;

namespace Taltezo.Services.FtpUtilities
{
    /// <summary>
    /// Implements a simple state machine for running a background task on a background thread.
    /// </summary>
    internal class BackgroundThread : IThreadReporter
    {
        /// <summary>
        /// Start, Stop and the getters can run on other threads than the task itself.
        /// </summary>
        private Thread _t;
        private bool _stopCalled;
        private string _message = string.Empty;
        private BackgroundTaskDelegate _backgroundTaskDelegate;
        private BackgroundThreadReporter _progress;
        private bool _result;

        /// <summary>
        /// Start the background task. 
        /// </summary>
        /// <param name="taskMethod">Delegate for the method to execute</param>
        /// <returns><code>true</code>, if thread was successfully started, else <code>false</code></returns>
        public bool Start(BackgroundTaskDelegate taskMethod)
        {
            // State is reset on every Start, and a fresh reporter makes progress begin at 0.
            _stopCalled = false;
            _backgroundTaskDelegate = taskMethod;
            _progress = new BackgroundThreadReporter();
            
            _t = new Thread(new ParameterizedThreadStart(ThreadMain));
            _t.Start();
            
            // This also returns false when a short task finishes before the check runs.
            return _t.IsAlive;
        }

        /// <summary>
        /// Signal to the background task it should stop it's work as soon as possible.
        /// </summary>
        public void Stop()
        {
            // This only sets the flag. The task sees it through its ref parameter and must check
            // it itself; the thread is not interrupted.
            _stopCalled = true;
        }

        /// <summary>
        /// Update the progress of the background thread
        /// </summary>
        /// <param name="progress">The progress of the background task</param>
        public void UpdateProgress(int progress)
        {
            // Updates arriving before Start or after the task has ended are discarded.
            if (IsRunning)
            {
                _progress.UpdateProgress(progress);                
            }
        }

        private void ThreadMain(object obj)
        {
            // The stop flag is passed by ref, and the message comes back through out. Result and
            // Message are set only when the delegate returns.
            _result = _backgroundTaskDelegate(ref _stopCalled, _progress, out _message);
        }

        /// <summary>
        /// True if background task is running
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return _t != null && _t.IsAlive;
            }
        }
        
        /// <summary>
        /// True if <see cref="Stop"/> was called
        /// </summary>
        public bool StopCalled
        {
            get
            {
                return _stopCalled;
            }
        }

        /// <summary>
        /// Progress of the background tasks
        /// </summary>
        public int Progress
        {
            get
            {
                return _progress.Progress;
            }
        }

        /// <summary>
        /// The result of the background task. Only valid if 
        /// <code>IsRunning == false</code>
        /// 
        /// If result is not returned, its <code>false</code>.
        /// </summary>
        public bool Result
        {
            get
            {
                return _result;
            }
        }

        /// <summary>
        /// Gets an error message associated with an unsuccessful background tasks
        /// </summary>
        public string Message {
            get
            {
                return _message;
            }
        }
      
    }
}
