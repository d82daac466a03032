/*
 * Drives one altar's purchase panel. Init reads the altar's metadata to set the cost icon, amount
 * and description. For altars 3 and 4 it also fills a luck counter from the current open-altar
 * data. SetFirstUse, SetFreeUse and SetBuy switch the button text and highlight. OnUseButton
 * passes the stored altar id to ClickGroup, and OnLuckTipBtn opens a tip dialog for the two
 * diamond altars.
 */
using UnityEngine;

public class AltarGroup : MonoBehaviour {
	public UISprite MoneyType;
	public UILabel MoneyNum;
	public UILabel ButtonLabel;
	public UILabel IntroduceLabel;
	public UISprite EffectSprite;

	public UISlider LuckSlider;
	public UILabel  LuckLabel;

	private int altarID;
	/// <summary>
	/// Listener that receives this panel's altar id when the use button is pressed; it may be left
	/// null.
	/// </summary>
	public EventWithOneArg<int> ClickGroup;

	public void Init(int pAltarID)
	{
		altarID = pAltarID;

		AltarMetadata data = AltarDataStore.getAltarMetadata(altarID);
		MoneyType.spriteName = NounMapper.GetMoneyTypeName((ResourceType)data.moneyType);
		MoneyNum.text = data.moneyNumber.ToString();
		MoneyType.MakePixelPerfect();

		// The 0.8 scale is set after MakePixelPerfect, so this money type ends up drawn smaller
		// than the others.
		if(data.moneyType == 4)
		{
			MoneyType.transform.localScale = Vector3.one * 0.8f;
		}

		IntroduceLabel.text = Localization.Get(data.altarDescriptionID.ToString());

		if (data.altarID == 3) {
				
				// A panel without luck widgets returns here; because this is the last step, only
				// the luck display is skipped.
				if(LuckLabel == null || LuckSlider == null)
				{
						return;
				}
						LuckLabel.text = OpenAltarData.getCurrent().AltarData.diamondLucky.ToString() + "/" + data.luckyLimitPoint.ToString ();
						// The slider shows the share still remaining, for example a limit of 100
						// and a luck of 30 give the label "30/100" and a value of 0.7.
						LuckSlider.value = ((float)data.luckyLimitPoint - (float)OpenAltarData.getCurrent().AltarData.diamondLucky) / data.luckyLimitPoint;
				} 
		else if (data.altarID == 4) {
				
				if(LuckLabel == null || LuckSlider == null)
				{
						return;
				}
				LuckLabel.text = OpenAltarData.getCurrent().AltarData.diamondTenLucky.ToString() + "/" + data.luckyLimitPoint.ToString ();
				LuckSlider.value = ((float)data.luckyLimitPoint - (float)OpenAltarData.getCurrent().AltarData.diamondTenLucky) / data.luckyLimitPoint;
				}
	}

	public void OnUseButton()
	{
		if(ClickGroup != null)
		{
				ClickGroup(altarID);
		}
	}

	public void SetFirstUse()
	{
		EffectSprite.gameObject.SetActive (true);
		ButtonLabel.text = string.Format (Localization.Get ("HeroAltar_First"));
	}

	public void SetFreeUse()
	{
		EffectSprite.gameObject.SetActive (false);
		ButtonLabel.text = string.Format (Localization.Get ("HeroAltar_Free"));
	}

	public void SetBuy()
	{
		EffectSprite.gameObject.SetActive (false);
		ButtonLabel.text = string.Format (Localization.Get ("HeroAltar_Buy"));
	}

	public void OnLuckTipBtn(){
		// Any altar other than 3 or 4 opens the dialog with empty content.
		string tipContent = string.Empty;
		if(altarID == 3){
			tipContent = Localization.Get("HeroAltar_SingleDiaLuck");
		}else if(altarID == 4){
			tipContent = Localization.Get("HeroAltar_TenDiaLuck");
		}

		DlgYesNoUIData data = new DlgYesNoUIData (null, Localization.Get("Sys_TipTitle"),
		                                                      tipContent,
		                                                      DlgYesNoType.Close,
		                                                      string.Empty, string.Empty, true);
		Singleton<UIWindowManager>.Instance.OpenWindow (WindowID.DlgTipYesNo, new object[] { data });
	}

}
