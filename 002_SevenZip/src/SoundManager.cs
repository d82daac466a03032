/*
 * Plays looping background music and one-shot effects through two AudioSource components added in
 * Awake, and stores the music and sound switches in PlayerPrefs. Each switch is applied by
 * enabling or disabling its source, so isMusicOn and isSoundOn just read that flag. Each effect
 * method builds a folder path and a clip name from an enum or from hero metadata, loads the clip
 * through ResourceLoader, and plays it with PlayOneShot only while the effect source is enabled.
 * currentMusicType records the chosen track, so a repeated request leaves the music playing, and
 * stopBackgroundMusic clears it so the next request reloads.
 */
using UnityEngine;

/// <summary>
/// 声音管理器（背景音乐与音效）
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    private AudioSource soundPlayer;
    private AudioSource musicPlayer;
    /// <summary>
    /// Last music type requested; playBackgroundMusic compares against it to skip reloading, and
    /// stopBackgroundMusic resets it to None.
    /// </summary>
    private BackgroundMusicType currentMusicType;

    /// <summary>
    /// 英雄台词轮换序号
    /// </summary>
    private static int sayingIndex = 0;

    private void Awake()
    {
        soundPlayer = gameObject.AddComponent<AudioSource>();
        musicPlayer = gameObject.AddComponent<AudioSource>();
        // Music plays at half volume, while the effect source keeps the default volume of 1.
        musicPlayer.volume = 0.5f;
        gameObject.AddComponent<AudioListener>();
        // Both switches default to on (1) when nothing has been saved. pFirstIn = true applies the
        // flag during startup without starting playback.
        setMusicOn(PlayerPrefs.GetInt(PlayerPrefType.Music.ToString(), 1) == 1 ? true : false, true);
        setSoundOn(PlayerPrefs.GetInt(PlayerPrefType.Sound.ToString(), 1) == 1 ? true : false, true);
    }

    public bool isMusicOn()
    {
        return musicPlayer.enabled;
    }

    public bool isSoundOn()
    {
        return soundPlayer.enabled;
    }

    /// <summary>
    /// 开关背景音乐
    /// </summary>
    public void setMusicOn(bool pOn, bool pFirstIn = false)
    {
        musicPlayer.enabled = pOn;
        // When music is turned back on, playBackgroundMusic(currentMusicType) returns at once
        // because the type is unchanged. The clip already assigned is therefore resumed by the
        // Play call below.
        if (pOn && !pFirstIn)
        {
            playBackgroundMusic(currentMusicType);
            if (musicPlayer.enabled)
            {
                musicPlayer.Play();
            }
        }
        // Stored as 1 or 0 under the enum name, the same key Awake reads.
        PlayerPrefs.SetInt(PlayerPrefType.Music.ToString(), pOn ? 1 : 0);
    }

    /// <summary>
    /// 开关音效
    /// </summary>
    public void setSoundOn(bool pOn, bool pFirstIn = false)
    {
        soundPlayer.enabled = pOn;
        PlayerPrefs.SetInt(PlayerPrefType.Sound.ToString(), pOn ? 1 : 0);
    }

    /// <summary>
    /// 播放指定类型的背景音乐
    /// </summary>
    public void playBackgroundMusic(BackgroundMusicType pMusicType)
    {
        // Requesting the music already selected does nothing, so it is not restarted from the
        // beginning; call stopBackgroundMusic first to force a reload.
        if (pMusicType == currentMusicType)
        {
            return;
        }
        currentMusicType = pMusicType;
        string tPath = "Audio/BGMusic/";
        string tName = string.Empty;
        if (pMusicType == BackgroundMusicType.Login)
        {
            tName = "Login";
        }
        else if (pMusicType == BackgroundMusicType.WorldMap)
        {
            tName = "WorldMap";
        }
        else if (pMusicType == BackgroundMusicType.BattleNormal)
        {
            tName = "Battle_Normal";
        }
        else if (pMusicType == BackgroundMusicType.BattleElite)
        {
            tName = "Battle_Elite";
        }
        else if (pMusicType == BackgroundMusicType.BattleBoss)
        {
            tName = "Battle_Boss";
        }
        else if (pMusicType == BackgroundMusicType.BattleArena)
        {
            tName = "Battle_Arena";
        }
        musicPlayer.loop = true;
        AudioClip tClip = ResourceLoader.loadAudio(tPath, tName);
        // If loading fails, the previously assigned clip stays in place and is the one played.
        if (tClip != null)
        {
            musicPlayer.clip = tClip;
        }
        // While music is off, the new clip is still assigned and currentMusicType updated, so a
        // later setMusicOn(true) resumes the new track.
        if (musicPlayer.enabled)
        {
            musicPlayer.Play();
        }
    }

    /// <summary>
    /// 继续播放当前背景音乐
    /// </summary>
    public void playBackgroundMusic()
    {
        // Resumes without reloading; it does nothing while music is off or already playing.
        if (musicPlayer.enabled && !musicPlayer.isPlaying)
        {
            musicPlayer.Play();
        }
    }

    public void stopBackgroundMusic()
    {
        // Resetting the type lets the next playBackgroundMusic call with any type, including the
        // previous one, load and start it again.
        currentMusicType = BackgroundMusicType.None;
        musicPlayer.Stop();
    }

    public void playOnce(AudioClip pClip)
    {
        if (pClip == null)
        {
            return;
        }
        if (soundPlayer.enabled)
        {
            soundPlayer.PlayOneShot(pClip);
        }
    }

    /// <summary>
    /// 播放战斗音效
    /// </summary>
    public void playBattleSound(BattleSoundType pSoundType)
    {
        string tPath = "Audio/Battle/";
        string tName = string.Empty;
        if (pSoundType == BattleSoundType.Win)
        {
            tName = "Win";
        }
        else if (pSoundType == BattleSoundType.Lose)
        {
            tName = "Lose";
        }
        else if (pSoundType == BattleSoundType.EnergyFull)
        {
            tName = "Energy_Full";
        }
        else if (pSoundType == BattleSoundType.ShowTime)
        {
            tName = "ShowTime";
        }
        else if (pSoundType == BattleSoundType.OpenBox)
        {
            tName = "Open_Box";
        }
        else if (pSoundType == BattleSoundType.Transfer)
        {
            tName = "Transfer";
        }
        // The clip is loaded even while sound is off, because this method checks the switch only
        // before playing.
        AudioClip tClip = ResourceLoader.loadAudio(tPath, tName);
        if (soundPlayer.enabled && tClip != null)
        {
            soundPlayer.PlayOneShot(tClip);
        }
    }

    /// <summary>
    /// 播放界面音效
    /// </summary>
    public void playerUISound(UISoundType pSoundType)
    {
        // Returning before any loading means no clip is fetched while effects are off.
        if (!soundPlayer.enabled)
        {
            return;
        }
        string tPath = "Audio/UI/";
        string tName = string.Empty;
        // Fight and BeginBattle share the Begin_Battle clip. OpenChest uses the same Open_Box name
        // as the battle OpenBox sound, but from the Audio/UI/ folder.
        switch (pSoundType)
        {
            case UISoundType.Alert:
                tName = "Alert";
                break;
            case UISoundType.BackHome:
                tName = "Back";
                break;
            case UISoundType.Click:
                tName = "Click";
                break;
            case UISoundType.Close:
                tName = "Close";
                break;
            case UISoundType.Compound:
                tName = "Compound";
                break;
            case UISoundType.Error:
                tName = "Error";
                break;
            case UISoundType.Fight:
                tName = "Begin_Battle";
                break;
            case UISoundType.OpenChest:
                tName = "Open_Box";
                break;
            case UISoundType.OpenHomeMenu:
                tName = "Main_Unfold";
                break;
            case UISoundType.CloseHomeMenu:
                tName = "Main_Back";
                break;
            case UISoundType.OpenDialog:
                tName = "Open_Window";
                break;
            case UISoundType.PageTurn:
                tName = "Page";
                break;
            case UISoundType.SellItem:
                tName = "Item_Sell";
                break;
            case UISoundType.BeginBattle:
                tName = "Begin_Battle";
                break;
            case UISoundType.HeroEvolution:
                tName = "Hero_Evolution";
                break;
            case UISoundType.HeroResolve:
                tName = "Hero_Resolve";
                break;
            case UISoundType.HeroStar:
                tName = "Hero_Star";
                break;
        }
        AudioClip tClip = ResourceLoader.loadAudio(tPath, tName);
        if (soundPlayer.enabled && tClip != null)
        {
            soundPlayer.PlayOneShot(tClip);
        }
    }

    /// <summary>
    /// 播放英雄台词，两句轮换
    /// </summary>
    public void playHeroSayingSound(int pHeroModelID)
    {
        if (!soundPlayer.enabled)
        {
            return;
        }
        HeroPathMetadata tData = HeroPathDataStore.getDataByID(pHeroModelID);
        if (tData == null)
        {
            return;
        }
        // Language 0 reads the Saying folder and any other language reads Saying1, with the same
        // clip names in both.
        string tPath = GameCore.singleTon().mCurrentLanguage == 0 ? "Audio/Hero/Saying/" : "Audio/Hero/Saying1/";
        // sayingIndex is static and shared by all heroes, so names alternate _Saying1, _Saying2,
        // _Saying1 across calls. For example, after hero A plays _Saying1, hero B's next call
        // plays _Saying2.
        string tName = tData.modelPath + "_Saying" + (sayingIndex + 1);
        sayingIndex++;
        sayingIndex %= 2;
        AudioClip tClip = ResourceLoader.loadAudio(tPath, tName);
        if (soundPlayer.enabled && tClip != null)
        {
            soundPlayer.PlayOneShot(tClip);
        }
    }

    /// <summary>
    /// 播放英雄死亡音效
    /// </summary>
    public void playHeroDeadSound(int pHeroModelID)
    {
        if (!soundPlayer.enabled)
        {
            return;
        }
        HeroPathMetadata tData = HeroPathDataStore.getDataByID(pHeroModelID);
        if (tData == null)
        {
            return;
        }
        string tPath = "Audio/Hero/Die/";
        // Death clips are the model path plus _Die; a modelPath of Abc gives
        // Audio/Hero/Die/Abc_Die.
        string tName = tData.modelPath + "_Die";
        AudioClip tClip = ResourceLoader.loadAudio(tPath, tName);
        if (soundPlayer.enabled && tClip != null)
        {
            soundPlayer.PlayOneShot(tClip);
        }
    }

    /// <summary>
    /// 播放技能音效
    /// </summary>
    public void playSkillSound(SkillSoundType pType, SkillPositionType pPosType, int pMasterModelID)
    {
        if (!soundPlayer.enabled)
        {
            return;
        }
        HeroPathMetadata tData = HeroPathDataStore.getDataByID(pMasterModelID);
        if (tData == null)
        {
            return;
        }
        string tModel = tData.modelPath;
        // Except for model IDs 150, 151, 152 and 153, the model path is cut at its first '0' to
        // get the folder and clip prefix. For example, a modelPath of Abc02 becomes Abc. Those
        // four IDs keep the full path.
        if (pMasterModelID != 150 && pMasterModelID != 151 && pMasterModelID != 152 && pMasterModelID != 153 && tModel.Contains("0"))
        {
            tModel = tModel.Substring(0, tModel.IndexOf("0"));
        }
        string tPath = "Audio/Skill/" + tModel + "/";
        // The clip name joins the model, the position enum name and the skill enum name with
        // underscores, in the folder named after the model.
        string tName = tModel + "_" + pPosType.ToString() + "_" + pType.ToString();
        // These two ready clips get an _En suffix for any language other than 0.
        if (tName == "Raynor_Skill03_Ready" || tName == "Raynor_UniqueSkill_Ready")
        {
            if (GameCore.singleTon().mCurrentLanguage != 0)
            {
                tName += "_En";
            }
        }
        AudioClip tClip = ResourceLoader.loadAudio(tPath, tName);
        if (soundPlayer.enabled && tClip != null)
        {
            soundPlayer.PlayOneShot(tClip);
        }
    }

    /// <summary>
    /// 播放升级等特效音效
    /// </summary>
    public void playEffectSound(EffectSoundType pSoundType)
    {
        if (!soundPlayer.enabled)
        {
            return;
        }
        string tPath = "Audio/Effect/";
        string tName = string.Empty;
        switch (pSoundType)
        {
            case EffectSoundType.HeroUpgrade:
                tName = "Hero_Up";
                break;
            case EffectSoundType.PlayerUpgrade:
                tName = "Team_Up";
                break;
            case EffectSoundType.SkillUpgrade:
                tName = "Skill_Up";
                break;
        }
        AudioClip tClip = ResourceLoader.loadAudio(tPath, tName);
        if (soundPlayer.enabled && tClip != null)
        {
            soundPlayer.PlayOneShot(tClip);
        }
    }

    /// <summary>
    /// 播放系统音效
    /// </summary>
    public void playSystemSound(SystemSoundType pSoundType)
    {
        if (!soundPlayer.enabled)
        {
            return;
        }
        string tPath = "Audio/System/";
        string tName = string.Empty;
        AudioClip tClip = ResourceLoader.loadAudio(tPath, tName);
        if (soundPlayer.enabled && tClip != null)
        {
            soundPlayer.PlayOneShot(tClip);
        }
    }
}
