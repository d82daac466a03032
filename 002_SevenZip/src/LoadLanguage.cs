/*
 * Chooses the game language at Awake and points the shared dummy word atlas and dummy fonts at
 * that language's assets, then loads the localization text for it. The three dummies are static
 * and loaded from resources only while still null, so later instances reuse them. A saved
 * GameLanguage preference wins; without one, the default is the system language when multiple
 * languages are enabled, else 0. The Set methods can be called again to switch language.
 */
using UnityEngine;

public class LoadLanguage : MonoBehaviour
{
	public 	static UIAtlas	mDummyWordAtlas;
	public 	static UIFont 	mNormalFontDummy;
	public 	static UIFont 	mFightFontDummy;

	void Awake() 
	{
		if (mDummyWordAtlas == null)
		{
			GameObject tGameObject = Resources.Load("Atlas/Word/DummyWord") as GameObject;
			mDummyWordAtlas = tGameObject.GetComponent<UIAtlas>();
		}
		
		if (mNormalFontDummy == null)
		{
			GameObject tGameObject = Resources.Load("Font/NormalFont/NormalFontDummy") as GameObject;
			mNormalFontDummy = tGameObject.GetComponent<UIFont>();
		}

		if (mFightFontDummy == null)
		{
			GameObject tGameObject = Resources.Load("Font/FightFont/FightFontDummy") as GameObject;
			mFightFontDummy = tGameObject.GetComponent<UIFont>();
		}
		
		// Example: a Thai system with multiple languages enabled and no saved preference gives 2.
		int tLangNum=GameCore.singleTon().isMultipleLanguage?getSystemLanguage():0;
		GameCore.singleTon().mCurrentLanguage = (LanguageType)PlayerPrefs.GetInt(
		PlayerPrefType.GameLanguage.ToString(), tLangNum);
		
		SetLanguageFont(GameCore.singleTon().mCurrentLanguage);
		SetLanguageAtlas(GameCore.singleTon().mCurrentLanguage);
		SetLanguageFightFont(GameCore.singleTon().mCurrentLanguage);
		SetLanguageLocalization(GameCore.singleTon().mCurrentLanguage);
	}

	public void SetLanguageAtlas(LanguageType pLanguage)
	{
		// Widgets that use the dummy atlas draw from its replacement, so one reference change per
		// language redirects all of them; the two fonts work the same way.
		mDummyWordAtlas.replacement = ResourceLoader.loadLanguageAtlas(pLanguage);
	}

	public void SetLanguageFont(LanguageType pLanguage)
	{
		mNormalFontDummy.replacement = ResourceLoader.loadLanguageFont(pLanguage);
	}

	public  void SetLanguageFightFont(LanguageType pLanguage)
	{
		mFightFontDummy.replacement = ResourceLoader.loadLanguageFightFont(pLanguage);
	}

    public void SetLanguageLocalization(LanguageType pLanguage)
    {
        Localization.language = NounMapper.getLanguage(pLanguage);
        Localization.Load(ResourceLoader.loadLocalization((int)pLanguage));
        Debugger.print("SetLanguageLocalization:" + Localization.language);
    }

	public static int getSystemLanguage()
	{
		// System languages not listed below fall back to 1, the value the switch gives English.
		int tResult = 1;
		switch(Application.systemLanguage)
		{
		case SystemLanguage.Chinese: 
			tResult = 0;
			break;
		case SystemLanguage.English:
			tResult = 1;
			break;
		case SystemLanguage.Thai:
			tResult = 2;
			break;
		case SystemLanguage.Vietnamese:  
			tResult = 3;
			break;
		}
		return tResult;
	}
}
