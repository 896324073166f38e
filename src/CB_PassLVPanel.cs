/*
 * Level-complete panel that opens the finish ad on every enable. Both buttons hide it and call the
 * player's PassLV, and Next also goes straight back into play through CB_MainPanel.instance.
 */
using welvabex;
using UnityEngine;
using UnityEngine.UI;

public class CB_PassLVPanel : MonoBehaviour
{
	public Button btnNext;
	public Button btnMain;

	void Start()
	{
		btnMain.onClick.AddListener(BtnMainClick);
		btnNext.onClick.AddListener(BtnNextClick);
	}

    void OnEnable()
    {
        LyAds.openAd("jd_finish", 
            isSuccess =>
        {
        }, 
        null);
    }

	private void BtnMainClick()
	{
        this.gameObject.SetActive(false);
        ColorBall_PlayerCol.instance.PassLV();
	}

	private void BtnNextClick()
	{
        this.gameObject.SetActive(false);
        ColorBall_PlayerCol.instance.PassLV();
        CB_MainPanel.instance.PlayBtnClick();
	}
	
	void Update()
	{
		
	}

}
