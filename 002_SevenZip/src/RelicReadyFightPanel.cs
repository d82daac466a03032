/*
 * Shows the opponent for one relic building attack, then counts down before switching to the relic
 * defend battle state. OnOpen reads the building type from its first argument and picks the
 * matching attack data from DataManager. RefreshPanel fills the opponent header and formation
 * cells, either from monster group metadata (mode 0) or from the enemy player data, and starts the
 * repeating countdown callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RelicReadyFightPanel : UIWindow
{
    public UITexture                            PlayerIcon;
    public UILabel                              PlayerNameLabel;
    public UILabel                              LevelLabel;
    public UILabel                              CombatLabel;
    public UILabel                              TimeCountLabel;
    public List<RelicFormationAdvanceCell>      CellList;
    public TweenScale                           mTweenScale;

    private int                                 mTimerCount;
    private RelicAttackBaseData                 mAttackBaseData;
    private RelicBuildingType                   mAttackType;

    protected override void OnOpen(params object[] args)
    {
        myPanel.depth = Singleton<UIWindowManager>.Instance.GetWindowDepth(WindowID.ReliceDefendMainPanle) + 1;
        // The counter starts at 5. ReadyFightTimeCount subtracts one per call and changes state
        // only when the count reaches exactly 0.
        mTimerCount = 5;
        // args[0] must be a boxed int holding a RelicBuildingType value. Any type other than
        // RoushanPoint and MonsterPoint falls through to the tower data.
        mAttackType = (RelicBuildingType)(int)args[0];
        if (mAttackType == RelicBuildingType.RoushanPoint)
        {
            mAttackBaseData = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackRoushanData;
        }
        else if (mAttackType == RelicBuildingType.MonsterPoint)
        {
            mAttackBaseData = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackMonsterData;
        }
        else
        {
            mAttackBaseData = Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackTowerData;
        }
        RefreshPanel();
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    private void RefreshPanel()
    {
        TimeCountLabel.text = mTimerCount.ToString();
        // The label already shows the start value, so the first repeated call shows one less. If
        // the helper fires five times, the label reads 4, 3, 2, 1, 0 and the fifth call switches
        // the game state.
        TimedDelayCall.startCallingRepeat(gameObject, 0f, ReadyFightTimeCount, 1f, 5);
        if (mAttackBaseData.Mode == 0)    // 人工NPC
        {
            // Name, level and combat come from the monster group. Each cell maps one monster ID in
            // monsterInfo to its hero metadata for name, icon, star, quality and level.
            RelicMonsterGroupMetadata data = RelicMonsterGroupDataStore.getDataByID(mAttackBaseData.MonsterId);
            PlayerNameLabel.text = Localization.Get(data.monsterNameID.ToString());
            LevelLabel.text = Tools.ToLevelString(data.teamLevel);
            CombatLabel.text = data.power.ToString();

            for (int i = 0; i < CellList.Count; i++)
            {
                if (i < data.monsterInfo.Length)
                {
                    CellList[i].gameObject.SetActive(true);
                    MonsterMetadata monsterInfo = MonsterDataStore.getDataByID(data.monsterInfo[i]);
                    HeroMetadata heroInfo = HeroDataStore.getDataByHeroID(monsterInfo.heroID);
                    // Only the Roushan attack carries saved HP and MP per monster. Other NPC
                    // fights show every cell at full HP and empty MP.
                    if (mAttackType == RelicBuildingType.RoushanPoint)
                    {
                        // When RoushanStateList has fewer than i + 1 entries, Skip and Take yield
                        // nothing, so the cell is activated but not configured on this pass.
                        RelicAttackRoushanData data1 = mAttackBaseData as RelicAttackRoushanData;
                        // Each cell takes the HP and MP ratios of the state at its own position
                        // in the list.
                        foreach (var item in data1.RoushanStateList.Skip(i).Take(1))
                        {                                           
                            CellList[i].configFormationAdvanceCell(HeroDataStore.getNameOfAvatarIndex(heroInfo, monsterInfo.avatarIndex),
                                HeroDataStore.getIconOfAvatarIndex(heroInfo, monsterInfo.avatarIndex),
                                monsterInfo.heroStar,
                                monsterInfo.quality,
                                monsterInfo.heroLevel, item.HPRatio, item.MPRatio);
                        }                      
                    }
                    else
                    {
                        CellList[i].configFormationAdvanceCell(HeroDataStore.getNameOfAvatarIndex(heroInfo, monsterInfo.avatarIndex),
                               HeroDataStore.getIconOfAvatarIndex(heroInfo, monsterInfo.avatarIndex),
                               monsterInfo.heroStar,
                               monsterInfo.quality,
                               monsterInfo.heroLevel, 1f, 0f);
                    }
                    // 设置最后一位英雄的头像
                    if (i == data.monsterInfo.Length - 1)
                    {
                        // The header icon uses avatar index 0 of the hero behind the last monster
                        // in the group, not that monster's own avatar index.
                        PlayerIcon.mainTexture = ResourceLoader.loadHeroIcon(HeroDataStore.getIconOfAvatarIndex(heroInfo, 0));
                    }
                }
                else
                {
                    CellList[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // For an enemy player the header comes from mEmeryData. Each cell gets full HP and an
            // MP ratio looked up by hero ID through EmeryMPRatio.
            PlayerIcon.mainTexture = ResourceLoader.loadHeroIcon(mAttackBaseData.mEmeryData.EmeryIcon);
            PlayerNameLabel.text = mAttackBaseData.mEmeryData.EmeryName;
            LevelLabel.text = Tools.ToLevelString(mAttackBaseData.mEmeryData.EmeryLevel);
            CombatLabel.text = mAttackBaseData.mEmeryData.EmeryCombat.ToString();  
            
            for (int i = 0; i < CellList.Count; i++)
            {
                if (i < mAttackBaseData.TargetHeroList.Count)
                {
                    CellList[i].gameObject.SetActive(true);
                    float mpRatio = mAttackBaseData.EmeryMPRatio(mAttackBaseData.TargetHeroList[i].heroBaseData.heroId);
                    CellList[i].configFormationAdvancedCell(mAttackBaseData.TargetHeroList[i], 1f, mpRatio);
                }
                else
                {
                    CellList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void ReadyFightTimeCount()
    {
        mTimerCount--;
        TimeCountLabel.text = mTimerCount.ToString();
        if (mTimerCount == 0)
        {
            Singleton<GameStateManager>.Instance.changeState(GameStateType.RelicDefendBattleMapState);
        }
    }
}
