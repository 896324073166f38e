/*
 * Holds every UI form under one canvas that persists across scene loads. Forms are loaded once by
 * integer id, parented under the Normal, Fixed or PopUp node by their type, and cached. Showing
 * and closing follow each form's show mode. Normal forms go into a map of shown forms.
 * ReverseChange forms go onto a stack, where the top is frozen when covered and redisplayed when
 * uncovered. HideOther forms hide every shown and stacked form and restore them on close. Awake
 * creates all three collections, builds the canvas and camera, and moves the manager under the
 * canvas.
 */
using System.Collections.Generic;
using UnityEngine;

public class YJCS_UIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned only by the Instance getter. The first access creates a host GameObject and adds
    /// this component, and Awake runs during that AddComponent call.
    /// </summary>
    private static YJCS_UIManager _instance;                                                                    //静态实例,方便其他脚本直接调用

    /// <summary>
    /// 普通窗体节点
    /// </summary>
    public Transform TraNormal
    {
        get { return _traNormal; }
    }

    private Transform _traNormal;

    /// <summary>
    /// 固定窗体节点
    /// </summary>
    private Transform _traFixed;

    /// <summary>
    /// 弹出窗体节点
    /// </summary>
    private Transform _traPopUI;

    /// <summary>
    /// 【所有】UI窗体（字典），Key = 窗体ID，Value = 窗体脚本（包含窗 体游戏物体）
    /// </summary>
    private Dictionary<int, BaseUIForm> _dicAllUiForms;
    /// <summary>
    /// 【当前显示的】（free、popup）窗体，Key = 窗体ID，Value = UI窗体
    /// </summary>
    private Dictionary<int, BaseUIForm> _dicCurrentShowForms;
    /// <summary>
    /// 【当前显示的】窗体（栈）
    /// </summary>
    private Stack<BaseUIForm> _stackCurrentUIForms;

    private Transform _traCanvasTransform;          //整个UI画布
    private Transform _traUIScripts;                //UI脚本管理节点

    public static YJCS_UIManager Instance
    {
        get { return _instance ?? (_instance = new GameObject("_Instance").AddComponent<YJCS_UIManager>()); }
    }


    private void Awake()
    {
        // Every show and close method assumes these collections exist, so they are created before
        // anything else.
        _dicAllUiForms = new Dictionary<int, BaseUIForm>();
        _dicCurrentShowForms = new Dictionary<int, BaseUIForm>();
        _stackCurrentUIForms = new Stack<BaseUIForm>();

        // Instantiation comes before the "_TagCanvas" lookup below; if no object carries that tag,
        // the lookup line throws.
        InitRootCanvasLoading();

        _traCanvasTransform = GameObject.FindGameObjectWithTag("_TagCanvas").transform;
        _traNormal = UnityHelper.FindTheChildNode(_traCanvasTransform.gameObject, "Normal");
        _traFixed = UnityHelper.FindTheChildNode(_traCanvasTransform.gameObject, "Fixed");
        _traPopUI = UnityHelper.FindTheChildNode(_traCanvasTransform.gameObject, "PopUp");
        _traUIScripts = UnityHelper.FindTheChildNode(_traCanvasTransform.gameObject, "_ScriptMgr");
        // As a child of the tagged canvas, the manager shares the hierarchy that the
        // DontDestroyOnLoad call below keeps across scene loads.
        gameObject.transform.SetParent(_traUIScripts, false);

        DontDestroyOnLoad(_traCanvasTransform);
    }

    #region  重要加载

    /// <summary>
    /// 初始化根节点画布加载
    /// </summary>
    void InitRootCanvasLoading()
    {
        // 同步实例化
        GameObject mainCanvas = Instantiate(Resources.Load<GameObject>("YJCS/Prefabs/UI/Canvas"));
        GameObject goCanvasCamera = Instantiate(Resources.Load<GameObject>("YJCS/Prefabs/UI/UICamera"));
        // Binds the new UI camera as the canvas's render camera.
        mainCanvas.GetComponent<Canvas>().worldCamera = goCanvasCamera.GetComponent<Camera>();
        // 防止销毁
        DontDestroyOnLoad(goCanvasCamera);
    }
    #endregion

    #region 功能函数

    /// <summary>
    /// 显示要打开的窗口
    /// </summary>
    /// <param name="uiFormID"></param>
    public void ShowUIForms(int uiFormID)
    {
        // AllForms 为缓存：内存--关闭UI窗口之后放入缓存，打开时查看缓存是否已经有相应窗口，有就直接拿过来

        BaseUIForm baseUiForm = LoadFormsToAllUIFormsCache(uiFormID);

        // Null means loading failed and an error was already logged, so nothing is shown.
        if (baseUiForm == null) return;

        // 窗体显示模式
        if (baseUiForm.CurrentType.IsClearStack) // 是否清空栈（清空当前栈）
        {
            // Clearing only drops the stack's references before the new form is shown; stacked
            // forms get no Hiding call here.
            ClearStack();
        }
        switch (baseUiForm.CurrentType.UiFormShowMode)
        {
            case UIFormShowMode.Normal:                 // 普通
                LoadUIToCurrentCache(uiFormID);
                break;
            case UIFormShowMode.ReverseChange:          // 反向切换
                PushUIFormToStack(uiFormID);
                break;
            case UIFormShowMode.HideOther:              // 隐藏其他
                EnterUIFormsAndHideOther(uiFormID);
                break;
        }
    }
    /// <summary>
    /// 关闭窗口
    /// </summary>
    /// <param name="uiFormID"></param>
    public void CloseUIForms(int uiFormID)
    {
        BaseUIForm baseUiForm;                              //窗体基类

        // Closing looks only in the all-forms cache, so ids never loaded are ignored. Each mode
        // then undoes what its show path did.
        _dicAllUiForms.TryGetValue(uiFormID, out baseUiForm);

        if (baseUiForm == null)
            return;

        switch (baseUiForm.CurrentType.UiFormShowMode)       //根据窗体不同的显示类型，分别作不同的关闭处理
        {
            case UIFormShowMode.Normal:
                ExitUIForms(uiFormID);                          //普通窗体的关闭
                break;
            case UIFormShowMode.ReverseChange:
                PopUIForms(uiFormID);                           //反向切换窗体的关闭
                break;
            case UIFormShowMode.HideOther:
                ExitUIFormAndDisplayOther(uiFormID);            //隐藏其他窗体关闭
                break;
            default:
                break;
        }
    }
    #endregion

    #region 辅助函数

    // 1.加载窗体到全空间
    /// <summary>
    /// 把当前窗体加载到“所有窗体”缓存集合中
    /// </summary>
    /// <param name="uiFormID">窗口ID</param>
    /// <returns></returns>
    private BaseUIForm LoadFormsToAllUIFormsCache(int uiFormID)
    {
        BaseUIForm baseUiFormTmp;                               //窗体基类
        _dicAllUiForms.TryGetValue(uiFormID, out baseUiFormTmp);
        //1、如果没有，则加载
        if (baseUiFormTmp == null)
        {
            //把窗体加载到“缓存”当中
            baseUiFormTmp = LoadUIForm(uiFormID);
        }
        return baseUiFormTmp;
    }
    // 2.加载UI窗口
    /// <summary>
    /// 加载UIForm
    /// </summary>
    /// <param name="uiFormID">窗口ID</param>
    /// <returns></returns>
    private BaseUIForm LoadUIForm(int uiFormID)
    {
        GameObject goCloneUiPrefab = null;                  //创建的UI克隆体预制件
        BaseUIForm baseUiForm = null;                       //窗体基类

        // LoadUiSync supplies the form object for the id. It must carry a BaseUIForm, whose
        // CurrentType decides the parent node.
        goCloneUiPrefab = GameKernel.GetResourceMgr().LoadUiSync(uiFormID);

        if (_traCanvasTransform != null && goCloneUiPrefab != null)
        {
            baseUiForm = goCloneUiPrefab.GetComponent<BaseUIForm>();
            if (baseUiForm == null)
            {
                Debug.LogError("Error  can't get BaseUIForm script :" + uiFormID);
                return null;
            }
            //设置创建UI的父节点
            switch (baseUiForm.CurrentType.UiFormType)      //窗体的路径分类
            {
                case UIFormType.Normal:
                    goCloneUiPrefab.transform.SetParent(_traNormal);       //如果是普通窗体的话，设置他的父节点为Normal节点
                    break;
                case UIFormType.Fixed:
                    goCloneUiPrefab.transform.SetParent(_traFixed);        //如果是固定窗体的话，设置他的父节点为Fixed节点
                    break;
                case UIFormType.PopUP:
                    goCloneUiPrefab.transform.SetParent(_traPopUI);        //如果是弹出窗体的话，设置他的父节点为PopUp节点
                    break;
            }

            // Add would throw on a repeated id. LoadUIForm is only reached after the cache lookup
            // missed.
            _dicAllUiForms.Add(uiFormID, baseUiForm);
        }
        else
        {
            Debug.LogError("_traCanvasTransform == null || goCloneUiPrefab == null:" + uiFormID);
        }

        return baseUiForm;
    }

    // 放入当前窗口缓存集合中

    /// <summary>
    /// 把当前窗体加载到“当前窗体”集合中
    /// </summary>
    /// <param name="uiFormID"></param>
    private void LoadUIToCurrentCache(int uiFormID)
    {
        BaseUIForm baseUiFormFromAllCache;
        BaseUIForm baseUiFormFromCurrentCache;

        //1. 当前窗体集合，是否存在整体UI窗体
        _dicCurrentShowForms.TryGetValue(uiFormID, out baseUiFormFromCurrentCache);
        // Returning for an already shown form keeps Display and Reset from running twice and
        // avoids a duplicate key in Add below.
        if (baseUiFormFromCurrentCache != null)
            return;                                                         // 当前窗口集合中有，就退了

        //2、 所有窗体集合中，是否存在整体UI窗体
        _dicAllUiForms.TryGetValue(uiFormID, out baseUiFormFromAllCache);
        if (baseUiFormFromAllCache == null)
        {
            Debug.LogError("Get BaseUIForm null :" + uiFormID);
            return;
        }

        //5. 调用 窗体自身的“显示状态”方法， 定义子类窗体 重写State===激活状态
        baseUiFormFromAllCache.Display();
        // 子类窗体是否需要刷新界面
        baseUiFormFromAllCache.Reset();

        // 3. 把得到的UI窗体，加载到“当前窗体”集合中
        _dicCurrentShowForms.Add(uiFormID, baseUiFormFromAllCache);
    }

    /// <summary>
    /// 栈策略-显示UIForm窗体处理
    /// 把当前窗体加载到“栈窗体”集合中
    /// </summary>
    /// <param name="uiFormID">窗口ID</param>
    private void PushUIFormToStack(int uiFormID)
    {
        //把“栈”中，栈顶的UI窗体，处于“冻结”状态
        if (_stackCurrentUIForms.Count > 0)
        {
            _stackCurrentUIForms.Peek().Freeze();
        }
        BaseUIForm baseUiForm;
        _dicAllUiForms.TryGetValue(uiFormID, out baseUiForm);
        if (baseUiForm == null)
        {
            Debug.LogError("_dicAllUiForms find form Name error :" + uiFormID);
            return;
        }
        baseUiForm.Display();                                   //当前窗体，显示状态
        _stackCurrentUIForms.Push(baseUiForm);                  //把当前窗体，加载到"栈集合"中
    }

    /// <summary>
    /// 关闭UIForm窗体处理
    /// 退出指定窗体
    /// </summary>
    /// <param name="uiFormID"></param>
    private void ExitUIForms(int uiFormID)
    {
        BaseUIForm baseUiFormFromCurrentCache;

        _dicCurrentShowForms.TryGetValue(uiFormID, out baseUiFormFromCurrentCache);
        if (baseUiFormFromCurrentCache == null)
        {
            return;//指定窗口不存在
        }

        //子类窗体可能添加关闭元素
        baseUiFormFromCurrentCache.Hiding();
        _dicCurrentShowForms.Remove(uiFormID);
    }

    /// <summary>
    /// 关闭窗体(带有弹出功能的)
    /// </summary>
    /// <param name="uiFormID"></param>
    private void PopUIForms(int uiFormID)
    {
        // uiFormID is not consulted: closing any ReverseChange form pops whatever is on top. With
        // two or more entries the newly exposed form is redisplayed; with one it is only hidden;
        // an empty stack is left alone.
        if (_stackCurrentUIForms.Count >= 2)
        {
            BaseUIForm baseUiForm;

            baseUiForm = _stackCurrentUIForms.Pop();
            baseUiForm.Hiding();

            _stackCurrentUIForms.Peek().ReDisplay();//已经放到“栈”中，那是处于“隐藏状态”了，出栈后的显示状态
        }
        else if (_stackCurrentUIForms.Count == 1)
        {
            _stackCurrentUIForms.Pop().Hiding();
        }
    }

    /// <summary>
    /// 退出UIform窗体 显示其他
    /// </summary>
    /// <param name="uiFormID"></param>
    private void ExitUIFormAndDisplayOther(int uiFormID)
    {
        if (string.IsNullOrEmpty(uiFormID.ToString()))
            return;

        BaseUIForm baseUiForm;
        _dicCurrentShowForms.TryGetValue(uiFormID, out baseUiForm);
        if (baseUiForm == null)
            return;
        //  关闭指定窗体
        baseUiForm.Hiding();
        _dicCurrentShowForms.Remove(uiFormID);

        //显示其他所有窗体
        foreach (KeyValuePair<int, BaseUIForm> baseUiKeyValue in _dicCurrentShowForms)
        {
            baseUiKeyValue.Value.ReDisplay();
        }
        foreach (var baseUi in _stackCurrentUIForms)
        {
            baseUi.ReDisplay();
        }
    }

    /// <summary>
    /// 进入UIform窗体 并且影藏其他窗体
    /// </summary>
    /// <param name="uiFormID"></param>
    private void EnterUIFormsAndHideOther(int uiFormID)
    {
        if (string.IsNullOrEmpty(uiFormID.ToString()))
            return;

        BaseUIForm baseUiFormFromCurrentCache;
        _dicCurrentShowForms.TryGetValue(uiFormID, out baseUiFormFromCurrentCache);
        // A form that is already shown returns early, so the other forms are not hidden a second
        // time.
        if (baseUiFormFromCurrentCache != null)
            return;

        //把当前窗体集合中所有窗体都隐藏掉，然后再把自己加入集合并显示
        foreach (KeyValuePair<int, BaseUIForm> baseUiKeyValue in _dicCurrentShowForms)
        {
            baseUiKeyValue.Value.Hiding();
        }

        // Stacked forms are hidden but stay on the stack, which is how ExitUIFormAndDisplayOther
        // finds them to redisplay.
        foreach (BaseUIForm baseUi in _stackCurrentUIForms)
        {
            baseUi.Hiding();
        }

        BaseUIForm baseUiForm;
        _dicAllUiForms.TryGetValue(uiFormID, out baseUiForm);
        if (baseUiForm == null)
        {
            Debug.LogError("Can't find the Name:" + uiFormID);
            return;
        }
        // Unlike the Normal path, the form is recorded before Display, and Reset is not called.
        _dicCurrentShowForms.Add(uiFormID, baseUiForm);
        baseUiForm.Display();
    }
    /// <summary>
    /// 清空容器中所有界面
    /// </summary>
    private void ClearStack()
    {
        if (_stackCurrentUIForms == null || _stackCurrentUIForms.Count == 0)
            return;
        _stackCurrentUIForms.Clear();//清空栈中数据
    }
    #endregion

    #region 获取窗体路径
    /// <summary>
    /// 初始化所有UIForm窗体的路径
    /// </summary>
    private void InitUIFormsPath()
    {

    }
    #endregion

    #region 其他工具方法
    /// <summary>
    /// 获取全部窗口数量
    /// </summary>
    /// <returns></returns>
    public int ShowAllUIFormsCount()
    {
        // -1 means the collection does not exist yet, as before Awake; otherwise this is the
        // number of cached forms.
        return _dicAllUiForms == null ? -1 : _dicAllUiForms.Count;
    }
    /// <summary>
    /// 获取当前窗口数量
    /// </summary>
    /// <returns></returns>
    public int ShowCurrentUIFormsCount()
    {
        // Same -1 rule; counts shown Normal and HideOther forms.
        return _dicCurrentShowForms == null ? -1 : _dicCurrentShowForms.Count;
    }
    /// <summary>
    /// 获取栈中窗口数量
    /// </summary>
    /// <returns></returns>
    public int ShowCurrentStackUIFormsCount()
    {
        // Same -1 rule; counts ReverseChange forms on the stack.
        return _stackCurrentUIForms == null ? -1 : _stackCurrentUIForms.Count;
    }
    #endregion

}
