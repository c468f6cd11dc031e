/*
 * Per-client outbound channel. Packets and exception notifications are enqueued under a native
 * critical section, and an auto-reset event is set after each enqueue. A sending thread exists
 * only when a callback was supplied; without one, the caller polls the Retrieve methods to drain
 * packets. Callback counterpart methods call the client callback directly instead of queueing.
 * Destroy must run once at the end: it stops or aborts the thread and then deletes and frees the
 * critical section.
 */
namespace NetRpcLib.Wcf.Server
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using NetDataLib;
    using NetCommonLib;
    using System.ServiceModel;

    public partial class ProxyCallbackHelper : IDisposable
    {
        private string mClientId;
        private Wcf.ISapsClientCallback mClientCallback;
        /// <summary>
        /// Created only when a callback is given; Destroy waits on it and then clears it.
        /// </summary>
        private Thread mSendDataThread;
        /// <summary>
        /// Names of the parameter lists this client registered; AddJobName keeps the entries
        /// unique.
        /// </summary>
        private List<string> mJobNameList;
        private Queue<DataPacket> mSendDataQueue;
        private Queue<ExceptionData> mNotificationQueue;
        /// <summary>
        /// Auto-reset event: one Set releases a single waiter and resets, and several Sets before a
        /// wait collapse into one signal.
        /// </summary>
        private EventWaitHandle mDataToSend;
        /// <summary>
        /// Set to true only by Destroy.
        /// </summary>
        private bool mStopSendThread;
        private bool mRemoveMe;
        /// <summary>
        /// When true, NotifyNewException drops notifications; Send is not gated by it.
        /// </summary>
        private bool mAboutToRemoveMe;
        /// <summary>
        /// Native critical section guarding both queues; allocated in the constructor, then deleted
        /// and freed by Destroy.
        /// </summary>
        private unsafe _RTL_CRITICAL_SECTION* mQueueLock;
        /// <summary>
        /// Ensures Destroy runs its teardown at most once.
        /// </summary>
        private bool mDestroyed;

        /// <summary>
        ///  ctor - better use this!
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="callback">omit it if you intend to use RetrieveCompressedDataPackets() instead</param>
        public unsafe ProxyCallbackHelper(string clientId, Wcf.ISapsClientCallback callback)
            : base()
        {
            this.mClientId = clientId;
            this.mStopSendThread = false;
            this.mRemoveMe = false;
            this.mAboutToRemoveMe = false;
            this.mClientCallback = callback;
            this.mDestroyed = false;

            // Parameter lists we're interested in
            this.mJobNameList = new List<string>();

            // Host data to be sent to the remote consumer
            this.mSendDataQueue = new Queue<DataPacket>();

            // Notification sent to the remote consumer on expection
            this.mNotificationQueue = new Queue<ExceptionData>();

            // Thread for sending data <- consider NetClientLib.SendServerThread as model
            this.mDataToSend = new EventWaitHandle(false, EventResetMode.AutoReset);

            // Create and initialize Critical section object
            var cs = (_RTL_CRITICAL_SECTION*) NativeMethods.operator_new(24);
            // Must be initialized before the thread starts or any enqueue uses the lock.
            NativeMethods.InitializeCriticalSection(cs);
            this.mQueueLock = cs;

            // now start sending thread

            if (callback != null)
            {
                // The sending thread exists only in callback mode, while polling mode drains the
                // queue through the Retrieve methods. IsBackground keeps the thread from holding
                // the process open.
                this.mSendDataThread = new Thread(new ThreadStart(this.SendDataThread));
                this.mSendDataThread.IsBackground = true;
                this.mSendDataThread.Name = "SinglecastValuesThread";
                this.mSendDataThread.Start();
            }
        }

        private void ReleaseManagedResources()
        {
            this.Destroy();
        }

        #region Explicit Dispose
        /// <summary>
        /// Only the disposing path tears anything down.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseManagedResources();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            // Take yourself off the Finalization queue
            // to prevent finalization code 
            // for this object from executing a second time.
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Parameter lists for registered clients
        /// </summary>
        /// <param name="aJobName"></param>
        /// <returns></returns>
        public bool ContainsJobName(string aJobName)
        {
            return this.mJobNameList.Contains(aJobName);
        }

        /// <summary>
        /// A linear Contains check keeps the list free of duplicates, in insertion order.
        /// </summary>
        public void AddJobName(string aJobName)
        {
            if (!this.mJobNameList.Contains(aJobName))
            {
                this.mJobNameList.Add(aJobName);
            }
        }

        /// <summary>
        /// Request to send the specified Packet to the remote consumer via the transport channel
        /// </summary>
        /// <param name="aPacket"></param>
        public unsafe void Send(DataPacket aPacket)
        {
            // signal the queue is not empty anymore
            NativeMethods.EnterCriticalSection(this.mQueueLock);
            // Enqueues under the native lock, then sets the event after leaving it, so a woken
            // waiter does not find the lock still held.
            this.mSendDataQueue.Enqueue(aPacket);
            NativeMethods.LeaveCriticalSection(this.mQueueLock);
            this.mDataToSend.Set();
        }

        public unsafe void NotifyNewException(ExceptionData aException)
        {
            // Exceptions are queued only while the helper is not marked for removal; otherwise
            // they are dropped without notice.
            if (!this.mAboutToRemoveMe)
            {
                NativeMethods.EnterCriticalSection(this.mQueueLock);
                this.mNotificationQueue.Enqueue(aException);
                NativeMethods.LeaveCriticalSection(this.mQueueLock);
                this.mDataToSend.Set();
            }
        }

        /// <summary>
        /// Calls the client callback synchronously on the caller's thread, bypassing both queues.
        /// </summary>
        public void NotifyValueHasChanged(string sParameterId, int aParameterType, string aParameterValue)
        {
            this.mClientCallback.NotifyValueHasChanged(sParameterId, aParameterType, aParameterValue);
        }

        #region ISapsClientCallback interface counterparts
        public void ServerModeUpdate(ServerMode newMode, bool restartLLEAP, bool restartPM)
        {
            this.mClientCallback.ServerModeUpdate(newMode, restartLLEAP, restartPM);
        }

        public void ModifyWindowPropertiesCallback(string aWindowId, SetWindowPropertyEnum aVisible, SetWindowPropertyEnum aFloating, SetWindowPropertyEnum aActive, SetWindowPropertyEnum aEnabled, SetWindowPropertyEnum aSelected)
        {
            this.mClientCallback.ModifyWindowPropertiesCallback(aWindowId, aVisible, aFloating, aActive, aEnabled, aSelected);
        }

        public void ModifyWindowLayoutCallback(string aWindowLayoutXmlFile)
        {
            this.mClientCallback.ModifyWindowLayoutCallback(aWindowLayoutXmlFile);
        }
        #endregion

        /// <summary>
        /// Notification by RemoteClientHelper that the proxy has been destroyed somewhere
        /// </summary>
        /// <returns></returns>
        public bool RemoveMe()
        {
            return this.mRemoveMe;
        }

        /// <summary>
        /// Marks the helper destroyed and raises the stop flag. It then waits for the sending
        /// thread and frees the lock; later calls do nothing.
        /// </summary>
        public unsafe void Destroy()
        {
            if (!this.mDestroyed)
            {
                this.mDestroyed = true;
                this.mStopSendThread = true;

                if (this.mSendDataThread != null)
                {
                    int stopcount = 0;
                    // Polls up to 20 times at 50 ms, roughly one second, before giving up on a
                    // clean exit.
                    while (this.mSendDataThread.IsAlive && stopcount < 20)
                    {
                        NativeMethods.Sleep(50);
                        stopcount++;
                        if (!this.mSendDataThread.IsAlive)
                        {
                            break;
                        }
                    }
                    if (this.mSendDataThread.IsAlive)
                    {
                        // A thread still running after the wait is aborted.
                        this.mSendDataThread.Abort();
                    }
                    this.mSendDataThread = null;
                }

                // Release Critical section object
                NativeMethods.DeleteCriticalSection(this.mQueueLock);
                // The size of 24 bytes matches the constructor's allocation.
                NativeMethods.operator_delete(this.mQueueLock, 24);
            }
        }

        /// <summary>
        /// Polling-mode drain that wraps every queued packet, in FIFO order, in a compressed packet
        /// using the given base64 flag. It throws when a callback is present.
        /// </summary>
        public unsafe CompressedDataPacket[] RetrieveCompressedDataPackets(bool base64encode)
        {
            if (this.mClientCallback != null)
            {
                throw new ApplicationException("RetrieveCompressedDataPackets() called when a callback for this ProxyCallbackHelper() was present");
            }

            var results = new List<CompressedDataPacket>();

            // shortcut if empty
            if (this.mSendDataQueue.Count == 0)
            {
                return results.ToArray();
            }

            // get data as soon as possible
            NativeMethods.EnterCriticalSection(this.mQueueLock);
            // The count is checked again under the lock because the unlocked check above can run
            // concurrently with Send.
            if (this.mSendDataQueue.Count > 0)
            {
                do
                {                    
                    // dequeue data synchronized here!
                    DataPacket nextData = this.mSendDataQueue.Dequeue();
                    CompressedDataPacket nextCompressedData = new CompressedDataPacket(nextData, base64encode);
                    results.Add(nextCompressedData);
                } while (this.mSendDataQueue.Count > 0);
            }
            NativeMethods.LeaveCriticalSection(this.mQueueLock);
            return results.ToArray();
        }

        /// <summary>
        /// Same drain as RetrieveCompressedDataPackets, but returns the packets as queued, without
        /// compression.
        /// </summary>
        public unsafe DataPacket[] RetrieveDataPackets()
        {
            if (this.mClientCallback != null)
            {
                throw new ApplicationException("RetrieveDataPackets() called when a callback for this ProxyCallbackHelper() was present");
            }

            var results = new List<DataPacket>();

            // shortcut if empty
            if (this.mSendDataQueue.Count == 0)
            {
                return results.ToArray();
            } 
            
            // get data as soon as possible
            NativeMethods.EnterCriticalSection(this.mQueueLock);
            if (this.mSendDataQueue.Count > 0)
            {
                do
                {
                // dequeue data synchronized here!
                    results.Add(this.mSendDataQueue.Dequeue());
                } while (this.mSendDataQueue.Count > 0);
            }
            NativeMethods.LeaveCriticalSection(this.mQueueLock);
            return results.ToArray();
        }

        public string GetClientId()
        {
            return this.mClientId;
        }
    }
}
