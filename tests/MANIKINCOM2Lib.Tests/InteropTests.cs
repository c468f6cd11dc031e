/*
 * Checks the interop assembly without the native COM server. One test pins ManikinData's
 * marshalled size and the offset of fromlog. The other creates the event provider over a managed
 * connection point and follows the subscription through: each added handler advises one sink,
 * calling a sink reaches its handler, removing a handler unadvises its sink, and disposing the
 * provider unadvises the rest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using MANIKINCOM2Lib;
using Xunit;

namespace MANIKINCOM2Lib.Tests
{
    /// <summary>
    /// The parts of the interop assembly that run without the native COM server: the record layout
    /// and the event provider against a managed connection point.
    /// </summary>
    public class InteropTests
    {
        /// <summary>
        /// One object serves as both the container and the connection point. FindConnectionPoint
        /// records the requested interface id and returns itself, and Advise and Unadvise keep the
        /// sinks keyed by cookie.
        /// </summary>
        private sealed class ConnectionPoint : IConnectionPoint, IConnectionPointContainer
        {
            public Guid Requested;
            public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
            /// <summary>
            /// Cookies start at 1 and grow by one per Advise, so every sink gets a distinct key.
            /// </summary>
            private int nextCookie = 1;

            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
            {
                Requested = riid;
                ppCP = this;
            }

            public void Advise(object pUnkSink, out int pdwCookie)
            {
                pdwCookie = nextCookie++;
                Sinks.Add(pdwCookie, pUnkSink);
            }

            public void Unadvise(int dwCookie)
            {
                Sinks.Remove(dwCookie);
            }

            /// <summary>
            /// Any call to these members throws, so the test fails if the provider uses them.
            /// </summary>
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
            public void GetConnectionInterface(out Guid pIID) { throw new NotSupportedException(); }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotSupportedException(); }
            public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }
        }

        [Fact]
        public void ManikinDataHasTheNativePackFourLayout()
        {
            // fromlog must sit at byte offset 16 in a 20-byte record, the pack-four layout the
            // test name refers to.
            Assert.Equal(16, (int)Marshal.OffsetOf(typeof(ManikinData), "fromlog"));
            Assert.Equal(20, Marshal.SizeOf(typeof(ManikinData)));
        }

        [Fact]
        public void FactoryEventsAreAdvisedDeliveredAndUnadvised()
        {
            var point = new ConnectionPoint();
            // The provider type is looked up by name and constructed through reflection, with the
            // connection point container as its constructor argument.
            Type providerType = typeof(ManikinFactory).Assembly.GetType("MANIKINCOM2Lib._IManikinFactoryEvents_EventProvider");
            var provider = (_IManikinFactoryEvents_Event)Activator.CreateInstance(providerType, point);
            var found = new List<string>();
            _IManikinFactoryEvents_NetworkedManikinsFoundEventHandler first = n => found.Add("first " + n);
            _IManikinFactoryEvents_NetworkedManikinsFoundEventHandler second = n => found.Add("second " + n);

            provider.NetworkedManikinsFound += first;
            provider.NetworkedManikinsFound += second;
            // The provider must ask the container for the connection point of the events
            // interface's GUID.
            Assert.Equal(typeof(_IManikinFactoryEvents).GUID, point.Requested);
            // Each advised sink is called the way the native server would call it, with 3 manikins
            // found. The expected list shows each handler ran once, in the order it was added.
            foreach (object sink in point.Sinks.Values)
            {
                ((_IManikinFactoryEvents)sink).NetworkedManikinsFound(3);
            }
            Assert.Equal(new[] { "first 3", "second 3" }, found);

            provider.NetworkedManikinsFound -= first;
            // Removing the first handler unadvises only its own sink, so one sink is left.
            Assert.Single(point.Sinks);

            ((IDisposable)provider).Dispose();
            // Disposing the provider unadvises every sink still registered.
            Assert.Empty(point.Sinks);
        }
    }
}
