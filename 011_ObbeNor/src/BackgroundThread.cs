/*
 * Runs queued work items one at a time on a single long-lived STA background thread and reports
 * each result on the WPF UI thread. Enqueue takes a work action and a completion callback and adds
 * them to a shared queue under the lock. Run waits on that lock until the queue has an item, then
 * runs the item with a fresh cancellation token. It then passes a canceled flag and any exception
 * to the callback through the dispatcher. IsRunning raises change notification so the UI can show
 * when work is in progress.
 */
using System;
using System.Threading;
using System.Windows;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Globalization;

namespace ObbeNor
{
	class BackgroundThread : NotifyPropertyChangedBase
	{
		private static BackgroundThread instance = null;

		/// <summary>
		/// Created lazily on first read, and constructing it starts the worker thread.
		/// </summary>
		public static BackgroundThread Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new BackgroundThread();
				}

				return instance;
			}
		}

		private Queue<WorkerItem> workerItems = new Queue<WorkerItem>();
		private readonly object locker = new object();
		private Thread thread = null;
		private bool isRunning = false;
		private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

		private BackgroundThread()
		{
			Log.Info("Starting background thread");
			thread = new Thread(Run);
			thread.Name = "BackgroundThread";
			// IsBackground means this thread does not keep the process alive when the application
			// exits.
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		public void Cancel()
		{
			Log.Info("Canceling background thread");
			// Run replaces the source before each item, so this cancels only the token of the item
			// currently running, or of the last one run.
			cancellationTokenSource.Cancel();
		}

		private void RunOnUIThead(Action<bool, Exception> action, bool canceled, Exception ex)
		{
			if (Application.Current != null && action != null)
			{
				// Force the func to run in main UI thread
				Application.Current.Dispatcher.Invoke(action, canceled, ex);
			}
		}

		void Run()
		{
			Log.Info("Background thread started");

			Thread.CurrentThread.CurrentUICulture = new CultureInfo(App.SelectedLanguage);

			while (true)
			{
				WorkerItem item = null;
				bool canceled = false;
				Exception exception = null;
				try
				{
					// If nothing to do, wait and keep thread stopped
					lock (locker)
					{
						while (workerItems.Count == 0)
						{
							// Wait releases the lock so Enqueue can add work, and the loop
							// re-checks the count after each pulse or one-second timeout.
							Monitor.Wait(locker, 1000);
						}

						item = workerItems.Dequeue();
					}

					IsRunning = true;

					// New cancellation token per work item
					cancellationTokenSource = new CancellationTokenSource();

					// Run worker function
					item.Run(cancellationTokenSource.Token);
				}
				catch (OperationCanceledException)
				{
					// A work action reports cancellation by throwing OperationCanceledException,
					// for example from token.ThrowIfCancellationRequested().
					canceled = true;
					Log.Info("BackgroundThread.Run() was canceled.");
				}
				catch (Exception ex)
				{
					exception = ex;
					Log.Info(ex, "BackgroundThread.Run() exception in worker function");
				}

				try
				{
					IsRunning = false;

					// Run done function on UI thread
					if (item != null && item.Done != null)
					{
						// Dispatcher.Invoke blocks this thread until Done returns, so the next
						// item never starts before the previous callback has finished; with no
						// Application.Current, Done is skipped.
						RunOnUIThead(item.Done, canceled, exception);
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
			{
				thread.Start();
			}

			lock (locker)
			{
				// Pulse must be called while the lock is held, and it wakes the Run loop waiting
				// in Monitor.Wait.
				workerItems.Enqueue(new WorkerItem() { Run = run, Done = done});

				// Wake up background thread
				Monitor.Pulse(locker);
			}
		}

		public bool IsRunning 
		{ 
			get
			{
				return isRunning;
			}
			set
			{
				if (isRunning == value)
					return;

				isRunning = value;
				NotifyPropertyChanged(() => IsRunning);
			}
		}

		private class WorkerItem
		{
			public Action<CancellationToken> Run { get; set; }
			public Action<bool, Exception> Done { get; set; }
		}
	}
}
