/*
 * Sets the start page scroll view to two horizontal page positions, 0 and 1, with no vertical
 * pages.
 */
using System.Collections.Generic;
using UnityEngine;
using EvriDor.Managers;

public class YTDD_StartPageScrollView : YTDD_ScrollViewManager
{
    //重写设置总页数
    public override void SetPageInfo()
    {
        //设置水平位置
        pageListHori = new List<float>() { 0,1 };
        pageListVert = null;
        isHor = true;
    }
}
