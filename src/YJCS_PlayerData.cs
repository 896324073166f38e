/// <summary>
/// Plain player record: a display name with a default, the best score, the best single-round flock
/// size, and the isPingLunEnd flag.
/// </summary>
public class YJCS_PlayerData
{
    public            bool isPingLunEnd;
    /// <summary>
    /// 用户名
    /// </summary>
    public            string  userName            = "玩家";

    /// <summary>
    /// 最高分
    /// </summary>
    public            int     highestScore;
    /// <summary>
    /// 当局最高羊群数量
    /// </summary>
    public            int     highestFlockNum;
}
