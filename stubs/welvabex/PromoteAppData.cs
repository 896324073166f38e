// Plain in-process stand-in for a welvabex SDK promotion of another app: the JSON stored under its
// slot's key, read back member by member. No network: opening it only writes the app to the log.
using UnityEngine;

namespace welvabex
{
    public class PromoteAppData : IPromoteAppData
    {
        public string title;
        public string desc;
        public string position;
        public string iconUrl;
        public string iconPath;

        public string getTitle()
        {
            return title;
        }

        public string getDesc()
        {
            return desc;
        }

        public string getPosition()
        {
            return position;
        }

        public string getIconUrl()
        {
            return iconUrl;
        }

        public string getIconPath()
        {
            return iconPath;
        }

        public bool open()
        {
            Debug.Log("[welvabex] open promoted app " + title);
            return true;
        }
    }
}
