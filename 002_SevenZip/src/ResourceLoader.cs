/*
 * Static helpers that turn table IDs and names into asset paths and load heroes, skills, runes,
 * buffs, maps, textures, text, audio, fonts and UI prefabs. Hero, skill, rune and buff loads share
 * one chain: a preload flag only queues the path with PreloadManager and returns null; otherwise a
 * pooled instance from PreloadManager is reused, then AssetsBundleManager is tried, and last a
 * fixed default under Resources is instantiated. Icon loads try AssetsBundleManager and fall back
 * to a named Resources texture where one is given. Map loading keeps state: BeginLoadMapInfo fills
 * two static fields that the map loaders read, and EndLoadMapInfo clears them, so those loaders
 * belong between the two calls.
 */
using UnityEngine;


public class ResourceLoader  {

	#region Load Hero 

	/// <summary>
	/// Battle and show models differ only in folder and suffix; model path X gives
	/// GameUnits/Heroes/HeroModel_Battle/X_Battle here and HeroModel_Show/X_Show in the show
	/// loader. The table must hold a row for pModelID, since modelPath is read from it unchecked.
	/// </summary>
	public static UnityEngine.GameObject loadHeroModelForBattle( int pModelID, bool pIsPreload = false )
	{
		string tPath = "GameUnits/Heroes/HeroModel_Battle/" + HeroPathDataStore.getDataByID(pModelID).modelPath + "_Battle";
		return loadHero( tPath, pIsPreload );
	}

	public static UnityEngine.GameObject loadHeroModelForShow( int pModelID, bool pIsPreload = false )
	{
		string tPath = "GameUnits/Heroes/HeroModel_Show/" + HeroPathDataStore.getDataByID(pModelID).modelPath + "_Show";
		return loadHero( tPath, pIsPreload );
	}

	/// <summary>
	/// Returns null in preload mode; otherwise a GameObject, reused from the preload pool when
	/// spawnOne finds one, else newly instantiated.
	/// </summary>
	private static UnityEngine.GameObject loadHero( string pPath, bool pIsPreload = false )
	{
		// Preload mode only registers the path and never instantiates, so callers get nothing to
		// use from this call.
		if(pIsPreload){	
			Singleton<PreloadManager>.Instance.preloadOneHero(pPath);
			return null;
		}

		UnityEngine.GameObject tGameObject = null;
		
		// A pooled instance is returned as is, skipping the asset bundle step.
		Transform tSpawned = Singleton<PreloadManager>.Instance.spawnOne(pPath);
		if(tSpawned != null){
			return tSpawned.gameObject;
		}
		
		//1. Find the mode from the asset bundle
		UnityEngine.Object tPrefab = Singleton<AssetsBundleManager>.Instance.loadHero(pPath);
		//2. If we can't load from the asset bundle, use the default model from resources.
		if(tPrefab == null){
			// The fallback is the battle Sword model, also for show-model requests.
			tPrefab =  UnityEngine.Resources.Load("GameUnits/Heroes/HeroModel_Battle/Sword_Battle");
		}
		//3. Create the model.
		tGameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(tPrefab);
		return tGameObject;
	}

	/// <summary>
	/// Each call returns a new Material copy, so changes to it stay off the loaded asset; e.g. the
	/// Normal type loads HeroMat_Normal.
	/// </summary>
	public static UnityEngine.Material loadHeroMaterial( HeroMaterialType pHeroMatType )
	{
		UnityEngine.Material tHeroMatInstance = null;

		//Material name
		string tMatName = "HeroMat_" + pHeroMatType.ToString();

		UnityEngine.Object tHeroMat = UnityEngine.Resources.Load("GameUnits/Heroes/HeroMaterial/" + tMatName);
		// Any type without its own material falls back to HeroMat_Normal.
		if( tHeroMat == null )
		{
			//not found default
			tHeroMat = UnityEngine.Resources.Load("GameUnits/Heroes/HeroMaterial/HeroMat_Normal");
		}
		tHeroMatInstance  = new UnityEngine.Material( tHeroMat as UnityEngine.Material );
		return tHeroMatInstance;
	}
	
	public static UnityEngine.Texture loadHeroBG( string BGName )
	{
		// The cast means the named asset must be a Texture; a missing one logs a warning and falls
		// back to HeroBackground_01.
		UnityEngine.Texture tBG = (UnityEngine.Texture)UnityEngine.Resources.Load("GameUnits/Heroes/HeroBackground/" + BGName);
		if( tBG == null )
		{
			Debug.LogWarning("Please Check BGSprite Name:" + BGName);
			tBG = (UnityEngine.Texture)UnityEngine.Resources.Load("GameUnits/Heroes/HeroBackground/HeroBackground_01");
		}
		return tBG; 
	}
	
