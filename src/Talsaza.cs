/*
 * Ids and message names of the playing screen. MessageType's member names are the message strings
 * themselves (they are sent and listened for through ToString()).
 */
namespace Talsaza
{
    public static class UIFormId
    {
        public const int PausedPanel = 1011;
    }

    public enum MessageType
    {
        Update_PlayingPanelTimeText,
        Update_PlayingPanelAllPlayerInfo,
        Update_LocalPlayerKillNum,
        Active_KillRobotInfo,
        CommonState_GamePaused,
    }
}
