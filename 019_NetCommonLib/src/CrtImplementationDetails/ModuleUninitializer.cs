/*
 * Keeps a process-wide stack of EventHandler callbacks and runs them when the application domain
 * unloads or the process exits. The static constructor creates the lock and then the single
 * instance, whose constructor hooks SingletonDomainUnload onto both AppDomain events. AddHandler
 * pushes callbacks under the lock, and SingletonDomainUnload walks the stack under that same lock.
 * Each handler is prepared with PrepareDelegate when it is added, so it is ready to run inside the
 * constrained region at teardown.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Security;

namespace CrtImplementationDetails
{
    class ModuleUninitializer : Stack
    {
        static private object lock_;
        internal static ModuleUninitializer _ModuleUninitializer;

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            Boolean __lockWasTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try {
                // Monitor.Enter sets __lockWasTaken only once the lock is actually held, so the
                // finally block exits the monitor only if it was entered.
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions(); System.Threading.Monitor.Enter(lock_, ref __lockWasTaken);
                          System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
                          Push(handler);

                }
            finally { if (__lockWasTaken) System.Threading.Monitor.Exit(lock_);   }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
            lock_ = new object();
            // lock_ is assigned first because the constructor registers SingletonDomainUnload,
            // which locks on lock_.
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler h = new EventHandler(SingletonDomainUnload);
            // obtain notification when domain is unloaded/or about to exit
            AppDomain.CurrentDomain.DomainUnload += h;
            AppDomain.CurrentDomain.ProcessExit += h;
        }

        [SecurityCritical]
        [PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            Boolean __lockWasTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions(); System.Threading.Monitor.Enter(lock_, ref __lockWasTaken);

                // Enumerating a Stack yields the most recently pushed handler first, so later
                // registrations run before earlier ones. An exception from a handler ends the
                // loop, and the finally block still releases the lock.
                foreach (EventHandler func in this)
                    func(source, arguments);

            } finally { if (__lockWasTaken) System.Threading.Monitor.Exit(lock_); }
        }  
    }

    [Serializable()]
    class OpenMPWithMultipleAppdomainsException : Exception
    {
        // This constructor is needed for serialization.
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public OpenMPWithMultipleAppdomainsException(){ }
    }
}
