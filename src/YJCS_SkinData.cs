/// <summary>
/// Current skin id, defaulting to 2001, plus a skin level.
/// </summary>
public class YJCS_SkinData
{
    public          int         CurSkinId                    = 2001;
    public          int         Skin_Level;
}
