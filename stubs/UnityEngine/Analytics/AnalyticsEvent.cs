// Stand-in for the Unity engine's analytics service (not rebuilt): each event is printed as one line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        public static void LevelStart(string levelName, IDictionary<string, object> eventData)
        {
            Send("levelStart " + levelName + " " + Format(eventData));
        }

        public static void LevelComplete(string levelName, IDictionary<string, object> eventData)
        {
            Send("levelComplete " + levelName + " " + Format(eventData));
        }

        public static void ScreenVisit(string screenName)
        {
            Send("screenVisit " + screenName);
        }

        private static void Send(string line)
        {
            Console.Out.WriteLine("[analytics] " + line);
        }

        /// <summary>
        /// {k=v, ...} in the order given, numbers in invariant culture.
        /// </summary>
        private static string Format(IDictionary<string, object> eventData)
        {
            return "{" + string.Join(", ", eventData.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))) + "}";
        }
    }
}
