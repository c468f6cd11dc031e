/*
 * Measures round-trip times to a set of hosts on a background thread so that the hosts can be
 * ranked by latency. Hosts are queued with add, which reduces each to a bare host name, and Start
 * launches run. Each round, run sends one asynchronous ping to every host, then waits until all
 * replies have arrived through PingCompletedCallback or until the timeout plus 20 ms passes. Up to
 * eight rounds are made, ending early once a host answers within 2 ms twice in a row. The list is
 * then sorted by each host's last two times and mPingDone is set. run, add and the completion
 * callbacks share pingOperations and lock it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Net.NetworkInformation;
using System.Configuration;

namespace NetDataLib
{
    public class PingOperation
    {
        public string mHost;
        public IPAddress mLocalAddress;
        public bool mPingDone;
        /// <summary>
        /// Times are in milliseconds. A value of -1 means no result has been recorded yet, and a
        /// failed or timed-out ping stores the timeout value instead.
        /// </summary>
        public int mPing = -1;
        public int mPreviousPing = -1;
        /// <summary>
        /// The sum of the last two times, used as the sort key. After the first round it is the
        /// time minus 1, because mPreviousPing starts at -1: a 30 ms reply gives 29, then a 40 ms
        /// reply gives 70.
        /// </summary>
        public int mAccumulatedPing = -1;

        public PingOperation(string aHost, IPAddress aLocalAddress)
        {
            mHost = aHost;
            mLocalAddress = aLocalAddress;
        }
    }

    class PingOperationComparer : IComparer<PingOperation>
    {
        #region IComparer<PingOperation> Members

        /// <summary>
        /// Puts null entries first, then sorts by ascending accumulated ping, so after run's sort
        /// the lowest-latency host is at the front.
        /// </summary>
        public int Compare(PingOperation x, PingOperation y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                return -1;
            }
            if (y == null)
                return 1;
            return x.mAccumulatedPing.CompareTo(y.mAccumulatedPing);
        }

        #endregion
    }

    public class PingThread
    {
        /// <summary>
        /// Set by run after the final sort, so a caller polling it knows the list is in order.
        /// </summary>
        public bool mPingDone;

        public List<PingOperation> pingOperations;

        private Thread mThread;
        private AutoResetEvent waiter;

        int mPingTimeout = 4000;
        int mNumberOfPings = 16;

        PingOperationComparer mPingOperationComparer = new PingOperationComparer();


        public PingThread()
        {
            mThread = new Thread(new ThreadStart(run));
            mThread.IsBackground = true;
            mThread.Name = "PingThread";
            waiter = new AutoResetEvent(false);
            pingOperations = new List<PingOperation>();
            mPingDone = false;
            // pingMaxTimeout is in milliseconds; a non-numeric value makes int.Parse throw from
            // the constructor.
            String configSetting = ConfigurationManager.AppSettings["pingMaxTimeout"];
            if ((configSetting != null) && (configSetting != ""))
            {
                mPingTimeout = int.Parse(configSetting);
            }
            configSetting = ConfigurationManager.AppSettings["numberOfPings"];
            if ((configSetting != null) && (configSetting != ""))
            {
                mNumberOfPings = int.Parse(configSetting);
            }
        }

        public void Start()
        {
            mThread.Start();
        }

        public void Abort()
        {
            mThread.Abort();
        }

        public void add(String host, IPAddress localAddress)
        {
            if (host.Contains("://"))
            {
                host = host.Substring(host.IndexOf("://") + 3);
            }
            if (host.Contains("/"))
            {
                host = host.Substring(0, host.IndexOf("/"));
            }
            if (host.Contains(":"))
            {
                host = host.Substring(0, host.IndexOf(":"));
            }
            lock (pingOperations)
            {
                pingOperations.Add(new PingOperation(host, localAddress));
            }
        }

        public void run()
        {
            // At most eight rounds. Setting repeats to 0 below and then decrementing it to -1 ends
            // the loop early.
            int repeats = 8;
            while (repeats > 0)
            {
                lock (pingOperations)
                {
                    foreach (PingOperation operation in pingOperations)
                    {
                        try
                        {
                            Ping pSender = new Ping();
                            pSender.PingCompleted += new PingCompletedEventHandler(PingCompletedCallback);
                            pSender.SendAsync(operation.mHost, mPingTimeout, operation);
                        }
                        catch (Exception e)
                        {
                            ClientWarningManager.get().reportException(e, "Ping exception");
                            operation.mPreviousPing = operation.mPing;
                            operation.mPing = mPingTimeout;
                            operation.mAccumulatedPing = operation.mPreviousPing + operation.mPing;
                            operation.mPingDone = true;
                        }
                    }
                }
                // With no hosts there is nothing to wait for. Otherwise the wait ends when
                // DoPingCompleted signals the last reply, or after the timeout plus a small
                // margin.
                if (pingOperations.Count > 0)
                {
                    waiter.WaitOne(mPingTimeout + 20);
                }
                lock (pingOperations)
                {
                    foreach (PingOperation operation in pingOperations)
                    {
                        // Clearing the flag resets the count of finished pings for the next round.
                        operation.mPingDone = false;
                        // Two consecutive replies of 2 ms or less from any one host stop further
                        // rounds.
                        if ((operation.mPing >= 0) && (operation.mPing <= 2) &&
                            (operation.mPreviousPing >= 0) && (operation.mPreviousPing <= 2))
                        {
                            repeats = 0;
                        }
                    }
                    repeats--;
                }
            }
            pingOperations.Sort(mPingOperationComparer);
            mPingDone = true;
        }

        /// <summary>
        /// Runs on the completion thread of each Ping. It records the reply, or the timeout value
        /// when there is no successful reply, then counts the finished operations and wakes run
        /// once every one is done. Operations whose SendAsync threw were already marked done by
        /// run.
        /// </summary>
        private void DoPingCompleted(PingOperation operation, PingReply reply)
        {
            lock (pingOperations)
            {
                operation.mPingDone = true;
                operation.mPreviousPing = operation.mPing;
                operation.mPing = mPingTimeout;
                if (reply != null && reply.Status == IPStatus.Success)
                {
                    operation.mPing = (int)reply.RoundtripTime;
                }
                operation.mAccumulatedPing = operation.mPreviousPing + operation.mPing;
                int pingsDone = 0;
                foreach (PingOperation pingOperation in pingOperations)
                {
                    if (pingOperation.mPingDone)
                    {
                        pingsDone++;
                    }
                }
                if (pingsDone == pingOperations.Count)
                {
                    waiter.Set();
                }
            }
            // The reply is logged after the lock is released, so console output does not hold up
            // other callbacks.
            if (reply != null && reply.Status == IPStatus.Success)
            {
                Console.WriteLine("Ping: from " + operation.mLocalAddress + " to " + operation.mHost + " returned " + reply.RoundtripTime);
            }
            else
            {
                Console.WriteLine("Ping: from " + operation.mLocalAddress + " to " + operation.mHost + " timed out ");
            }
        }


        /// <summary>
        /// Logs cancellation and errors but still passes the result on, so DoPingCompleted counts
        /// the operation as finished and run is not left waiting for it. The Ping created in run is
        /// disposed here.
        /// </summary>
        private void PingCompletedCallback(object sender, PingCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                Console.WriteLine("Ping canceled.");
            }

            if (e.Error != null)
            {
                Console.WriteLine("Ping failed:");
                Console.WriteLine(e.Error.ToString());
            }
            PingReply reply = e.Reply;
            PingOperation operation = (PingOperation)e.UserState;
            DoPingCompleted(operation, reply);

            try
            {
                ((IDisposable)sender).Dispose();
            }
            catch (Exception ex)
            {
                ClientWarningManager.get().reportException(ex);
            }
        }
    }
}
