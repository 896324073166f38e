/*
 * Puts a dimming mask behind a form that asks for one: the mask is a full-screen node under the
 * form's parent, just below the form, with its alpha set to the form's mask value.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMaskMgr
{
    private static UIMaskMgr _instance;
    private GameObject _mask;

    public static UIMaskMgr GetInstance()
    {
        if (_instance == null)
        {
            _instance = new UIMaskMgr();
        }
        return _instance;
    }

    public void SetMaskPanel(GameObject form, float maskValue)
    {
        if (_mask == null)
        {
            _mask = new GameObject("_UIMaskPanel", typeof(RectTransform));
            _mask.AddComponent<Image>();
        }
        _mask.transform.SetParent(form.transform.parent, false);
        _mask.transform.SetSiblingIndex(form.transform.GetSiblingIndex());
        _mask.GetComponent<Image>().color = new Color(0f, 0f, 0f, maskValue);
        _mask.SetActive(true);
    }

    public void CancelMaskPanel()
    {
        if (_mask != null)
        {
            _mask.SetActive(false);
        }
    }
}
