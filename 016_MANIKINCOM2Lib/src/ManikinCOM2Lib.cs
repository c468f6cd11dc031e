/*
 * Turns COM connection-point callbacks into .NET delegate calls. For factory events, the provider
 * looks up the connection point the first time a handler subscribes. It then advises one sink
 * helper per handler and keeps the cookie that Advise returns. When the COM side calls
 * NetworkedManikinsFound, the sink passes the integer on to its stored delegate. Removing a
 * handler unadvises its sink, and removing the last one releases the connection point so the next
 * subscription looks it up again; the second provider only releases whatever connection point it
 * holds.
 */
namespace MANIKINCOM2Lib
{
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _IManikinFactoryEvents_SinkHelper : _IManikinFactoryEvents
    {
        /// <summary>
        /// Stays null until the provider stores a handler, so a callback arriving before then is
        /// ignored by the null check below.
        /// </summary>
        public _IManikinFactoryEvents_NetworkedManikinsFoundEventHandler? m_NetworkedManikinsFoundDelegate;
        /// <summary>
        /// Cookie handed back by Advise; Unadvise needs this exact value to detach this sink and no
        /// other.
        /// </summary>
        public int m_dwCookie;
        public void NetworkedManikinsFound(int a)
        {
            if (m_NetworkedManikinsFoundDelegate is not null)
                m_NetworkedManikinsFoundDelegate(a);
        }
        internal _IManikinFactoryEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_NetworkedManikinsFoundDelegate = null;
        }
    }

    internal sealed partial class _IManikinFactoryEvents_EventProvider : _IManikinFactoryEvents_Event, global::System.IDisposable
    {
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        private global::System.Collections.ArrayList? m_aEventSinkHelpers;
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint? m_ConnectionPoint;
        private void Init()
        {
            global::System.Runtime.InteropServices.ComTypes.IConnectionPoint? connectionPoint2 = null;
            // Identifies the outgoing event interface whose connection point is requested from the
            // container.
            global::System.Guid guid = new(new byte[] { 50, 248, 79, 6, 181, 182, 138, 75, 188, 233, 152, 177, 96, 57, 155, 252 });
            m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint2);
            m_ConnectionPoint = connectionPoint2;
            // The list is created at the same moment as the connection point, so each stored
            // cookie belongs to the connection point currently held.
            m_aEventSinkHelpers = new();
        }
        public void add_NetworkedManikinsFound(_IManikinFactoryEvents_NetworkedManikinsFoundEventHandler a)
        {
            lock (this)
            {
                // Null either before the first subscription or after the last sink was removed,
                // and in both cases the lookup must run again.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _IManikinFactoryEvents_SinkHelper eventSinkHelper = new();
                int pdwCookie = 0;
                // The cookie is saved on the sink so that a later remove or dispose can Unadvise
                // it.
                m_ConnectionPoint!.Advise(eventSinkHelper, out pdwCookie);
                eventSinkHelper.m_dwCookie = pdwCookie;
                eventSinkHelper.m_NetworkedManikinsFoundDelegate = a;
                m_aEventSinkHelpers!.Add(eventSinkHelper);
            }
        }

        public void remove_NetworkedManikinsFound(_IManikinFactoryEvents_NetworkedManikinsFoundEventHandler a)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers is not null)
                {
                    // The count is read before RemoveAt, so count <= 1 below means the sink just
                    // removed was the only one; with two subscribers the count is 2 and the
                    // connection point is kept.
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        _IManikinFactoryEvents_SinkHelper eventSinkHelper = (_IManikinFactoryEvents_SinkHelper)m_aEventSinkHelpers[index]!;
                        // Delegate equality compares target and method, so a handler added twice
                        // owns two sinks and each remove detaches only the first match.
                        if (eventSinkHelper.m_NetworkedManikinsFoundDelegate != null && eventSinkHelper.m_NetworkedManikinsFoundDelegate.Equals(a))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint!.Unadvise(eventSinkHelper.m_dwCookie);
                            if (count <= 1)
                            {
                                // Releasing the connection point and clearing both fields returns
                                // the provider to its initial state, and the next add runs Init
                                // again.
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes += and -= on the interface event to the add and remove methods, so both paths
        /// share the same locking.
        /// </summary>
        event _IManikinFactoryEvents_NetworkedManikinsFoundEventHandler _IManikinFactoryEvents_Event.NetworkedManikinsFound
        {
            add { add_NetworkedManikinsFound(value); }
            remove { remove_NetworkedManikinsFound(value); }
        }

        public _IManikinFactoryEvents_EventProvider(object container)
        {
            // The cast throws if the object is not a connection-point container; no lookup happens
            // here because Init defers it to the first subscription.
            m_ConnectionPointContainer = (global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        /// <summary>
        /// Unadvises every sink still attached and lets go of the connection point; Dispose runs
        /// this through reflection. A finalizer must not throw, so failures are dropped.
        /// </summary>
        ~_IManikinFactoryEvents_EventProvider()
        {
            lock (this)
            {
                try
                {
                    if (m_ConnectionPoint != null)
                    {
                        // The list is non-null whenever the connection point is, because Init and
                        // remove set and clear the two together.
                        foreach (_IManikinFactoryEvents_SinkHelper eventSinkHelper in m_aEventSinkHelpers!)
                        {
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        }
                        // ReleaseComObject throws on an object that is not a COM wrapper, so it is
                        // checked first.
                        if (global::System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
                        {
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                        }
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                    }
                }
                catch (global::System.Exception)
                {
                }
            }
        }

        public void Dispose()
        {
            GetType().GetMethod("Finalize", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic)!.Invoke(this, null);
            // After cleanup has run once through Dispose, this stops the garbage collector from
            // running the finalizer a second time.
            global::System.GC.SuppressFinalize(this);
        }
    }

    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IZalrevelManikinEvents_SinkHelper : _IZalrevelManikinEvents
    {
        public int m_dwCookie;
        /// <summary>
        /// The cookie stays 0 because this provider has no method that calls Advise.
        /// </summary>
        internal _IZalrevelManikinEvents_SinkHelper() => m_dwCookie = 0;
    }
    internal sealed partial class _IZalrevelManikinEvents_EventProvider : _IZalrevelManikinEvents_Event, global::System.IDisposable
    {
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        private global::System.Collections.ArrayList? m_aEventSinkHelpers;
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint? m_ConnectionPoint;
        /// <summary>
        /// Performs the same lookup as the factory provider, but for a different event interface
        /// GUID, and resets the sink list alongside it.
        /// </summary>
        private void Init()
        {
            global::System.Runtime.InteropServices.ComTypes.IConnectionPoint? connectionPoint2 = null;
            global::System.Guid guid = new(new byte[] { 63, 246, 217, 61, 132, 216, 102, 70, 146, 238, 221, 246, 4, 83, 101, 169 });
            m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint2);
            m_ConnectionPoint = connectionPoint2;
            m_aEventSinkHelpers = new();
        }

        public _IZalrevelManikinEvents_EventProvider(object container)
        {
            // Only the container is kept; no connection point is requested until Init runs.
            m_ConnectionPointContainer = (global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        /// <summary>
        /// Lets go of the connection point if one was taken; the event interface has no events, so
        /// no sinks are ever advised here.
        /// </summary>
        ~_IZalrevelManikinEvents_EventProvider()
        {
            lock (this)
            {
                try
                {
                    // The null test covers a provider whose Init never ran, and the IsComObject
                    // test avoids an exception from releasing an object that is not a COM wrapper.
                    if (m_ConnectionPoint != null && global::System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
                    {
                        global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    }
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
                catch (global::System.Exception)
                {
                }
            }
        }

        public void Dispose()
        {
            // Runs the same cleanup as the finalizer, then suppresses finalization so the cleanup
            // does not run twice.
            GetType().GetMethod("Finalize", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic)!.Invoke(this, null);
            global::System.GC.SuppressFinalize(this);
        }
    }
}
