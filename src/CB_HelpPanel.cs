/*
 * Help overlay whose close button plays the click sound and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CB_HelpPanel : MonoBehaviour
{
	public Button btnClose;

	private void Start()
	{
		btnClose.onClick.AddListener(Close);
	}
	
	private void Close()
	{
        MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.CB_Music.button, true, PlayerPrefs.GetFloat("YinXiaoValue"));
        gameObject.SetActive(false);
	}

	private void Update()
	{

	}
}