	public static UnityEngine.Texture loadHeroColorFrame( int pColor )
	{
		// The frame is chosen by number, e.g. pColor 3 loads HeroColor_3; a missing number logs a
		// warning and falls back to HeroColor_0.
		UnityEngine.Texture tColorFrame = (UnityEngine.Texture)UnityEngine.Resources.Load("GameUnits/Heroes/HeroFrame/HeroColor_"+pColor);
		if( tColorFrame == null )
		{
			Debug.LogWarning("Hero color error:" + pColor);
			tColorFrame = (UnityEngine.Texture)UnityEngine.Resources.Load("GameUnits/Heroes/HeroFrame/HeroColor_0");
		}
		return tColorFrame;
	}
	
	public static UnityEngine.Texture loadHeroBorderFrame( int pBorder )
	{
		// Same scheme as the colour frame, e.g. pBorder 2 loads HeroBorder_2, with HeroBorder_0 as
		// the fallback.
		UnityEngine.Texture tBorderFrame = (UnityEngine.Texture)UnityEngine.Resources.Load("GameUnits/Heroes/HeroFrame/HeroBorder_"+pBorder);
		if( tBorderFrame == null )
		{
			Debug.LogWarning("Hero border error:" + pBorder);
			tBorderFrame = (UnityEngine.Texture)UnityEngine.Resources.Load("GameUnits/Heroes/HeroFrame/HeroBorder_0");
		}
		return tBorderFrame;
	}
	
	#endregion 

	#region Load Skill

