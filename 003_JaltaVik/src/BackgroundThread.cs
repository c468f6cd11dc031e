/*
 * Runs queued work items one at a time on a single background thread, reached through a lazily
 * created singleton. Enqueue adds a run/done pair under a lock and pulses the loop in Run. Run
 * dequeues one item, sets IsRunning and gives the item a fresh cancellation token. It then hands
 * the item's done callback a canceled flag and any exception, invoking it on the WPF dispatcher.
 * Cancel signals the token of the most recently started item, and IsRunning raises its change
 * notification from the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;


namespace JaltaVik
{
    class BackgroundThread : NotifyPropertyChangedBase
    {
        public static BackgroundThread Instance
        {
            get
            {
                // The first access creates the instance, and with it the worker thread.
                if (instance == null)
                    instance = new BackgroundThread();
                return instance;
            }
        }
        private BackgroundThread()
        {
            Log.Info("Starting background thread");
            thread = new Thread(Run);
            // A background thread does not keep the process alive once the application's
            // foreground threads have ended.
            thread.IsBackground = true;
            thread.Start();
        }
        public void Cancel()
        {
            Log.Info("Canceling background thread");
            cancellationTokenSource.Cancel();
        }
        /// <summary>
        /// Return to original thread to update UI
        /// </summary>
        void RunOnUIThead(Action<bool, Exception> action, bool canceled, Exception ex)
        {
            // Dispatcher.Invoke blocks the worker until the done callback finishes on the UI
            // thread. The call is skipped when there is no current Application or no callback.
            if (System.Windows.Application.Current != null && action != null)
                System.Windows.Application.Current.Dispatcher.Invoke(action, canceled, ex);
        }
        private void Run()
        {
            Log.Info("Background thread started");
            // The culture is read once, when the thread starts, so later changes to
            // App.SelectedLanguage do not reach work done here.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(App.SelectedLanguage);
            while (true)
            {
                WorkerItem item = null;
                bool cancel = false;
                Exception runException = null;
                try
                {
                    lock (locker)
                    {
                        // Wait gives up the lock and wakes on Pulse or after 1000 ms. The loop
                        // re-checks the count either way, so Dequeue never runs on an empty queue.
                        while (workerItems.Count == 0)
                            Monitor.Wait(locker, 1000);
                        item = workerItems.Dequeue();
                    }
                    IsRunning = true;
                    // A new source for each item keeps a Cancel aimed at an earlier item from
                    // reaching this one.
                    cancellationTokenSource = new CancellationTokenSource();
                    item.Run(cancellationTokenSource.Token);
                }
                catch (OperationCanceledException)
                {
                    // Eat it
                    cancel = true;
                    Log.Info("BackgroundThread.Run() was canceled.");
                }
                catch (Exception ex)
                {
                    // Log and carry on
                    runException = ex;
                    Log.Info(ex, "BackgroundThread.Run() exception in worker function");
                }
                // Done runs even after a cancel or failure and receives cancel and runException to
                // tell these apart. Exceptions thrown by the callback are logged, and the loop
                // goes on to the next item.
                try
                {
                    IsRunning = false;
                    if (item != null && item.Done != null)
                    {
                        RunOnUIThead(item.Done, cancel, runException);
                    }
                }
                catch (Exception ex)
                {
                    Log.Info(ex, "BackgroundThread.Run() exception in done function");
                }
            }
        }

        public void Enqueue(Action<CancellationToken> run, Action<bool, Exception> done)
        {            
            if (!thread.IsAlive)
                thread.Start();
            lock (locker)
            {
                workerItems.Enqueue(new WorkerItem { Run = run, Done = done });
                // Wakes the Run loop waiting on the same lock, so it need not wait for the
                // one-second timeout.
                Monitor.Pulse(locker);
            }
        }
        public bool IsRunning
        {
            get { return isRunning; }
            set
            {
                if (isRunning == value) return;
                isRunning = value;
                NotifyPropertyChanged(() => IsRunning);
            }
        }
        static BackgroundThread instance;
        Thread thread;
        bool isRunning;
        class WorkerItem
        {
            public Action<CancellationToken> Run { get; set; }
            public Action<bool, Exception> Done { get; set; }
        }
        Queue<WorkerItem> workerItems = new Queue<WorkerItem>();
        readonly object locker = new object();
        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
    }

}
