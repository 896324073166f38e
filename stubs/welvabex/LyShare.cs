// Plain in-process stand-in for the welvabex SDK share: sharing is not supported. No network.
namespace welvabex
{
    public static class LyShare
    {
        public static bool isEnableShare()
        {
            return false;
        }

        public static bool isSupportShare()
        {
            return false;
        }

        public static void quickShare(ShareResponseCallback callback)
        {
            if (callback != null)
            {
                ShareResponse response = new ShareResponse();
                response.shareResult = ShareResult.Fail;
                response.reason = "share not supported";
                callback(response);
            }
        }
    }
}
