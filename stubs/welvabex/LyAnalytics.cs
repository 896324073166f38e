// Plain in-process stand-in for the welvabex SDK analytics: each event is written to the log.
// No network.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace welvabex
{
    public static class LyAnalytics
    {
        public static void eventNum(string evt)
        {
            Debug.Log("[Analytics] event " + evt);
        }

        public static void eventNum(string evt, Dictionary<string, string> map)
        {
            Debug.Log("[Analytics] event " + evt + " " + Format(map));
        }

        public static void eventValue(string evt, Dictionary<string, string> map, int value)
        {
            Debug.Log("[Analytics] event " + evt + " " + Format(map) + " value=" + value);
        }

        public static void startLevel(string level)
        {
            Debug.Log("[Analytics] startLevel " + level);
        }

        public static void failLevel(string level, string score)
        {
            Debug.Log("[Analytics] failLevel " + level + " score=" + score);
        }

        public static void finishLevel(string level, string score)
        {
            Debug.Log("[Analytics] finishLevel " + level + " score=" + score);
        }

        private static string Format(Dictionary<string, string> map)
        {
            return "{" + string.Join(", ", map.Select(pair => pair.Key + "=" + pair.Value)) + "}";
        }
    }
}
