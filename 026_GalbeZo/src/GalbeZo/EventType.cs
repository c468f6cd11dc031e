/*
 * Empty marker type: a Parameter whose value is an EventType is sent as an event.
 */
using System;
using System.Collections.Concurrent;

namespace GalbeZo
{
    public class EventType
    {
        protected String m_name;

        public EventType()
        {
        }
    }
}
