using System;

namespace VoiceConfTypes
{
    // The Attendee class represents an online contact and their status as visible through Bonjour.
    public class Attendee
    {
        private string mName;		//name - a readable string
        private int mStatus;		//status of the connection
        private string mType;
        private string mNetworkName;
        public Attendee(string attendeeName, int status, string type, string address)
        {
            mName = attendeeName;
            mStatus = status;
            mType = type;
            // Field initializers run before the constructor body, so this value replaces
            // string.Empty; a null address stays null.
            mlocalIpAddress = address;
            // The network name starts out equal to the display name. setName changes only mName,
            // so the two can differ afterwards.
            mNetworkName = attendeeName;
        }
        /// <summary>
        /// Returns this so a status change can be chained with other calls.
        /// </summary>
        public Attendee setStatus(int s) { mStatus = s; return this; }
        public int getStatus()
        {
            return mStatus;
        }
        public string getType()
        {
            return mType;
        }
        public bool isOnline()
        {
            // Only status 1 counts as online; 0, negative values and any other value read as
            // offline.
            return mStatus == 1;
        }
        public string getName()
        {
            return mName;
        }
        public string getNetworkName()
        {
            return mNetworkName;
        }
        // This represents the data we need to communicate with this peer.
        private string mlocalIpAddress = string.Empty;
        public string getIP()
        {
            return (mlocalIpAddress);
        }
        public void setName(string name)
        {
            mName = name;
        }
        public void setNetworkName(string networkName)
        {
            mNetworkName = networkName;
        }

        // Given a known IP address of the attendee on your local network
        // we can store his/her IP address in the Attendee class.
        // This may be important: a user may alter his/her Name
        // where the IP address is a more permanent key(index for key/value pairs).
        public void setIP(string IP)
        {
            mlocalIpAddress = IP;
        }
    }
    public class Delegates
    {
        public delegate void GUICallback();
        // This is for when an Attendee comes online - we redraw the whole list.
        public delegate void DisplayNewConnectionsCallback();

        // This is for a new LinkBox connecting.
        public delegate void LinkBoxPacketReceivedCallBack(string host, string ip);
        // This is for a lost|found|update
        public delegate void ReEvaluateBonjourData();
    }

}

namespace Aldetra.Threading
{
    using System;
    using System.Threading;

    /// <summary>
    /// A class representing a method of using a Mutex in a lock pattern.
    /// </summary>
    public struct TimedLock : IDisposable
    {
        /// <summary>
        /// Locks obj. In a using statement this will generate a Monitor.Enter with a timeout and a Monitor.Release.
        /// </summary>
        /// <param name="o">The object to lock with the timeout of 10 seconds.</param>
        /// <returns>The TimedLock that has been instantiated.</returns>
        public static TimedLock Lock(object o)
        {
            // 10 seconds is the default wait before LockTimeoutException is thrown.
            return Lock(o, TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Locks obj. In a using statement this will generate a Monitor.Enter with a timeout and a Monitor.Release
        /// </summary>
        /// <param name="o">The object to lock</param>
        /// <param name="timeout">The length of time to wait before timing out.</param>
        /// <returns>The TimedLock that has been instantiated.</returns>
        public static TimedLock Lock(object o, TimeSpan timeout)
        {
            // If TryEnter times out, tl is never returned, so no Dispose runs Exit on a lock this
            // thread does not hold.
            TimedLock tl = new TimedLock(o);
            if (!Monitor.TryEnter(o, timeout))
            {
                // A timeout surfaces as this exception rather than a false result; a using block
                // around Lock never starts its body in that case.
                throw new LockTimeoutException();
            }

            return tl;
        }

        /// <summary>Initializes a new instance of the <see cref="TimedLock"/> structure.</summary>
        /// <param name="o">The object to perform this lock pattern on.</param>
        private TimedLock(object o)
        {
            _target = o;
        }

        /// <summary>
        /// Dispose of the object when the routine has returned out of its lexical scope.
        /// </summary>
        public void Dispose()
        {
            // Must run once, on the thread that took the lock. Copies of this struct share
            // _target, so disposing two copies makes Monitor.Exit throw, and so does disposing a
            // default(TimedLock) with a null target.
            Monitor.Exit(_target);
        }

        private object _target;
    }

    /// <summary>
    /// Thrown when a timeout of a lock occurs.
    /// </summary>
    [Serializable]
    public class LockTimeoutException : ApplicationException
    {
        /// <summary>Initializes a new instance of the <see cref="LockTimeoutException"/> class.  Use this exception when a lock timeout occurs while allocating a mutex.</summary>
        public LockTimeoutException()
            : base("Timeout waiting for lock")
        {
        }

        /// <summary>Initializes a new instance of the <see cref="LockTimeoutException"/> class.  Use this exception to display a message about the lock timeout.</summary>
        /// <param name="message">The updated message for the exception.</param>
        public LockTimeoutException(string message)
            : base(message)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="LockTimeoutException"/> class.  Use this exception to display a message about the lock timeout in addition to an inner exception that caused this exception.</summary>
        /// <param name="message">The updated message for this lock timeout exception.</param>
        /// <param name="innerException">The inner exception that causes this lock timed out exception to be thrown.</param>
        public LockTimeoutException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="LockTimeoutException"/> class with serialized data.</summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext">StreamingContext</see> that contains contextual information about the source or destination.</param>
        protected LockTimeoutException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>Creates and returns a string representation of the current exception.</summary>
        /// <returns>A string representation of the current exception.</returns>
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
