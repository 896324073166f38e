/// <summary>
/// Names three ways a form can be shown: Normal, ReverseChange and HideOther.
/// </summary>
public enum UIFormShowMode
{
    Normal,
    ReverseChange,
    HideOther,
}
