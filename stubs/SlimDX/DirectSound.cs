// Stand-in for SlimDX.DirectSound (Windows sound devices), only the members 010_VoiceConf uses.
// The devices are virtual (see VirtualAudio): output devices write what they play into a WAV file,
// the capture device reads a WAV file at real-time pace.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using SlimDX.Multimedia;

namespace SlimDX.DirectSound
{
    public enum CooperativeLevel
    {
        Normal = 1,
        Priority = 2,
        Exclusive = 3,
        WritePrimary = 4
    }

    [Flags]
    public enum BufferFlags
    {
        None = 0,
        ControlPan = 0x40,
        ControlPositionNotify = 0x100,
        GlobalFocus = 0x8000
    }

    [Flags]
    public enum PlayFlags
    {
        None = 0,
        Looping = 1
    }

    [Flags]
    public enum LockFlags
    {
        None = 0,
        FromWriteCursor = 1,
        EntireBuffer = 2
    }

    public struct NotificationPosition
    {
        public int Offset { get; set; }
        public WaitHandle Event { get; set; }
    }

    public class DeviceInformation
    {
        public DeviceInformation(string aDescription, Guid aGuid)
        {
            Description = aDescription;
            DriverGuid = aGuid;
            // The real ModuleName is the driver's module name; this stub copies the description
            // into it.
            ModuleName = aDescription;
        }
        public string Description { get; private set; }
        public Guid DriverGuid { get; private set; }
        public string ModuleName { get; private set; }
    }

    public class DeviceCollection : ReadOnlyCollection<DeviceInformation>
    {
        public DeviceCollection(IList<DeviceInformation> aList) : base(aList) { }
    }

    public class SoundBufferDescription
    {
        public BufferFlags Flags { get; set; }
        public int SizeInBytes { get; set; }
        public WaveFormat Format { get; set; }
    }

    public class CaptureBufferDescription
    {
        public int BufferBytes { get; set; }
        public WaveFormat Format { get; set; }
    }

    public abstract class ComObject : IDisposable
    {
        public bool Disposed { get; private set; }
        public virtual void Dispose()
        {
            Disposed = true;
        }
    }

    public class DirectSound : ComObject
    {
        internal readonly DeviceInformation Device;

        public DirectSound(Guid aDevice)
        {
            Device = VirtualAudio.Find(VirtualAudio.OutputDevices, aDevice);
        }

        public static DeviceCollection GetDevices()
        {
            return new DeviceCollection(VirtualAudio.OutputDevices);
        }

        /// <summary>
        /// Empty in this stub: the real call sets the cooperative level for the window and must
        /// precede buffer creation, while here any handle and level are accepted and ignored.
        /// </summary>
        public void SetCooperativeLevel(IntPtr aWindowHandle, CooperativeLevel aLevel)
        {
        }
    }

    public class DirectSoundCapture : ComObject
    {
        internal readonly DeviceInformation Device;

        public DirectSoundCapture(Guid aDevice)
        {
            Device = VirtualAudio.Find(VirtualAudio.InputDevices, aDevice);
        }

        public static DeviceCollection GetDevices()
        {
            return new DeviceCollection(VirtualAudio.InputDevices);
        }
    }

    /// <summary>
    /// A ring of SizeInBytes that plays at the format's byte rate once Play is called: every byte
    /// the play cursor passes goes to the device's WAV file, and each notification offset passed
    /// signals its event.
    /// </summary>
    public class SecondarySoundBuffer : ComObject
    {
        private readonly byte[] mRing;
        private readonly WaveFormat mFormat;
        private readonly DeviceInformation mDevice;
        private NotificationPosition[] mNotifications = new NotificationPosition[0];
        private int mPlayPosition;
        private Thread mThread;
        private volatile bool mPlaying;
        private readonly object mLock = new object();

        public SecondarySoundBuffer(DirectSound aDevice, SoundBufferDescription aDescription)
        {
            mRing = new byte[aDescription.SizeInBytes];
            mFormat = aDescription.Format;
            mDevice = aDevice.Device;
        }

        /// <summary>
        /// Stored only; this stub never applies it to the written samples and does not require
        /// BufferFlags.ControlPan, unlike the real buffer, which shifts the balance and fails
        /// without that flag.
        /// </summary>
        public int Pan { get; set; }

        public int CurrentPlayPosition
        {
            get { lock (mLock) return mPlayPosition; }
        }

        /// <summary>
        /// This stub neither checks for BufferFlags.ControlPositionNotify or a stopped buffer, nor
        /// ever signals an offset of -1 on Stop, all of which the real DirectSound does.
        /// </summary>
        public void SetNotificationPositions(NotificationPosition[] aPositions)
        {
            lock (mLock) mNotifications = (NotificationPosition[])aPositions.Clone();
        }

        /// <summary>
        /// LockFlags is ignored here: the real FromWriteCursor writes at the write cursor instead
        /// of aOffset, whereas this stub always starts at aOffset and wraps past the ring's end.
        /// </summary>
        public void Write(byte[] aData, int aStartIndex, int aCount, int aOffset, LockFlags aFlags)
        {
            lock (mLock)
            {
                for (int i = 0; i < aCount; i++)
                {
                    mRing[(aOffset + i) % mRing.Length] = aData[aStartIndex + i];
                }
            }
        }

