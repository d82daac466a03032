/*
 * Feeds JSON replies to the hero-card handlers and checks the card collection they leave behind.
 * Each test starts its own GameHost(false) and registers a two-hero table through HeroTable before
 * handling any reply. The second test builds its worn card from Card301 by text replacement, so
 * the two card strings are the only fixtures the tests share.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The data classes that replies fill, through the first commit's handlers.</summary>
public class DataClassTests
{
    static void HeroTable()
    {
        HeroDataStore heroes = ScriptableObject.CreateInstance<HeroDataStore>();
        // Two heroes: 301 with heroNumber 2 and 302 with heroNumber 1.
        heroes.loadMetadataFromStr("[{\"heroID\":301,\"heroNumber\":2},{\"heroID\":302,\"heroNumber\":1}]");
        Singleton<DataManager>.Instance.setDataStore("HeroDataStore", heroes);
    }

    /// <summary>
    /// Hero 301 at level 9 with skill 1 at level 3 and two empty equipment slots, at positions 1
    /// and 2. Card302 lists no equipment at all.
    /// </summary>
    const string Card301 = "{\"heroBaseData\":{\"heroId\":301,\"heroLevel\":9,\"quality\":1,\"star\":1},"
        + "\"skillLevelData\":{\"skill1Level\":3},\"equipBaseDataList\":[{\"hasEquip\":0,\"equipPos\":1},{\"hasEquip\":0,\"equipPos\":2}]}";
    const string Card302 = "{\"heroBaseData\":{\"heroId\":302,\"heroLevel\":25,\"quality\":2,\"star\":2},\"skillLevelData\":{\"skill1Level\":4}}";

    [Fact]
    public void TheHeroListReplyBecomesTheSortedCollection()
    {
        using (new GameHost(false))
        {
            HeroTable();
            new HeroCardDataHandle().handleData("{\"cmd\":2000,\"codeState\":0,\"heroDataList\":[" + Card301 + "," + Card302 + "]}");
            List<HeroCardUnitData> cards = Singleton<DataManager>.Instance.getData<HeroCardData>().mHeroCardList;
            // The reply lists 301 before 302, yet the collection holds 302 first, so the handler
            // reorders the cards. GetFirstHero then gives that first card.
            Assert.Equal(new[] { 302, 301 }, cards.ConvertAll(c => c.heroBaseData.heroId).ToArray());
            Assert.Equal(9, HeroCardData.getHeroCardUnitData(301).heroBaseData.heroLevel);
            // An id with no card gives null.
            Assert.Null(HeroCardData.getHeroCardUnitData(999));
            Assert.Equal(302, HeroCardData.GetFirstHero().heroBaseData.heroId);
            // A card whose reply has no equipment list comes back with an empty list, not null.
            Assert.Empty(HeroCardData.getHeroCardUnitData(302).equipBaseDataList);
        }
    }

    [Fact]
    public void WearingEquipmentFillsTheSlotAndLevellingOpensSkills()
    {
        using (new GameHost(false))
        {
            GameHost.UIRoot();
            HeroTable();
            new HeroCardDataHandle().handleData("{\"cmd\":2000,\"codeState\":0,\"heroDataList\":[" + Card301 + "]}");
            Assert.False(HeroCardData.getHeroCardUnitData(301).bEquipedByPos(2));

            // Card301 with its level raised from 9 to 10 and slot 2 marked as filled. The wear
            // reply's card takes the place of the stored one.
            string worn = Card301.Replace("\"heroLevel\":9", "\"heroLevel\":10").Replace("{\"hasEquip\":0,\"equipPos\":2}", "{\"hasEquip\":1,\"equipPos\":2}");
            new HeroWearEquipmentDataHandle().handleData("{\"cmd\":2006,\"codeState\":0,\"cardUnitData\":" + worn + ",\"itemDataList\":[]}");
            HeroCardUnitData card = HeroCardData.getHeroCardUnitData(301);
            Assert.True(card.bEquipedByPos(2));
            Assert.False(card.bEquipedByPos(1));
            // Position 5 is not among the card's slots and reads false.
            Assert.False(card.bEquipedByPos(5));
            // The reply gives no level for skills 2 and 3, yet at hero level 10 skill 2 reads 1
            // while skill 3 stays at 0.
            Assert.Equal(1, card.skillLevelData.skill2Level);
            Assert.Equal(0, card.skillLevelData.skill3Level);
        }
    }
}
