// Plain in-process stand-in for the welvabex SDK data types (user info, rank rows, safe-area
// insets, retcode callback). No network.
namespace welvabex
{
    // 0 = success, -1 = network error, 1 = submission error.
    public delegate void RetCodeCallback(int retcode);

    public class UserInfo
    {
        public string userId;
        public string userName;
        public int sex;
        public string headImgUrl;
        public string score_week;
        public string score_all;
    }

    public class RankItem
    {
        public int rankId;
        public string userId;
        public string userName;
        public int sex;
        public string headImgUrl;
        public string score;
    }

    public struct Rect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
