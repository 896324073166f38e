// Plain in-process stand-in for the welvabex SDK share: the phone's share sheet is always offered,
// and a share answers with success. No network.
namespace welvabex
{
    public static class LyShare
    {
        public static bool isEnableShare()
        {
            return true;
        }

        public static bool isSupportShare()
        {
            return true;
        }

        public static void quickShare(ShareResponseCallback callback)
        {
            if (callback != null)
            {
                ShareResponse response = new ShareResponse();
                response.shareResult = ShareResult.Success;
                callback(response);
            }
        }
    }
}
