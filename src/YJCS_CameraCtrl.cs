/*
 * Moves a camera rig to follow an anchor on the ground plane and scales the rig in steps as the
 * player's flock grows. Flock counts arrive by message and pick a zoom step from an ascending
 * threshold table, and a per-frame lerp eases the rig's scale toward it. Setting the anchor also
 * attaches the see-through effect to the main camera.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class YJCS_CameraData
{
    public int ZoomCondition_FlockNum;
    public float ZoomScale;
}

public class YJCS_CameraCtrl : YJCS_MonoSingleton<YJCS_CameraCtrl>
{
    public Transform Anchor { get; set; }
    /// <summary>
    /// Must stay sorted by ascending ZoomCondition_FlockNum; the lookup takes the last step whose
    /// threshold the flock count reaches.
    /// </summary>
    public List<YJCS_CameraData> CameraDataList = new List<YJCS_CameraData>
    {
        new YJCS_CameraData { ZoomCondition_FlockNum = 0, ZoomScale = 1f },
        new YJCS_CameraData { ZoomCondition_FlockNum = 100, ZoomScale = 1.1f },
        new YJCS_CameraData { ZoomCondition_FlockNum = 300, ZoomScale = 1.2f },
        new YJCS_CameraData { ZoomCondition_FlockNum = 500, ZoomScale = 1.3f },
        new YJCS_CameraData { ZoomCondition_FlockNum = 800, ZoomScale = 1.4f },
        new YJCS_CameraData { ZoomCondition_FlockNum = 1000, ZoomScale = 1.5f },
        new YJCS_CameraData { ZoomCondition_FlockNum = 1500, ZoomScale = 1.6f }
    };
    public float shakeMagnitude;
    public float shakeRoughness;
    public float fadeInTime;
    public float fadeOutTime;

    public float zoomOutTime = 0.5f;

    private XrayCamera xRayEffectControl;
    private bool _executingZoomOut;
    private int _currentFlockMember;
    private float _targetScale;
    /// <summary>
    /// Holds the last requested scale, set as soon as a new step is chosen rather than when the
    /// lerp finishes; it is compared against to skip repeated requests for the same step.
    /// </summary>
    private float _currentScale;
    private float _lerpElapsedTime;

    private Camera _mainCamera;
    public Camera MainCamera
    {
        get
        {
            if (_mainCamera == null)
            {
                _mainCamera = Camera.main;
            }
            return _mainCamera;
        }
    }
    void Start()
    {
        RegisterEvents();
        _currentScale = transform.localScale.y;
        _targetScale = _currentScale;
    }

    #region 事件接口
    private void RegisterEvents()
    {
        MessageDispatcher.AddListener("CameraCtrl_ZoomOnFlock", ZoomOnFlockEvent);
    }

    private void UnRegisterEvents()
    {
        MessageDispatcher.RemoveListener("CameraCtrl_ZoomOnFlock", ZoomOnFlockEvent);
    }

    //根据羊群数量处理镜头缩放
    private void ZoomOnFlockEvent(IMessage message)
    {
        // Example: 350 passes the 0, 100 and 300 thresholds and fails 500, so the step at index 2
        // gives 1.2; 2000 passes every threshold and ends on 1.6.
        _currentFlockMember = (int)message.Data;
        for (int i = 0; i < this.CameraDataList.Count; i++)
        {
            if (_currentFlockMember >= this.CameraDataList[i].ZoomCondition_FlockNum)
            {
                _targetScale = CameraDataList[i].ZoomScale;
                continue;
            }
            else
            {
                _targetScale = CameraDataList[i - 1].ZoomScale;
                break;
            }
        }
        if (!Mathf.Approximately(_targetScale, _currentScale))
        {
            _currentScale = _targetScale;
            _executingZoomOut = true;
        }
    }

    /// <summary>
    /// Each frame moves from the current scale toward the target by a growing fraction elapsed /
    /// zoomOutTime, so the step eases and then snaps once zoomOutTime has passed. A new target
    /// arriving mid-transition keeps the elapsed time, so it finishes within what remains.
    /// </summary>
    private void ZoomOutLerp()
    {
        if (_executingZoomOut)
        {
            if (_lerpElapsedTime < zoomOutTime)
            {
                _lerpElapsedTime += Time.deltaTime;
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * _targetScale, _lerpElapsedTime / zoomOutTime);
            }
            else
            {
                transform.localScale = Vector3.one * _targetScale;
                _lerpElapsedTime = 0f;
                _executingZoomOut = false;
            }
        }
    }

    void Update()
    {
        ZoomOutLerp();
    }
    #endregion

    void LateUpdate()
    {
        if (Anchor != null)
        {
            // Only x and z follow the anchor; the rig keeps its own height.
            transform.position = new Vector3(Anchor.position.x, transform.position.y, Anchor.position.z);
        }
    }

    /// <summary>
    /// 设置玩家角色
    /// </summary>
    /// <param name="anchor"></param>
    public void SetPlayerAnchor(Transform anchor)
    {
        Anchor = anchor;
        if (xRayEffectControl == null)
        {
            xRayEffectControl = MainCamera.gameObject.AddComponent<XrayCamera>();
        }
        xRayEffectControl.target = Anchor;
    }

    public void ResetCameraZoom()
    {
        _lerpElapsedTime = 0;
        _targetScale = _currentScale = 1f;
        transform.localScale = Vector3.one * _targetScale;
    }

    public void ShakeCamera()
    {
        EZCameraShake.CameraShaker.Instance.ShakeOnce(shakeMagnitude, shakeRoughness, fadeInTime, fadeOutTime);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UnRegisterEvents();
    }
}