	public static Skill loadSkill( int pSkillPathID, int pHeroModelID, bool pIsPreload = false )
	{
		// IDs of zero or less mean no skill and return null before any table lookup.
		if( pSkillPathID <= 0 )
		{
			return null;
		}

		// The folder is named after the hero model, and only the second slash-separated part of
		// skillPath is used; e.g. modelPath Sword and skillPath A/B give GameUnits/Skills/Sword/B.
		// skillPath must contain a slash, since index 1 of the split is read.
		string tPath = "GameUnits/Skills/" + HeroPathDataStore.getDataByID(pHeroModelID).modelPath + "/" + SkillPathDataStore.getDataByID(pSkillPathID).skillPath.Split( '/' )[1];
		if(pIsPreload){	
			Singleton<PreloadManager>.Instance.preloadOneSkill(tPath);
			return null;
		}

		Skill tSkill = null;
				
		Transform tSpawned = Singleton<PreloadManager>.Instance.spawnOne(tPath);
		if(tSpawned != null){
			return tSpawned.GetComponent<Skill>();
		}

		UnityEngine.Object tSkillPrefab = Singleton<AssetsBundleManager>.Instance.loadSkill( tPath );
		if( tSkillPrefab == null )
		{
			// Missing skills fall back to Skill_Default, and the Skill component is read from the
			// new instance.
			tSkillPrefab = UnityEngine.Resources.Load("GameUnits/Skills/Skill_Default");
		}
		tSkill = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate( tSkillPrefab )).GetComponent<Skill>();
		return tSkill;
	}

	/// <summary>
	/// Unlike the skill loader, this has no preload, no pool, no Resources fallback and no
	/// instantiation: it returns the prefab asset itself, or null.
	/// </summary>
	public static UnityEngine.GameObject loadSkillEffect( int pEffectPathID )
	{
		if( pEffectPathID <= 0 )
		{
			return null;
		}
		string tPath = "GameUnits/Skills/" + SkillEffectPathDataStore.getDataByID(pEffectPathID).effectPath;
		// Effects are fetched through the skill loading method of AssetsBundleManager.
		UnityEngine.Object tEffectPrefab = Singleton<AssetsBundleManager>.Instance.loadSkill( tPath );
		return (UnityEngine.GameObject)tEffectPrefab;
	}
	
	public static Skill loadRune( int pRunePathID, bool pIsPreload = false )
	{
		if( pRunePathID <= 0 )
		{
			return null;
		}

		// Runes use the skill path table but sit under GameUnits/Runes/ with no hero folder; e.g.
		// skillPath A/B gives GameUnits/Runes/B.
		string tPath = "GameUnits/Runes/" + SkillPathDataStore.getDataByID(pRunePathID).skillPath.Split( '/' )[1];
		if(pIsPreload){	
			Singleton<PreloadManager>.Instance.preloadOneSkill(tPath);
			return null;
		}

		Skill tSkill = null;
		
		Transform tSpawned = Singleton<PreloadManager>.Instance.spawnOne(tPath);
		if(tSpawned != null){
			return tSpawned.GetComponent<Skill>();
		}

		UnityEngine.Object tRunePrefab = Singleton<AssetsBundleManager>.Instance.loadSkill( tPath );
		if( tRunePrefab == null )
		{
			// The fallback is the skill default prefab, shared with loadSkill.
			tRunePrefab = UnityEngine.Resources.Load("GameUnits/Skills/Skill_Default");
		}
		tSkill = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate( tRunePrefab )).GetComponent<Skill>();
		return tSkill;
	}

	#endregion 
	
	#region Buff

	public static Buff loadBuff( int pBuffPathID, bool pIsPreload = false )
	{
		if( pBuffPathID <= 0 )
		{
			return null;
		}

		// Same chain as loadSkill, but buffPath is used whole and the fallback is Buff_NoEffect.
		string tPath = "GameUnits/Buffs/Prefabs/" + BuffPathDataStore.getDataByID(pBuffPathID).buffPath;
		if(pIsPreload){	
			Singleton<PreloadManager>.Instance.preloadOneBuff(tPath);
			return null;
		}

		Buff tBuff = null;

		Transform tSpawned = Singleton<PreloadManager>.Instance.spawnOne(tPath);
		if(tSpawned != null){
			return tSpawned.GetComponent<Buff>();
		}

		UnityEngine.Object tBuffPrefab = Singleton<AssetsBundleManager>.Instance.loadBuff( tPath );
		if( tBuffPrefab == null )
		{
			tBuffPrefab = UnityEngine.Resources.Load("GameUnits/Buffs/Prefabs/Buff_NoEffect");
		}
		tBuff = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate( tBuffPrefab )).GetComponent<Buff>();
		return tBuff;
	}
	
	#endregion 

	#region Load Map

	/// <summary>
	/// Map row set by BeginLoadMapInfo and cleared by EndLoadMapInfo; the map loaders read it
	/// unchecked, so they need a prior BeginLoadMapInfo.
	/// </summary>
	private static MapPathMetadata tMapPath = null;
	/// <summary>
	/// Bundle of the current map; when it is null the map loaders read from Resources instead.
	/// </summary>
	private static AssetBundle pCurrentMapBundle;

	public static void BeginLoadMapInfo( int pMapPathID )
	{
		tMapPath = MapPathDataStore.getDataByID( pMapPathID );
		// The bundle is requested under GameUnits/Maps/ plus the map name from the row.
		pCurrentMapBundle = Singleton<AssetsBundleManager>.Instance.loadMap("GameUnits/Maps/" + MapPathDataStore.getMapName(tMapPath));
	}
	
	/// <summary>
	/// Returns the prefab asset itself, not an instance.
	/// </summary>
	public static UnityEngine.GameObject loadMapScenePrefab()
	{	
		UnityEngine.GameObject tGameObject = null;
		string tPath = "GameUnits/Maps/" + MapPathDataStore.getMapName(tMapPath) + "/" + MapPathDataStore.getLevelName(tMapPath);

		UnityEngine.Object tSceneObject = null;

		if(pCurrentMapBundle != null){
			// Inside the bundle the asset is found by level name alone, while the Resources path
			// adds the map name in front.
			tSceneObject = pCurrentMapBundle.Load(MapPathDataStore.getLevelName(tMapPath));
		}else{
			tSceneObject = UnityEngine.Resources.Load(tPath);
		}

		// `as` yields null instead of throwing when the asset is missing or not a GameObject.
		tGameObject = tSceneObject as UnityEngine.GameObject;
		return tGameObject;
	}
	
	public static UnityEngine.GameObject loadMapRenderSetting()
	{
		UnityEngine.GameObject tGameObject = null;
		// Render setting, special effects, lightmap and light probes share one pattern: the bundle
		// name is a fixed prefix plus the level suffix, and the Resources path puts the map name
		// and scenePath before it; e.g. map M, scenePath S and suffix X give
		// GameUnits/Maps/M/S/RenderSettingX.
		string tPath = "GameUnits/Maps/" + MapPathDataStore.getMapName(tMapPath) + "/" + tMapPath.scenePath + "/RenderSetting" + MapPathDataStore.getLevelWithSuffix(tMapPath);
		
		
		UnityEngine.Object tSceneObject = null;
		
		if(pCurrentMapBundle != null){
			tSceneObject = pCurrentMapBundle.Load("RenderSetting" + MapPathDataStore.getLevelWithSuffix(tMapPath));
		}else{
			tSceneObject = UnityEngine.Resources.Load(tPath);
		}
		
		tGameObject = tSceneObject as UnityEngine.GameObject;
		return tGameObject;
	}
	
	public static UnityEngine.GameObject loadMapSpecialEffects()
	{
		UnityEngine.GameObject tGameObject = null;
		// Same pattern as the render setting with the SpecialEffects prefix.
		string tPath = "GameUnits/Maps/" + MapPathDataStore.getMapName(tMapPath) + "/" + tMapPath.scenePath + "/SpecialEffects" + MapPathDataStore.getLevelWithSuffix(tMapPath);
		
		UnityEngine.Object tSceneObject = null;
		
		if(pCurrentMapBundle != null){
			tSceneObject = pCurrentMapBundle.Load("SpecialEffects" + MapPathDataStore.getLevelWithSuffix(tMapPath));
		}else{
			tSceneObject = UnityEngine.Resources.Load(tPath);
		}
		
		tGameObject = tSceneObject as UnityEngine.GameObject;
		return tGameObject;
	}
	
	public static UnityEngine.Texture2D loadMapLightMapTexture()
	{
		UnityEngine.Texture2D tLightTexture = null;
		// Only the LightmapFar-01 texture is loaded; an asset that is not a Texture2D gives null.
		string tPath = "GameUnits/Maps/" + MapPathDataStore.getMapName(tMapPath) + "/" + tMapPath.scenePath + "/LightmapFar-01" + MapPathDataStore.getLevelWithSuffix(tMapPath);
		
		UnityEngine.Object tLightObject = null;
		
		if(pCurrentMapBundle != null){
			tLightObject = pCurrentMapBundle.Load("LightmapFar-01" + MapPathDataStore.getLevelWithSuffix(tMapPath));
		}else{
			tLightObject = UnityEngine.Resources.Load(tPath);
		}
		
		tLightTexture = tLightObject as UnityEngine.Texture2D;
		return tLightTexture;
	}
	
	public static UnityEngine.LightProbes loadMapLightProbes()
	{
		UnityEngine.LightProbes LightProbes = null;
		// Same pattern with the LightProbes prefix; a non-LightProbes asset gives null.
		string tPath = "GameUnits/Maps/" + MapPathDataStore.getMapName(tMapPath) + "/" + tMapPath.scenePath + "/LightProbes" + MapPathDataStore.getLevelWithSuffix(tMapPath);
		
		UnityEngine.Object LightProbesObject = null;
		
		if(pCurrentMapBundle != null){
			LightProbesObject = pCurrentMapBundle.Load("LightProbes" + MapPathDataStore.getLevelWithSuffix(tMapPath));
		}else{
			LightProbesObject = UnityEngine.Resources.Load(tPath);
		}
		
		LightProbes = LightProbesObject as UnityEngine.LightProbes;
		return LightProbes;
	}

	public static void EndLoadMapInfo()
	{
		tMapPath = null;
		if(pCurrentMapBundle != null){
			// Unload(false) frees the bundle's own data but keeps objects already loaded from it,
			// so assets returned by the map loaders stay usable.
			pCurrentMapBundle.Unload(false);
		}
		pCurrentMapBundle = null;
	}
	
	#endregion 
	
	#region Load UIs

	public static Texture loadHeroIcon( string pIconName )
	{
		// Each icon kind reads its own folder in the bundle and has its own named Resources
		// fallback.
		Texture pIconTexture = Singleton<AssetsBundleManager>.Instance.loadTexture( "Texture/Icons/HeroIcon/" + pIconName);
		if( pIconTexture == null )
		{
			pIconTexture = (Texture)UnityEngine.Resources.Load("Texture/Icons/HeroIcon/Icon_Raynor");
		}
		return pIconTexture;
	}

	public static Texture loadSkillIcon( string pIconName )
	{
		Texture pIconTexture = Singleton<AssetsBundleManager>.Instance.loadTexture( "Texture/Icons/SkillIcon/" + pIconName);
		if( pIconTexture == null )
		{
			pIconTexture = (Texture)UnityEngine.Resources.Load("Texture/Icons/SkillIcon/Zeus_icon_40309700");
		}
		return pIconTexture;
	}

	public static Texture loadItemIcon( string pIconName )
	{
		Texture pIconTexture = Singleton<AssetsBundleManager>.Instance.loadTexture( "Texture/Icons/ItemIcon/" + pIconName);
		if( pIconTexture == null )
		{
			pIconTexture = (Texture)UnityEngine.Resources.Load("Texture/Icons/ItemIcon/icon_20000116");
		}
		return pIconTexture;
	}

	public static Texture loadTaskIcon( string pIconName )
	{
		Texture pIconTexture = Singleton<AssetsBundleManager>.Instance.loadTexture( "Texture/Icons/TaskIcon/" + pIconName);
		if( pIconTexture == null )
		{
			pIconTexture = (Texture)UnityEngine.Resources.Load("Texture/Icons/TaskIcon/icon_90100001");
		}
		return pIconTexture;
	}
	
	public static Texture loadTechnologyIcon( string pIconName )
	{
		Texture pIconTexture = Singleton<AssetsBundleManager>.Instance.loadTexture( "Texture/Icons/TechnologyIcon/" + pIconName);
		if( pIconTexture == null )
		{
			pIconTexture = (Texture)UnityEngine.Resources.Load("Texture/Icons/TechnologyIcon/icon_30000010");
		}
		return pIconTexture;
	}

	public static Texture loadMapTexture( string pMapTexture )
	{
		// No fallback: returns null when the bundle has no such texture; the map title loader
		// below behaves the same.
		Texture pTexture = Singleton<AssetsBundleManager>.Instance.loadTexture( "Texture/MapTexture/" + pMapTexture);
		return pTexture;
	}

	public static Texture loadMapTitle( string pMapTitle )
	{
		Texture pTitle = Singleton<AssetsBundleManager>.Instance.loadTexture( "Texture/MapTitle/" + pMapTitle);
		return pTitle;
	}
	
	public static Texture loadADTexture( string pTextureName )
	{
		Texture pTexture = Singleton<AssetsBundleManager>.Instance.loadTexture( "Texture/ADTexture/" + pTextureName);
		if( pTexture == null )
		{
			pTexture = (Texture)UnityEngine.Resources.Load("Texture/ADTexture/ADTextureDefault");
		}
		return pTexture;
	}
	
	public static Texture loadActivityCommonTexture( string pTextureName )
	{
		// Reads the same ADTexture folder as loadADTexture but without its default texture.
		Texture pTexture = Singleton<AssetsBundleManager>.Instance.loadTexture( "Texture/ADTexture/" + pTextureName);
		return pTexture;
	}

	#endregion 

	#region Load Localization
	
	public static TextAsset loadLocalization( int pLanguage )
	{
		// The language number is appended to the name, e.g. 2 loads
		// Text/Localizations/Localization_2.
		TextAsset tTextAsset = Singleton<AssetsBundleManager>.Instance.loadText( "Text/Localizations/Localization_" + pLanguage );
		return tTextAsset;
	}

	#endregion 

	public static TextAsset loadRule( int pLanguage, RuleType pType )
	{
		// Rules sit in a per-language folder and are named by the RuleType enum name.
		TextAsset tTextAsset = Singleton<AssetsBundleManager>.Instance.loadText( "Text/Rules/Language_" + pLanguage + "/" + pType.ToString() );
		return tTextAsset;
	}

	#region Load WhiteList

	public static TextAsset loadWhiteList()
	{
		TextAsset tTextAsset = Singleton<AssetsBundleManager>.Instance.loadText( "Text/WhiteLists/WhiteList" );
		return tTextAsset;
	}

	#endregion 

	#region Load Audio
	
	public static AudioClip loadAudio( string pPath, string pAudioName )
	{
		// Path and name are joined as is, so pPath must end with its separator.
		AudioClip tAudioClip = Singleton<AssetsBundleManager>.Instance.loadAudio( pPath + pAudioName);
		return tAudioClip;
	}
		
	#endregion
	
	#region Load DataStore

	public static BaseDataStore loadDataStore( string pDataStoreName )
	{
		BaseDataStore tDataStore = null;

		// A store name maps to its asset by replacing DataStore with Metadata, e.g. HeroDataStore
		// loads HeroMetadata from the Database bundle.
		AssetBundle tDataStoreBundle = Singleton<AssetsBundleManager>.Instance.GetAssetsBundle( "Database" );
		Object tMetaData = tDataStoreBundle.Load( pDataStoreName.Replace("DataStore","Metadata") );
		if( tMetaData == null ) {
			return null;
		}
		// The asset must be a BaseDataStore, or the cast throws.
		tDataStore = (BaseDataStore)tMetaData;
		return tDataStore;
	}
	
	#endregion 

	#region Load StreamAsset Json

	/// <summary>
	/// Returns the file text, or an empty string when a local file does not exist.
	/// </summary>
	public static string loadJsonFromStreamAsset(string pFileName)
	{
		string tFilePath = System.IO.Path.Combine(Application.streamingAssetsPath, pFileName);
		string dataAsJson = string.Empty; 

		// A URL-style path cannot be read with System.IO.File, so WWW fetches it, and the empty
		// loop blocks the calling thread until the download is done.
		if(tFilePath.Contains("://")) {
			WWW www = new WWW(tFilePath);
			while (!www.isDone) { }
			dataAsJson = www.text;
		}
		else if(System.IO.File.Exists(tFilePath)) {
			dataAsJson = System.IO.File.ReadAllText(tFilePath);
		}
		return dataAsJson;
	}
	
	#endregion 
	
	#region Load Rune

	public static UnityEngine.Texture loadRuneIcon( int type )
	{
		string iconFile = string.Empty;
		// Types 1 to 10 each pick a colour icon; for other types no path is set.
		switch( type )
		{
		case 1:
			iconFile = "Texture/Icons/RuneIcon/Rune_purple";
			break;
		case 2:
			iconFile = "Texture/Icons/RuneIcon/Rune_blue";
			break;
		case 3:
			iconFile = "Texture/Icons/RuneIcon/Rune_gray";
			break;
		case 4:
			iconFile = "Texture/Icons/RuneIcon/Rune_white";
			break;
		case 5:
			iconFile = "Texture/Icons/RuneIcon/Rune_red";
			break;
		case 6:
			iconFile = "Texture/Icons/RuneIcon/Rune_pink";
			break;
		case 7:
			iconFile = "Texture/Icons/RuneIcon/Rune_black";
			break;
		case 8:
			iconFile = "Texture/Icons/RuneIcon/Rune_green";
			break;
		case 9:
			iconFile = "Texture/Icons/RuneIcon/Rune_silver";
			break;
		case 10:
			iconFile = "Texture/Icons/RuneIcon/Rune_gold";
			break;
		}
		
		Texture iconTexture = Singleton<AssetsBundleManager>.Instance.loadTexture(iconFile);
		
		if( iconTexture == null )
		{
			// A null result from the bundle falls back to Rune_gold.
			iconTexture = (Texture)UnityEngine.Resources.Load("Texture/Icons/RuneIcon/Rune_gold");
		}
		
		return iconTexture;
	}
	
	public static UnityEngine.Texture loadRuneEffIcon( int pLevel )
	{
		string iconFile = string.Empty;
		
		// Levels are grouped in threes, e.g. level 5 maps to Rune_eff_456, and level 10 has its
		// own icon, which is also the fallback.
		switch( pLevel )
		{
		case 1:
		case 2:
		case 3:
			iconFile = "Texture/Icons/RuneIcon/Rune_eff_123";
			break;
		case 4:
		case 5:
		case 6:
			iconFile = "Texture/Icons/RuneIcon/Rune_eff_456";
			break;
		case 7:
		case 8:
		case 9:
			iconFile = "Texture/Icons/RuneIcon/Rune_eff_789";
			break;
		case 10:
			iconFile = "Texture/Icons/RuneIcon/Rune_eff_10";
			break;
		}
		
		Texture iconTexture = Singleton<AssetsBundleManager>.Instance.loadTexture(iconFile);
		
		if( iconTexture == null )
		{
			iconTexture = (Texture)UnityEngine.Resources.Load("Texture/Icons/RuneIcon/Rune_eff_10");
		}
		
		return iconTexture as Texture;
	}
	
	public static UnityEngine.Texture loadRunePlateIcon( int pLevel )
	{
		string iconFile = string.Empty;
		
		// Same grouping as the effect icon, e.g. level 8 maps to Rune_789, with Rune_10 as the
		// fallback.
		switch( pLevel )
		{
		case 1:
		case 2:
		case 3:
			iconFile = "Texture/Icons/RuneIcon/Rune_123";
			break;
		case 4:
		case 5:
		case 6:
			iconFile = "Texture/Icons/RuneIcon/Rune_456";
			break;
		case 7:
		case 8:
		case 9:
			iconFile = "Texture/Icons/RuneIcon/Rune_789";
			break;
		case 10:
			iconFile = "Texture/Icons/RuneIcon/Rune_10";
			break;
		}
		
		Texture iconTexture = Singleton<AssetsBundleManager>.Instance.loadTexture(iconFile);
		
		if( iconTexture == null )
		{
			iconTexture = (Texture)UnityEngine.Resources.Load("Texture/Icons/RuneIcon/Rune_10");
		}
		
		return iconTexture;
	}
	
	#endregion
	
	#region Load Reward
	
	public static UnityEngine.Texture loadRewardIcon( ResourceType pType )
	{
		string iconFile = string.Empty;
		// Seven resource types have icons, Energy using the stamina icon; the gold icon is the
		// fallback when the bundle returns null.
		switch( pType )
		{
		case ResourceType.Gold:
			iconFile = "Texture/Icons/RewardIcon/Icon_mini_gold";
			break;
		case ResourceType.Diamond:
			iconFile = "Texture/Icons/RewardIcon/Icon_mini_diamond";
			break;
		case ResourceType.Energy:
			iconFile = "Texture/Icons/RewardIcon/Icon_mini_stamina";
			break;
		case ResourceType.PlayerExp:
			iconFile = "Texture/Icons/RewardIcon/Icon_mini_exp";
			break;
		case ResourceType.VIPExp:
			iconFile = "Texture/Icons/RewardIcon/Icon_mini_vipexp";
			break;
		case ResourceType.Honour:
			iconFile = "Texture/Icons/RewardIcon/Icon_mini_honour";
			break;
		case ResourceType.Contribution:
			iconFile = "Texture/Icons/RewardIcon/Icon_mini_SC";
			break;
		}
		
		Texture iconTexture = Singleton<AssetsBundleManager>.Instance.loadTexture( iconFile );
		
		if( iconTexture == null )
		{
			iconTexture = (Texture)UnityEngine.Resources.Load("Texture/Icons/RewardIcon/Icon_mini_gold");
		}
		
		return iconTexture;
	}
	
	#endregion 
	
	#region ItemIcon
	
	public static GameObject loadNormalItemPref()
	{
		// Loaded from Resources on each call, with no caching here.
		return (GameObject)UnityEngine.Resources.Load("UIs/Stage/ItemIconNormal");
	}
	
	public static ItemIconNormal AddNormalItem( Transform tParent, float tScale = 1 )
	{
		ItemIconNormal tNormalItem = null;
		// NGUITools.AddChild parents a new instance under tParent; the uniform scale then applies,
		// e.g. tScale 0.8 gives localScale (0.8, 0.8, 0.8).
		GameObject pNormalItem = NGUITools.AddChild( tParent.gameObject, loadNormalItemPref() );
		if( pNormalItem != null )
		{
			pNormalItem.transform.localScale = tScale*Vector3.one;
			tNormalItem = pNormalItem.GetComponent<ItemIconNormal>();
		}
		return tNormalItem;
	}

	public static GameObject loadShaderItemPref()
	{
		return (GameObject)UnityEngine.Resources.Load("UIs/Stage/ItemIconShader");
	}
	
	public static ItemIconShader AddShaderItem( Transform tParent, float tScale = 1 )
	{
		ItemIconShader tShaderItem = null;
		// Same as AddNormalItem, returning the ItemIconShader component or null.
		GameObject pShaderItem = NGUITools.AddChild( tParent.gameObject, loadShaderItemPref() );
		if( pShaderItem != null )
		{
			pShaderItem.transform.localScale = tScale*Vector3.one;
			tShaderItem = pShaderItem.GetComponent<ItemIconShader>();
		}
		return tShaderItem;
	}
	
	#endregion 
	
	#region ComposePanel
	
	public static GameObject loadComposePanelPref()
	{
		return (GameObject)UnityEngine.Resources.Load("UIs/Heroes/HeroPanel/HeroInfoPanel/EquipmentPanel/EquipmentComposePanel");
	}
	
	public static EquipmentComposePanel AddItemComposePanel( Transform tParent )
	{
		EquipmentComposePanel tNormalItem = null;
		// Same as the item helpers but without scaling.
		GameObject pNormalItem = NGUITools.AddChild( tParent.gameObject, loadComposePanelPref() );
		if( pNormalItem != null )
		{
			tNormalItem = pNormalItem.GetComponent<EquipmentComposePanel>();
		}
		return tNormalItem;
	}
	
	#endregion 
	
	#region HeroDebris
	
	public static Material loadDebrisMaterial()
	{
		// Returns the shared material asset, not a copy as loadHeroMaterial makes.
		return (Material)UnityEngine.Resources.Load("Texture/Icons/AllMask/HeroDebris/HeroDebris");
	}
	
	#endregion 

	#region Battle Result
	
	public static Texture loadWinTexture()
	{
		// Win and lose textures come from Resources with no fallback.
		Texture iconTexture = (Texture)UnityEngine.Resources.Load( "Texture/Others/zhandou_shengli" );
		return iconTexture;
	}
	
	public static Texture loadLoseTexture()
	{
		Texture iconTexture = (Texture)UnityEngine.Resources.Load( "Texture/Others/zhandou_shibai" );
		return iconTexture;
	}

	public static GameObject loadFailTextureObj( int index )
	{
		// index is zero-based while tip prefabs are numbered from one, e.g. index 0 loads
		// Lose_Tip1; a missing tip logs a warning and returns null.
		GameObject failTextureObj = UnityEngine.Resources.Load("ScenePrefabs/LoseTips/Lose_Tip"+(index+1)) as GameObject;
		
		if( failTextureObj == null )
		{
			Debug.LogWarning("index Error:"+index);
		}
		
		return failTextureObj;
	}
	#endregion 
	
	#region Load Language Font 
	
	/// <summary>
	/// 加载语言字体
	/// </summary>
	public static UIFont loadLanguageFont( LanguageType pType)
	{
		UIFont tFont = null;
		// Vietnamese reuses the English font; a language not listed returns null.
		switch(pType)
		{
		case LanguageType.Chinese:
			tFont = Resources.Load("Font/NormalFont/NormalFontChi/NormalFontChi",typeof(UIFont)) as UIFont;
			break;
		case LanguageType.English:
			tFont = Resources.Load("Font/NormalFont/NormalFontEng/NormalFontEng",typeof(UIFont)) as UIFont;
			break;
		case LanguageType.Thai:
			tFont = Resources.Load("Font/NormalFont/NormalFontThai/NormalFontThai",typeof(UIFont)) as UIFont;
			break;
		case LanguageType.Vietnamese:
			tFont = Resources.Load("Font/NormalFont/NormalFontEng/NormalFontEng",typeof(UIFont)) as UIFont;
			break;
		}
		return tFont;
	}
	
	
	public static UIFont loadLanguageFightFont( LanguageType pType)
	{
		UIFont tFont = null;
		// Same language mapping as loadLanguageFont, from the fight font folders.
		switch(pType)
		{
		case LanguageType.Chinese:
			tFont = Resources.Load("Font/FightFont/FightFontChi/FightFontChi",typeof(UIFont)) as UIFont;
			break;
		case LanguageType.English:
			tFont = Resources.Load("Font/FightFont/FightFontEng/FightFontEng",typeof(UIFont)) as UIFont;
			break;
		case LanguageType.Thai:
			tFont = Resources.Load("Font/FightFont/FightFontThai/FightFontThai",typeof(UIFont)) as UIFont;
			break;
		case LanguageType.Vietnamese:
			tFont = Resources.Load("Font/FightFont/FightFontEng/FightFontEng",typeof(UIFont)) as UIFont;
			break;
		}
		return tFont;
	}
	
	public static UIFont loadLanguageMainFont( LanguageType pType)
	{
		UIFont tFont = null;
		// Same language mapping again, from the main font folders.
		switch(pType)
		{
		case LanguageType.Chinese:
			tFont = Resources.Load("Font/MainFont/MainFontChi/MainFontChi",typeof(UIFont)) as UIFont;
			break;
		case LanguageType.English:
			tFont = Resources.Load("Font/MainFont/MainFontEng/MainFontEng",typeof(UIFont)) as UIFont;
			break;
		case LanguageType.Thai:
			tFont = Resources.Load("Font/MainFont/MainFontThai/MainFontThai",typeof(UIFont)) as UIFont;
			break;
		case LanguageType.Vietnamese:
			tFont = Resources.Load("Font/MainFont/MainFontEng/MainFontEng",typeof(UIFont)) as UIFont;
			break;
		}
		return tFont;
	}
	
	public static UIAtlas loadLanguageAtlas( LanguageType pType)
	{
		UIAtlas tAtlas = null;
		// Unlike the fonts, each of the four languages has its own atlas folder, Word0 to Word3.
		switch(pType)
		{
		case LanguageType.Chinese:
			tAtlas = Resources.Load("Atlas/Word/Word0/Word0Atlas",typeof(UIAtlas)) as UIAtlas;
			break;
		case LanguageType.English:
			tAtlas = Resources.Load("Atlas/Word/Word1/Word1Atlas",typeof(UIAtlas)) as UIAtlas;
			break;
		case LanguageType.Thai:
			tAtlas = Resources.Load("Atlas/Word/Word2/Word2Atlas",typeof(UIAtlas)) as UIAtlas;
			break;
		case LanguageType.Vietnamese:
			tAtlas = Resources.Load("Atlas/Word/Word3/Word3Atlas",typeof(UIAtlas)) as UIAtlas;
			break;
		}
		return tAtlas;
	}
	
	#endregion

	#region Load StoryBoard

	public static GameObject loadStoryBoard()
	{
		GameObject storyBoard = null;

		// Chooses by the language stored on GameCore instead of a parameter; a language not listed
		// returns null.
		switch(GameCore.singleTon().mCurrentLanguage){
		case LanguageType.Chinese:
			storyBoard = (GameObject)Resources.Load("ScenePrefabs/StoryBoard/StoryBoard_Ch");
			break;
		case LanguageType.English:
			storyBoard = (GameObject)Resources.Load("ScenePrefabs/StoryBoard/StoryBoard_En");
			break;
		case LanguageType.Vietnamese:
			storyBoard = (GameObject)Resources.Load("ScenePrefabs/StoryBoard/StoryBoard_Yu");
			break;
		case LanguageType.Thai:
			storyBoard = (GameObject)Resources.Load("ScenePrefabs/StoryBoard/StoryBoard_Ta");
			break;
		}

		return storyBoard;
	}

	#endregion

}
