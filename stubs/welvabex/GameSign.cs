// Plain in-process stand-in for the welvabex SDK daily sign-in: per board id, the date of the last
// sign and the streak, kept in PlayerPrefs. No network.
using System;
using System.Globalization;
using UnityEngine;

namespace welvabex
{
    public static class GameSign
    {
        private const string DateFormat = "yyyy-MM-dd";
        private const int NeverSigned = 9999;

        public static int getSignNum(string board)
        {
            return PlayerPrefs.GetInt(NumKey(board), 0);
        }

        public static void resetSignNum(string board)
        {
            PlayerPrefs.SetInt(NumKey(board), 0);
        }

        public static int getLastAndCurrentIntervalSignDay(string board)
        {
            DateTime last;
            if (!TryGetLast(board, out last))
            {
                return NeverSigned;
            }
            return (DateTime.Now.Date - last).Days;
        }

        public static bool isNeedSign(string board)
        {
            return getLastAndCurrentIntervalSignDay(board) != 0;
        }

        public static string getLastSignDate(string board)
        {
            return PlayerPrefs.GetString(DateKey(board), "");
        }

        public static string getCurrentDate()
        {
            return DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        public static void sign(string board, RetCodeCallback callback)
        {
            int interval = getLastAndCurrentIntervalSignDay(board);
            if (interval == 0)
            {
                // Already signed today: nothing changes.
                if (callback != null)
                {
                    callback(1);
                }
                return;
            }
            int num = interval == 1 ? getSignNum(board) + 1 : 1;
            PlayerPrefs.SetInt(NumKey(board), num);
            PlayerPrefs.SetString(DateKey(board), getCurrentDate());
            if (callback != null)
            {
                callback(0);
            }
        }

        private static bool TryGetLast(string board, out DateTime last)
        {
            return DateTime.TryParseExact(getLastSignDate(board), DateFormat, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out last);
        }

        private static string NumKey(string board)
        {
            return "welvabex.sign." + board + ".num";
        }

        private static string DateKey(string board)
        {
            return "welvabex.sign." + board + ".date";
        }
    }
}
