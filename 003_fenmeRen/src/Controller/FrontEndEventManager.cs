/*
 * Keeps an in-memory list of front-end events, with no two entries sharing both code and
 * parameter, which views use to learn whether they must redraw. A caller marks a view stale with
 * RegisterRefreshUIView, which stores or re-stamps a UIRefresh event keyed by the view key. The
 * view later passes its own last-refresh time to NeedRefreshUIView. Events stay in the list until
 * PopEvent removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace fenmeRen.Controller
{
    public class FrontEndEvent
    {
        public FrontEndEvent(FrontEndEventCode code, string param)
        {
            EventCode = code;
            EventParam = param;
            LastEventTime = DateTime.Now;
        }

        public FrontEndEventCode EventCode { get; set; }
        public string EventParam { get; set; }
        public DateTime LastEventTime { get; set; }

        /// <summary>
        /// Equality compares only EventCode and EventParam, ignoring LastEventTime, so
        /// List.Contains and Remove treat a re-raised event as the one already stored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is FrontEndEvent))
            {
                return false;
            }

            FrontEndEvent other = obj as FrontEndEvent;
            if (obj == null)
            {
                return false;
            }

            if (EventCode == other.EventCode && EventParam == other.EventParam)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Combines the same two fields Equals uses, so equal events hash alike.
            return EventCode.GetHashCode() * EventParam.GetHashCode();
        }
    }

    public class FrontEndEventManager
    {
        /// <summary>
        /// Public static field created when the type loads; GetInstance hands out this same object.
        /// </summary>
        public static FrontEndEventManager instance = new FrontEndEventManager();
        public FrontEndEventManager()
        {
            Events = new List<FrontEndEvent>();
        }

        public List<FrontEndEvent> Events { get; set; }

        public static FrontEndEventManager GetInstance()
        {
            return instance;
        }

        public void AddEvent(FrontEndEvent e)
        {
            if (Events.Contains(e))
            {
                // For a UIRefresh duplicate, the stored entry takes the new event's timestamp so
                // views see the latest request; other duplicates are dropped unchanged.
                if (e.EventCode.Equals(FrontEndEventCode.UIRefresh))
                {
                    foreach (FrontEndEvent stored in Events)
                    {
                        if (stored.Equals(e))
                        {
                            stored.LastEventTime = e.LastEventTime;
                            break;
                        }
                    }
                }
                return;
            }
            else
            {
                Events.Add(e);
            }
        }

        public bool PopEvent(FrontEndEvent e)
        {
            if (Events.Contains(e))
            {
                Events.Remove(e);
                return true;
            }

            return false;
        }

        public bool ContainsEvent(FrontEndEvent e)
        {
            if (Events.Contains(e))
            {
                return true;
            }

            return false;
        }

        public bool NeedRefreshUIView(string viewkey, DateTime lastRefreshDt)
        {
            foreach (FrontEndEvent f in Events)
            {
                if (f.Equals(new FrontEndEvent(FrontEndEventCode.UIRefresh, viewkey)))
                {
                    // Example: a view refreshed at 10:00:00 and re-registered at 10:00:05 gets
                    // true; an event stamped at or before the last refresh gives false.
                    if (f.LastEventTime.CompareTo(lastRefreshDt) > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void RegisterRefreshUIView(string viewkey)
        {
            AddEvent(new FrontEndEvent(FrontEndEventCode.UIRefresh, viewkey));
        }
    }
}
