/*
 * Entry buttons for the sociality facilities: shop, lottery and technology. OpenGroup must run
 * first because it loads mInfoData, which the shop and lottery checks read. The technology button
 * checks the player's level, opens a wait dialog and sends the assets and technology requests. The
 * technology window opens when SocialityTechnologyRequest fires.
 */
using UnityEngine;

public class SocialityFacilities : MonoNotifier
{
	private SocialityInfoData mInfoData;

	public void OpenGroup()
	{
		gameObject.SetActive(true);

		mInfoData = Singleton<DataManager>.Instance.getData<SocialityInfoData>();
	}
	
	public void CloseGroup()
	{
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		AddEventHandler(SocialityEvent.SocialityTechnologyRequest.ToString(), SocialityTechnologyRequestHandle);
	}

	void OnDisable()
	{
		RemoveEventHandler(SocialityEvent.SocialityTechnologyRequest.ToString(), SocialityTechnologyRequestHandle);
	}

	public void OnClickShop()
	{
		if(CheckOpen(1))
		{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityShop);
		}
	}

	public void OnClickLottery()
	{
		if(CheckOpen(2))
		{
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityLottery,new System.Object[]{mInfoData});
		}
	}

	public void OnClickTech()
	{
		string describe = string.Empty;
		
		bool bRet = FunctionDataStore.isFunctionOpen((int)FunctionType.GuildSkill,PlayerDetailData.getCurrent().level,out describe);
		
		if(!bRet)
		{
			UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal,new object[]{describe});
			
			return ;
		}

		UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
		SocialityAssetsData.RequestAssets();//帮会资产
		SocialityTechnologyData.RequestTechnology();//科技
	}

	/// <summary>
	/// The type is open when it appears in the current upgrade data's openFunction list. Otherwise
	/// the upgrade data for each higher level is read in turn until none is found. The first level
	/// that opens the type is shown in a tip and the result is false. For example, at level 3 with
	/// the feature opening at 5, levels 4 and 5 are checked and the tip names 5. No match at any
	/// level returns false without a tip.
	/// </summary>
	private bool CheckOpen(int type)
	{
		foreach(int num in mInfoData.pUpgradeData.openFunction)
		{
			if(num == type)
			{
				return true;
			}
		}

		int i = 0;

		while(true)
		{
			i++;

			int id = mInfoData.level+i;

            SocialityUpgradeMetadata data = SocialityUpgradeDataStore.getDataById(id);

			if(data == null)
			{
				break;
			}


			foreach(int num in data.openFunction)
			{
				if(num == type)
				{
                    Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { string.Format(Localization.Get("FacialityOpen"), id) });
					
					return false;
				}				
			}
		}

		return false;
	}

	public void SocialityTechnologyRequestHandle(params object[] args)
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityTechnology);
	}
}
