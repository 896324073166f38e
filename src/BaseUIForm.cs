/*
 * Gives UI forms a shared lifecycle: Display, Hiding, ReDisplay and Freeze toggle the object and
 * its optional mask. Helpers find child nodes by path, attach click handlers and route open and
 * close requests to YJCS_UIManager by numeric form ID.
 */
using UnityEngine;
[System.Serializable]
public class UIType
{
    public int UiId;  //UI界面ID
    /// <summary>
    /// Each form's settings are read from CurrentType, so these values are usually set in the
    /// inspector.
    /// </summary>
    public bool IsClearStack; //当前窗体是否情况堆栈
    public UIFormType UiFormType; //UI界面类型
    public UIFormShowMode UiFormShowMode;//UI界面的显示方式
    public bool isNeedMask;
    /// <summary>
    /// Passed unchanged to UIMaskMgr whenever isNeedMask is set.
    /// </summary>
    [Range(0, 1f)]
    public float maskValue;
}
public class BaseUIForm : MonoBehaviour
{
    public UIType CurrentType = new UIType();
    private CanvasGroup canvasGroup;
    /// <summary>
    /// 显示状态,和编辑器界面的隐藏状态不同，只是把填充大小设置为0 
    /// 主要处理动画之间的切换问题
    /// </summary>
    public virtual void Display()
    {
        // canvasGroup is only assigned here, so Freeze must not run before the first Display.
        canvasGroup = GetComponent<CanvasGroup>();
        this.gameObject.SetActive(true);
        //执行动画等操作
        Reset();
        // A zero sizeDelta at the local origin fills the parent exactly when the form's anchors
        // stretch.
        gameObject.GetComponent<RectTransform>().sizeDelta = Vector3.zero;
        gameObject.GetComponent<RectTransform>().localPosition = Vector3.zero;
        if (CurrentType.isNeedMask)
        {
            UIMaskMgr.GetInstance().SetMaskPanel(this.gameObject, CurrentType.maskValue);
        }
    }
 
 
    /// <summary>
    /// 隐藏状态
    /// 主要处理动画之间的切换问题
    /// </summary>
    public virtual void Hiding()
    {
        this.gameObject.SetActive(false);
        if (CurrentType.isNeedMask)
        {
            // The mask is cancelled without naming this form, unlike SetMaskPanel, which is given
            // the form's object.
            UIMaskMgr.GetInstance().CancelMaskPanel();
        }
    }
 
    /// <summary>
    /// 重新显示，用于从子页面返回到当前页面 防止动画重复执行
    /// </summary>
    public virtual void ReDisplay()
    {
        // Unlike Display, this skips Reset and the RectTransform reset, so the form comes back as
        // it was left.
        this.gameObject.SetActive(true);
        if (CurrentType.isNeedMask)
        {
            UIMaskMgr.GetInstance().SetMaskPanel(this.gameObject, CurrentType.maskValue);
        }
    }
 
    /// <summary>
    /// 冻结状态，用于当前页面弹出二级页面。可能会用到一些模糊效果突出二级页面 二级页面关闭此页面解冻
    /// </summary>
    public virtual void Freeze()
    {
        canvasGroup.alpha = 1f;
        canvasGroup.interactable = true;//设置为可交互
        canvasGroup.blocksRaycasts = true;//接收射线投射事件
    }
 
    #region 重置函数，主要用于Display中初始化动画需要的物体位置大小透明度等值
 
    public virtual void Reset()
    {
        gameObject.transform.localScale = Vector3.one;
    }
    #endregion
    /// <summary>
    /// 查找节点并添加事件
    /// </summary>
    /// <param name="name"></param>
    /// <param name="delHandle"></param>
    protected void RegisterBtnEvent(string name, EventTriggerListener.VoidDelegate delHandle)
    {
        Transform node = UnityHelper.FindTheChildNode(this.gameObject, name);
        if (node == null)
            return;
        // Assigning onClick replaces any handler set earlier on that node, so registering twice
        // keeps only the last one.
        EventTriggerListener.Get(node.gameObject).onClick = delHandle;
    }
    protected GameObject GetUIObj(string name)
    {
        return UnityHelper.FindTheChildNode(this.gameObject, name).gameObject;
    }
 
 
    protected void OpenUIForm(int uiFormID)
    {
        YJCS_UIManager.Instance.ShowUIForms(uiFormID);
    }
 
 
   protected void CloseUIForm()
    {
        // Closes by this form's own UiId, so CurrentType.UiId must match the ID the manager opened
        // it under.
        YJCS_UIManager.Instance.CloseUIForms(CurrentType.UiId);
    }
 
   /// <summary>
   /// 由于相关联另一个界面，则必须关闭，保证该界面一直应处于激活状态
   /// </summary>
   /// <param name="id"></param>
    protected void CloseOtherUIForm(int id) {
        YJCS_UIManager.Instance.CloseUIForms(id);
    } 
 
    protected string ShowText(string key)
    {
        return LanguageMgr.GetInstance().ShowText(key);
    }
}
