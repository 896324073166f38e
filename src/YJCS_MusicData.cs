/// <summary>
/// Background and effect volume settings, both starting at 1.
/// </summary>
public class YJCS_MusicData
{
    public          float       BG_Volume                    = 1;
    public          float       Sfx_Volume                   = 1;
}