        /// <summary>
        /// Both arguments are ignored: without PlayFlags.Looping the real buffer plays once and
        /// stops at its end, but this stub always keeps cycling through the ring until Stop.
        /// </summary>
        public void Play(int aPriority, PlayFlags aFlags)
        {
            if (mPlaying) return;
            mPlaying = true;
            mThread = new Thread(PlayLoop) { IsBackground = true, Name = "VirtualPlayback " + mDevice.Description };
            mThread.Start();
        }

        public void Stop()
        {
            mPlaying = false;
            if (mThread != null && mThread != Thread.CurrentThread) mThread.Join(1000);
            mThread = null;
        }

        public override void Dispose()
        {
            Stop();
            base.Dispose();
        }

        private void PlayLoop()
        {
            VirtualAudio.WavSink lSink = VirtualAudio.Sink(mDevice, mFormat);
            int lBlock = Math.Max(1, (int)mFormat.BlockAlignment);
            DateTime lStart = DateTime.UtcNow;
            long lPlayed = 0;
            while (mPlaying)
            {
                Thread.Sleep(5);
                long lTarget = (long)((DateTime.UtcNow - lStart).TotalSeconds * mFormat.AverageBytesPerSecond) / lBlock * lBlock;
                if (lTarget <= lPlayed) continue;
                int lCount = (int)Math.Min(lTarget - lPlayed, mRing.Length);
                byte[] lChunk = new byte[lCount];
                List<WaitHandle> lSignals = new List<WaitHandle>();
                lock (mLock)
                {
                    for (int i = 0; i < lCount; i++)
                    {
                        lChunk[i] = mRing[mPlayPosition];
                        foreach (NotificationPosition lPosition in mNotifications)
                        {
                            if (lPosition.Offset == mPlayPosition && lPosition.Event != null) lSignals.Add(lPosition.Event);
                        }
                        mPlayPosition = (mPlayPosition + 1) % mRing.Length;
                    }
                }
                lPlayed = lTarget;
                lSink.Append(lChunk);
                foreach (WaitHandle lSignal in lSignals)
                {
                    ((EventWaitHandle)lSignal).Set();
                }
            }
        }
    }

    /// <summary>
    /// A ring of BufferBytes that the virtual capture device fills at the format's byte rate
    /// while capturing.
    /// </summary>
    public class CaptureBuffer : ComObject
    {
        private readonly byte[] mRing;
        private readonly WaveFormat mFormat;
        private readonly DeviceInformation mDevice;
        private int mCapturePosition;
        private Thread mThread;
        private volatile bool mCapturing;
        private readonly object mLock = new object();

        public CaptureBuffer(DirectSoundCapture aDevice, CaptureBufferDescription aDescription)
        {
            mRing = new byte[aDescription.BufferBytes];
            mFormat = aDescription.Format;
            mDevice = aDevice.Device;
        }

        public bool Capturing
        {
            get { return mCapturing; }
        }

        public int CurrentCapturePosition
        {
            get { lock (mLock) return mCapturePosition; }
        }

        /// <summary>
        /// Everything captured is ready to read, so the read cursor is the capture cursor.
        /// </summary>
        public int CurrentReadPosition
        {
            get { lock (mLock) return mCapturePosition; }
        }

        /// <summary>
        /// aLooping is ignored: a real non-looping capture stops when the buffer is full, while
        /// this stub always wraps and keeps overwriting until Stop.
        /// </summary>
        public void Start(bool aLooping)
        {
            if (mCapturing) return;
            mCapturing = true;
            mThread = new Thread(CaptureLoop) { IsBackground = true, Name = "VirtualCapture " + mDevice.Description };
            mThread.Start();
        }

        public void Stop()
        {
            mCapturing = false;
            if (mThread != null && mThread != Thread.CurrentThread) mThread.Join(1000);
            mThread = null;
        }

        public override void Dispose()
        {
            Stop();
            base.Dispose();
        }

        public void Read<T>(T[] aData, int aStartIndex, int aCount, int aOffset) where T : struct
        {
            byte[] lBytes = aData as byte[];
            // The real generic Read accepts any value type; this stub throws for arrays other than
            // byte[].
            if (lBytes == null) throw new NotSupportedException("The virtual capture buffer reads bytes only.");
            lock (mLock)
            {
                for (int i = 0; i < aCount; i++)
                {
                    lBytes[aStartIndex + i] = mRing[(aOffset + i) % mRing.Length];
                }
            }
        }

        private void CaptureLoop()
        {
            VirtualAudio.WavSource lSource = VirtualAudio.Source(mDevice, mFormat);
            int lBlock = Math.Max(1, (int)mFormat.BlockAlignment);
            DateTime lStart = DateTime.UtcNow;
            long lCaptured = 0;
            while (mCapturing)
            {
                Thread.Sleep(5);
                long lTarget = (long)((DateTime.UtcNow - lStart).TotalSeconds * mFormat.AverageBytesPerSecond) / lBlock * lBlock;
                if (lTarget <= lCaptured) continue;
                byte[] lChunk = lSource.Next((int)Math.Min(lTarget - lCaptured, mRing.Length));
                lock (mLock)
                {
                    foreach (byte lByte in lChunk)
                    {
                        mRing[mCapturePosition] = lByte;
                        mCapturePosition = (mCapturePosition + 1) % mRing.Length;
                    }
                }
                lCaptured = lTarget;
            }
        }
    }
}
