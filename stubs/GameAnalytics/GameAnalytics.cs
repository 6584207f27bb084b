// Stand-in for the analytics SDK: design events are recorded in a list and printed instead of being sent.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static readonly List<string> events = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            Record(eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Record(eventName + " " + eventValue.ToString(CultureInfo.InvariantCulture));
        }

        private static void Record(string e)
        {
            events.Add(e);
            Console.WriteLine("[analytics] " + e);
        }
    }
}
