/*
 * Keeps one process-wide list of logging entries, each tracking how often a named parameter or
 * parameter list is updated and flagging gaps longer than a configured maximum. Entries are
 * created and replaced through AddLogging and ResetLogging under an id of the form list_param.
 * Callers feed changes in through OnParameterListChanged and OnParameterChanged, which route each
 * event to the matching enabled entries. Each ParameterLoggerItem timestamps its accepted updates
 * and derives min, max and mean intervals from them. The BindingList raises change notifications
 * for any view bound to LogItems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace NetDataLib
{
    public class ParameterLogger
    {
        public BindingList<ParameterLoggerItem> LogItems
        {
            get { return logItems; }
        }

        /// <summary>
        /// Created on the first call to Get; the private constructor means this is the only
        /// instance.
        /// </summary>
        private static ParameterLogger _instance;
        public static ParameterLogger Get()
        {
            if (_instance == null)
            {
                _instance = new ParameterLogger();
            }
            return _instance;
        }

        private BindingList<ParameterLoggerItem> logItems = new BindingList<ParameterLoggerItem>();

        private ParameterLogger()
        {
        }

        /// <summary>
        /// Linear search by UniqueId that returns the first match or null. AddLogging never adds a
        /// second entry with the same id.
        /// </summary>
        public ParameterLoggerItem GetLogging(string uniqueId)
        {
            foreach (ParameterLoggerItem item in LogItems)
            {
                if (item.UniqueId == uniqueId)
                {
                    return item;
                }
            }
            return null;
        }

        public string AddLogging(string parameterList, string parameterName)
        {
            // The id is the list name, an underscore and the parameter name, for example
            // "Job1_Speed". OnParameterChanged later matches on the "_name" suffix of such ids.
            string uniqueId = parameterList + "_" + parameterName;
            ParameterLoggerItem item = GetLogging(uniqueId);
            if (item != null)
            {
                // Replace the item with a new one (don't edit it and retain old changed events)
                ResetLogging(uniqueId);
            }
            else
            {
                logItems.Add(new ParameterLoggerItem(uniqueId, parameterList, parameterName));
            }
            return uniqueId;
        }

        public void DeleteLogging(string uniqueId)
        {
            ParameterLoggerItem item = GetLogging(uniqueId);
            if (item != null)
            {
                logItems.Remove(item);
            }
        }

        /// <summary>
        /// Removes the entry and appends a fresh one with the same id and names. This discards its
        /// statistics and its settings, LoggingEnabled and MaxParamUpdateIntervalMs, and moves it
        /// to the end of the list. For an unknown id the exception from reading item's names is
        /// swallowed, and the list stays unchanged.
        /// </summary>
        public void ResetLogging(string uniqueId)
        {
            try
            {
                ParameterLoggerItem item = GetLogging(uniqueId);
                if (item != null)
                {
                    logItems.Remove(item);
                }
                logItems.Add(new ParameterLoggerItem(uniqueId, item.ParameterListName, item.ParameterName));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends a parameter-list change to every enabled entry whose list name is a prefix of the
        /// job's mName, whether or not it also has a parameter name. Entries with an empty list
        /// name are never notified. For example, an entry for list "Job" matches jobs named "Job"
        /// and "Job2".
        /// </summary>
        public void OnParameterListChanged(JobData aJobData)
        {
            foreach (ParameterLoggerItem item in logItems)
            {
                if (item.LoggingEnabled)
                {
                    if ((item.ParameterListName != "") && 
                        (item.ParameterName != ""))
                    {
                        if (aJobData.mName.StartsWith(item.ParameterListName))
                        {
                            item.OnParameterListChanged(aJobData);
                            continue;
                        }
                    }
                    else if ((item.ParameterListName != "") &&
                        (aJobData.mName.StartsWith(item.ParameterListName)))
                    {
                        item.OnParameterListChanged(aJobData);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Routes a single change by suffix: an enabled entry fires when uniqueId ends with "_"
        /// plus its ParameterName, whether its list name is set or empty. The list part of uniqueId
        /// is not compared, so "A_Speed" and "B_Speed" both reach every entry named Speed.
        /// </summary>
        public void OnParameterChanged(string uniqueId, string value)
        {
            foreach (ParameterLoggerItem item in logItems)
            {
                if (item.LoggingEnabled)
                {
                    if ((item.ParameterListName != "") &&
                        (item.ParameterName != ""))
                    {
                        if (uniqueId.EndsWith("_" + item.ParameterName))
                        {
                            item.OnParameterChanged(value);
                            continue;
                        }
                    }
                    else if ((item.ParameterListName == "") &&
                        (uniqueId.EndsWith("_" + item.ParameterName)))
                    {
                        item.OnParameterChanged(value);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Records one gap longer than the allowed maximum: when it was noticed, how long it lasted
        /// in ms, and the value that arrived.
        /// </summary>
        [Serializable]
        public class IntervalEvent
        {
            public IntervalEvent() { }
            public IntervalEvent(DateTime aTime, TimeSpan aInterval, string aValue)
            {
                Time = aTime;
                IntervalMs = aInterval.TotalMilliseconds;
                Value = aValue;
            }

            public DateTime Time { get; set; }
            public double IntervalMs { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Statistics for one logged parameter or list, changed only through OnParameterChanged and
        /// OnParameterListChanged.
        /// </summary>
        [Serializable, Description("Logger item")]
        public class ParameterLoggerItem
        {
            private bool loggingEnabled = true;
            [Category("Settings")]
            public bool LoggingEnabled
            {
                get { return loggingEnabled; }
                set { loggingEnabled = value; }
            }

            private string uniqueId = "";
            [Category("Identification")]
            public string UniqueId 
            { 
                get { return uniqueId; } 
            }

            private string parameterListName = "";
            [Category("Identification")]
            public string ParameterListName 
            {
                get { return parameterListName; }
            }

            private string parameterName = "";
            [Category("Identification")]
            public string ParameterName
            {
                get { return parameterName; }
            }

            [Category("Settings"), Description("Maximum interval (in ms) that is allowed without logging.")]
            public double MaxParamUpdateIntervalMs
            {
                get { return maxParamUpdateIntervalMs; }
                set { maxParamUpdateIntervalMs = value; }
            }
            /// <summary>
            /// Gaps longer than this, 2000 ms by default, are added to
            /// ListOfEventsOutsideMaxInterval.
            /// </summary>
            private double maxParamUpdateIntervalMs = 2000;

            [Category("Results")]
            public int NumOfParamUpdatesOutsideInterval
            {
                get { return outsideParamUpdateIntervalList.Count; }
            }

            [Category("Results")]
            public BindingList<IntervalEvent> ListOfEventsOutsideMaxInterval
            {
                get { return outsideParamUpdateIntervalList; }
            }
            private BindingList<IntervalEvent> outsideParamUpdateIntervalList = new BindingList<IntervalEvent>();

            private string value = "";
            [Category("Results")]
            public string Value
            {
                get { return value; }
            }

            private DateTime firstParameterChange = DateTime.MinValue;
            [Category("Results")]
            public DateTime FirstParameterChange
            {
                get { return firstParameterChange; }
            }

            private DateTime lastParameterChange = DateTime.MinValue;
            [Category("Results")]
            public DateTime LastParameterChange
            {
                get { return lastParameterChange; }
            }

            private long updates = 0;
            [Category("Statistics")]
            public long NumOfUpdates
            {
                get { return updates; }
            }

            /// <summary>
            /// These start at double.MaxValue and double.MinValue and keep those values until a
            /// second update is accepted, because the first update has no interval.
            /// </summary>
            public double minIntervalMs = double.MaxValue;
            [Category("Statistics")]
            public double MinIntervalBetweenUpdates
            {
                get { return minIntervalMs; }
            }

            public double maxIntervalMs = double.MinValue;
            [Category("Statistics")]
            public double MaxIntervalBetweenUpdates
            {
                get { return maxIntervalMs; }
            }

            [Category("Statistics")]
            public double MeanIntervalBetweenUpdates
            {
                get 
                {
                    // The span from the first to the last accepted update, divided by the number
                    // of accepted updates including the first. For example, updates at 0, 1000 and
                    // 3500 ms give 3500 / 3 ≈ 1166.7 ms. With no updates it returns 0 instead of
                    // dividing by zero.
                    if (updates == 0)
                    {
                        return 0;
                    }
                    return (lastParameterChange - firstParameterChange).TotalMilliseconds / updates;
                }
            }

            private JobData jobData = null;

            public ParameterLoggerItem() 
            {
            }

            public ParameterLoggerItem(string uid, string listName, string paramName)
            {
                parameterListName = listName;
                parameterName = paramName;
                uniqueId = uid;
            }

            /// <summary>
            /// Stores the job and records an update whose value is the empty string.
            /// </summary>
            public void OnParameterListChanged(JobData aJobData)
            {
                jobData = aJobData;
                OnParameterChanged("");
            }

            /// <summary>
            /// Records one accepted update, dropping any call within 50 ms of the previous accepted
            /// one so a burst counts once. lastParameterChange starts at DateTime.MinValue, so the
            /// first call always passes and sets firstParameterChange. Later calls update the min
            /// and max intervals and log an IntervalEvent when the gap exceeds
            /// MaxParamUpdateIntervalMs. Trace with the 2000 ms default: accepted calls at 0, 1000
            /// and 3500 ms give min 1000, max 2500 and one 2500 ms event.
            /// </summary>
            public void OnParameterChanged(string aValue)
            {
                DateTime previousLastParameterChange = lastParameterChange;
                TimeSpan timeSinceLastParameterChange = DateTime.Now - previousLastParameterChange;
                if (timeSinceLastParameterChange < new TimeSpan(0, 0, 0, 0, 50))
                {
                    return;
                }
                value = aValue;
                lastParameterChange = DateTime.Now;
                if (updates == 0)
                {
                    firstParameterChange = DateTime.Now;
                }
                else
                {
                    if ((timeSinceLastParameterChange.TotalMilliseconds > maxParamUpdateIntervalMs))
                    {
                        ListOfEventsOutsideMaxInterval.Add(new IntervalEvent(DateTime.Now, timeSinceLastParameterChange, value));
                    }
                    if (timeSinceLastParameterChange.TotalMilliseconds < minIntervalMs)
                    {
                        minIntervalMs = timeSinceLastParameterChange.TotalMilliseconds;
                    }
                    if (timeSinceLastParameterChange.TotalMilliseconds > maxIntervalMs)
                    {
                        maxIntervalMs = timeSinceLastParameterChange.TotalMilliseconds;
                    }
                }
                updates = updates + 1;
            }

            /// <summary>
            /// Entries are displayed by their id.
            /// </summary>
            public override string ToString()
            {
                return uniqueId;
            }
        }
    }
}
