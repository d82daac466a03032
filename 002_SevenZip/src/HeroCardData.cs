using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// The player's hero cards, kept in DataManager. The list is kept in heroNumber order
/// (HeroCardUnitData.compareHeroCard); windows hold on to it, so it is changed in place.
/// </summary>
public class HeroCardData : BaseData
{
    public List<HeroCardUnitData> mHeroCardList;

    public HeroCardData()
    {
    }

    public static void requestHeroListData()
    {
        Singleton<NetworkManager>.Instance.sendData(CMDs.GET_HEROLIST, null);
    }

    public static HeroCardData parseHeroCardListData(JSONNode pJsonNode)
    {
        HeroCardData tData = new HeroCardData();
        tData.mHeroCardList = new List<HeroCardUnitData>();
        foreach (JSONNode tNode in (JSONArray)pJsonNode["heroDataList"])
        {
            tData.mHeroCardList.Add(HeroCardUnitData.parseHeroCardUnitData(tNode));
        }
        tData.mHeroCardList.Sort(HeroCardUnitData.compareHeroCard);
        return tData;
    }

    /// <summary>
    /// The stored list, or an empty list before the hero list has arrived.
    /// </summary>
    public static List<HeroCardUnitData> GetAllHeroList()
    {
        HeroCardData tData = Singleton<DataManager>.Instance.getData<HeroCardData>();
        if (tData == null || tData.mHeroCardList == null)
        {
            return new List<HeroCardUnitData>();
        }
        return tData.mHeroCardList;
    }

    /// <summary>
    /// Null when the player has no card of that hero.
    /// </summary>
    public static HeroCardUnitData getHeroCardUnitData(int pHeroId)
    {
        return GetAllHeroList().Find(p => p.heroBaseData.heroId == pHeroId);
    }

    public static bool BContainsHero(int pHeroId)
    {
        return getHeroCardUnitData(pHeroId) != null;
    }

    /// <summary>
    /// First card of the list, or null when there is none.
    /// </summary>
    public static HeroCardUnitData GetFirstHero()
    {
        List<HeroCardUnitData> tList = GetAllHeroList();
        return tList.Count > 0 ? tList[0] : null;
    }

    /// <summary>
    /// A newly summoned hero; a card of the same hero already stored is replaced.
    /// </summary>
    public static void AddNewHeroCard(HeroCardUnitData pCard)
    {
        HeroCardData tData = Singleton<DataManager>.Instance.getData<HeroCardData>();
        tData.mHeroCardList.RemoveAll(p => p.heroBaseData.heroId == pCard.heroBaseData.heroId);
        tData.mHeroCardList.Add(pCard);
        tData.mHeroCardList.Sort(HeroCardUnitData.compareHeroCard);
        NotifyManager.RaiseEvent(HeroDataEvent.HeroListDataChange.ToString());
    }

    public static void RemoveHeroCard(int pHeroId)
    {
        HeroCardData tData = Singleton<DataManager>.Instance.getData<HeroCardData>();
        tData.mHeroCardList.RemoveAll(p => p.heroBaseData.heroId == pHeroId);
        NotifyManager.RaiseEvent(HeroDataEvent.HeroListDataChange.ToString());
    }

    /// <summary>
    /// Stores the card in place of the stored card of the same hero (added when there is none),
    /// unlocks skills 2, 3 and 4 that the hero's level has reached (levels 10, 20 and 30, as
    /// DlgSkillOpen shows them) and sends SingleHeroDataChange with the card. The result tells
    /// whether a skill was unlocked.
    /// </summary>
    public static SkillOpenUIData UpdateHeroCard(HeroCardUnitData pCard)
    {
        SkillOpenUIData tOpen = MatExpItem.JudegeSkillOpen(pCard);

        HeroCardData tData = Singleton<DataManager>.Instance.getData<HeroCardData>();
        int tIndex = tData.mHeroCardList.FindIndex(p => p.heroBaseData.heroId == pCard.heroBaseData.heroId);
        if (tIndex >= 0)
        {
            tData.mHeroCardList[tIndex] = pCard;
        }
        else
        {
            tData.mHeroCardList.Add(pCard);
            tData.mHeroCardList.Sort(HeroCardUnitData.compareHeroCard);
        }
        NotifyManager.RaiseEvent(HeroDataEvent.SingleHeroDataChange.ToString(), pCard);
        return tOpen;
    }

    /// <summary>
    /// Index 0, the base look, and the avatar the hero wears are always owned.
    /// </summary>
    public static bool doesHeroOwnAvatar(int pHeroId, int pAvatarIndex)
    {
        if (pAvatarIndex == 0)
        {
            return true;
        }
        HeroCardUnitData tCard = getHeroCardUnitData(pHeroId);
        if (tCard == null)
        {
            return false;
        }
        return tCard.heroBaseData.avatarIndex == pAvatarIndex
            || (tCard.ownedAvatarList != null && tCard.ownedAvatarList.Contains(pAvatarIndex));
    }

    public static void addOwnedAvatar(int pHeroId, int pAvatarIndex)
    {
        HeroCardUnitData tCard = getHeroCardUnitData(pHeroId);
        if (tCard == null)
        {
            return;
        }
        if (tCard.ownedAvatarList == null)
        {
            tCard.ownedAvatarList = new List<int>();
        }
        if (!tCard.ownedAvatarList.Contains(pAvatarIndex))
        {
            tCard.ownedAvatarList.Add(pAvatarIndex);
        }
    }

    /// <summary>
    /// True when an owned hero has an empty slot meant for this item at its current quality and is
    /// of the item's level.
    /// </summary>
    public static bool BCanEquip(int pItemId)
    {
        foreach (HeroCardUnitData tCard in GetAllHeroList())
        {
            for (int i = 1; i <= 6; ++i)
            {
                if (tCard.bEquipedByPos(i))
                {
                    continue;
                }
                if (HeroEquipData.GetEquipIdByPos(i, tCard.heroBaseData.heroId, tCard.heroBaseData.quality) == pItemId
                    && HeroEquipData.GetAddState(pItemId, tCard.heroBaseData.heroLevel) == AddState.CanEquip)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Main castle dot of the heroes' equipment: some hero shows its equipment tip.
    /// </summary>
    public static bool ShowTips()
    {
        foreach (HeroCardUnitData tCard in GetAllHeroList())
        {
            if (tCard.IsShowTips())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Dot of the hero list button: some hero card shows its dot in the list (equipment and
    /// quality, star or skill tip, as HeroView shows it).
    /// </summary>
    public static bool ShowAdvanceTips()
    {
        foreach (HeroCardUnitData tCard in GetAllHeroList())
        {
            if (tCard.IsShowTips() || tCard.IsShowStarTips() || tCard.IsShowSkillTipsTotal())
            {
                return true;
            }
        }
        return false;
    }
}
