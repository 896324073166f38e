public enum UIFormLucenyType
{
    Lucency,           //  完全透明，不能穿透
    Translucence,        //  半透明，不能穿透
    ImPenetrable,           //  低透明，不能穿透
    Penetrate                  //  可以穿透
}
