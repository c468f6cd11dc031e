using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace NetDataLib
{
    /// <summary>
    /// One named job of ServerFacade (send) or ClientFacade (receive). A send job holds the latest
    /// contents and hands them, wrapped in a DataPacket, to every transportation link delegate;
    /// a receive job hands incoming packets to its receive delegate, at once or buffered until
    /// ProcessBufferedData when it receives asynchronously.
    /// </summary>
    public class DataTransmitJob
    {
        public static bool logTxSendRawSpeexFrames = false;

        private JobData mJobData;
        private List<DataPacketDelegate> mSendDelegateList = new List<DataPacketDelegate>();
        private List<RawDataPacketDelegate> mRawSendDelegateList = new List<RawDataPacketDelegate>();
        private RetrieveContentsDataDelegate mFetchDelegate;
        private DataPacketDelegate mReceiveDelegate;
        private FormatterType mFormatterType;
        private bool mReceiveAsynchronously;
        private Queue<DataPacket> mBufferedPacketList = new Queue<DataPacket>();

        private ContentsData mSendData = null;
        private bool mSendDataChanged = false;
        private long mLastSendTicks = 0;
        private long mTotalReceiveErrorCount = 0;
        private Stopwatch mRunTime = Stopwatch.StartNew();

        public ITransportation ActualTransportationLink { get; set; }

        public DataTransmitJob(string aJobName, DataPacketDelegate aOnSendDataCallbackDelegate, RetrieveContentsDataDelegate aOnSendDataFetchDelegate,
                               DataPacketDelegate aOnReceiveDataCallbackDelegate, FormatterType aFormatterType, bool aSendOnChange, int aSendInterval,
                               bool aReceiveAsynchronously, RawDataPacketDelegate aOnSendRawDataCallbackDelegate = null)
        {
            mJobData = new JobData();
            mJobData.mName = aJobName;
            mJobData.mSendOnChange = aSendOnChange;
            mJobData.mSendInterval = aSendInterval;
            mFetchDelegate = aOnSendDataFetchDelegate;
            mReceiveDelegate = aOnReceiveDataCallbackDelegate;
            mFormatterType = aFormatterType;
            mReceiveAsynchronously = aReceiveAsynchronously;
            AddTransportationLink(aOnSendDataCallbackDelegate);
            AddTransportationLink(aOnSendRawDataCallbackDelegate);
        }

        public JobData GetJobData()
        {
            return mJobData;
        }

        public void AddTransportationLink(DataPacketDelegate aDelegate)
        {
            lock (mSendDelegateList)
            {
                if (null != aDelegate)
                {
                    mSendDelegateList.Add(aDelegate);
                }
            }
        }

        public void RemoveTransportationLink(DataPacketDelegate aDelegate)
        {
            lock (mSendDelegateList)
            {
                mSendDelegateList.Remove(aDelegate);
            }
        }

        public void AddTransportationLink(RawDataPacketDelegate aDelegate)
        {
            lock (mSendDelegateList)
            {
                if (null != aDelegate)
                {
                    mRawSendDelegateList.Add(aDelegate);
                }
            }
        }

        public void RemoveTransportationLink(RawDataPacketDelegate aDelegate)
        {
            lock (mSendDelegateList)
            {
                mRawSendDelegateList.Remove(aDelegate);
            }
        }

        public void SetSendData(ContentsData aContentsData)
        {
            lock (mSendDelegateList)
            {
                mSendData = aContentsData;
                mSendDataChanged = true;
            }
        }

        /// <summary>
        /// Drops the contents waiting to be sent.
        /// </summary>
        public void ClearData()
        {
            lock (mSendDelegateList)
            {
                mSendData = null;
                mSendDataChanged = false;
            }
        }

        /// <summary>
        /// Sends the held contents when forced, when they changed on a send-on-change job, or when
        /// the send interval has passed. Returns the job's send interval in ms (-1 when it has
        /// none), which the server's send thread uses to pace its passes.
        /// </summary>
        public long Send(bool aForce)
        {
            ContentsData lContentsData = null;
            lock (mSendDelegateList)
            {
                if (null != mFetchDelegate)
                {
                    ContentsData lFetched = null;
                    if (0 == mFetchDelegate(ref lFetched) && null != lFetched)
                    {
                        mSendData = lFetched;
                        mSendDataChanged = true;
                    }
                }
                if (null != mSendData)
                {
                    long lNow = DateTime.Now.Ticks;
                    if (aForce
                        || (mJobData.mSendOnChange && mSendDataChanged)
                        || (0 < mJobData.mSendInterval && lNow - mLastSendTicks >= mJobData.mSendInterval * TimeSpan.TicksPerMillisecond))
                    {
                        lContentsData = mSendData;
                        mSendDataChanged = false;
                        mLastSendTicks = lNow;
                    }
                }
            }
            if (null != lContentsData)
            {
                SendPacket(lContentsData);
            }
            return mJobData.mSendInterval;
        }

        /// <summary>
        /// Sends the given contents at once through every packet link, outside the send schedule.
        /// </summary>
        public long SendRaw(ContentsData aContentsData)
        {
            if (logTxSendRawSpeexFrames)
            {
                ClientWarningManager.get().reportTrace("TX4 SendRaw " + mJobData.mName + " sn " + aContentsData.mSequenceNumber + " ses " + aContentsData.mSequenceEndNumber);
            }
            return SendPacket(aContentsData);
        }

        /// <summary>
        /// Sends the bytes as they are through every raw link (the link box links).
        /// </summary>
        public long SendRaw(byte[] aData)
        {
            RawDataPacketDelegate[] lDelegates;
            lock (mSendDelegateList)
            {
                lDelegates = mRawSendDelegateList.ToArray();
                mJobData.mSendTotalCounter++;
            }
            long lResult = 0;
            foreach (RawDataPacketDelegate lDelegate in lDelegates)
            {
                lResult = lDelegate(aData);
            }
            return lResult;
        }

        private long SendPacket(ContentsData aContentsData)
        {
            DataPacket lPacket = new DataPacket();
            DataPacketDelegate[] lDelegates;
            lock (mSendDelegateList)
            {
                mJobData.mSendCounter++;
                mJobData.mSendTotalCounter++;
                mJobData.mJobsTotalCounter++;
                mJobData.mTimeOfLastSend = DateTime.Now.Ticks;
                lPacket.mSenderId = HostNameInfo.GetBonjourAndAliveDataName();
                lPacket.mJobData = new JobData(mJobData);
                lPacket.mContentsData = aContentsData;
                lDelegates = mSendDelegateList.ToArray();
            }
            long lResult = 0;
            foreach (DataPacketDelegate lDelegate in lDelegates)
            {
                lResult = lDelegate(lPacket);
            }
            return lResult;
        }

        public void Receive(DataPacket aPacket)
        {
            lock (mBufferedPacketList)
            {
                mJobData.mReceiveCounter++;
                mJobData.mReceiveTotalCounter++;
                if (mReceiveAsynchronously)
                {
                    mBufferedPacketList.Enqueue(aPacket);
                    return;
                }
            }
            Deliver(aPacket);
        }

        /// <summary>
        /// Hands the packets buffered by an asynchronously receiving job to its delegate, on the
        /// caller's thread.
        /// </summary>
        public void ProcessBufferedData()
        {
            while (true)
            {
                DataPacket lPacket;
                lock (mBufferedPacketList)
                {
                    if (0 == mBufferedPacketList.Count)
                    {
                        return;
                    }
                    lPacket = mBufferedPacketList.Dequeue();
                }
                Deliver(lPacket);
            }
        }

        private void Deliver(DataPacket aPacket)
        {
            if (null == mReceiveDelegate)
            {
                return;
            }
            try
            {
                mReceiveDelegate(aPacket);
            }
            catch (Exception ex)
            {
                mTotalReceiveErrorCount++;
                ClientWarningManager.get().reportException(ex, "Receive job " + mJobData.mName + " failed: ");
            }
        }

        public long GetTotalReceiveErrorCount()
        {
            return mTotalReceiveErrorCount;
        }

        /// <summary>
        /// Packets sent per second since the job was made.
        /// </summary>
        public double GetActualSendFrequency()
        {
            return mJobData.mSendCounter / Math.Max(mRunTime.Elapsed.TotalSeconds, 0.001);
        }

        /// <summary>
        /// Packets received per second since the job was made.
        /// </summary>
        public double GetActualReceiveFrequency()
        {
            return mJobData.mReceiveCounter / Math.Max(mRunTime.Elapsed.TotalSeconds, 0.001);
        }
    }
}
