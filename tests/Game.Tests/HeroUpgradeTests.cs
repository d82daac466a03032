/*
 * Exercises the hero window's upgrades by messaging its groups, waiting on the replies with
 * RunUntil, then checking labels, gold from PlayerDetailData, bag counts and hero data. Several
 * tests set gold, hero level, quality or equipment directly on the client's data, or reset bag
 * counts with Bag, to push a check to its limit. They then reopen the group so the panel redraws
 * from that data. Cards reads the hero list hidden under the window, so a test can tell whether an
 * upgrade redrew only the right card.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The upgrades of the hero window (skill level, quality, star), its attribute sheet and the
/// level-up notices, run from the world map against the server stand-in.
/// </summary>
public class HeroUpgradeTests
{
    const string Info = "HeroInfoPanel(Clone)";

    /// <summary>
    /// Forwards an optional argument with the message; useOneBook below receives one as a string.
    /// </summary>
    static void Send(string path, string method, object arg = null) { GameHost.Find(path).SendMessage(method, arg); }

    static long Gold() { return PlayerDetailData.getCurrent().gold; }

    static HeroBaseData Hero(int id) { return HeroCardData.getHeroCardUnitData(id).heroBaseData; }

    /// <summary>The names on the shown cards of the hero list, which lies hidden under the hero window.</summary>
    static string[] Cards()
    {
        // Gathers HeroView components including inactive children, then keeps only cards whose
        // RootObject is active, so empty slots drop out.
        UIWindow list = Singleton<UIWindowManager>.Instance.GetWindow(WindowID.HeroListPanel);
        return list.GetComponentsInChildren<HeroView>(true).Where(c => c.RootObject.activeSelf).Select(c => c.NameLabel.text).ToArray();
    }

    /// <summary>
    /// Sets an item's bag count to exactly count by adding or removing the difference, and does
    /// nothing when they already match. For example, with 60 held, Bag(5001, 2) removes 58.
    /// </summary>
    static void Bag(int itemId, int count)
    {
        int have = BagData.GetItemCount(itemId);
        if (count > have) BagData.AddItem(new BagItemData { itemId = itemId, itemCount = count - have });
        if (count < have) BagData.RemoveItem(new BagItemData { itemId = itemId, itemCount = have - count });
    }

    [Fact]
    public void LevellingASkillSpendsGoldAndShardsAndRefreshesOnlyThatHerosCard()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("MiddlePage/mGrid/000");
            // The card names are taken before the upgrade and compared after it.
            string[] cards = Cards();
            Send("mSkillGroup/SkillList0", "OnSkillItemButton");
            Assert.Equal("Axe Storm", GameHost.Text("mUpdateSkillPanel/SkillNameLabel"));
            // The first skill's next level costs 300 gold, shown green because it is affordable.
            Assert.Equal("[00FF00]300[-]", GameHost.Text("mUpdateSkillPanel/NeedMoney"));

            Send("mUpdateSkillPanel", "OnUpdateButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mUpdateSkillPanel/LevelLabel") == "Lv.4"));
            Assert.Equal("Lv.4", GameHost.Text("mSkillGroup/SkillList0/LvLabel"));
            Assert.Contains("140% attack damage.", GameHost.Text("mUpdateSkillPanel/DescribeLabe"));
            // The level costs 300 gold (15800 - 300 = 15500) and 3 of item 5001 (60 - 3 = 57).
            Assert.Equal(15500, Gold());
            Assert.Equal(57, BagData.GetItemCount(5001));
            // the hero list under the window still shows each hero on its own card
            Assert.Equal(cards, Cards());
        }
    }

    [Fact]
    public void RaisingTheQualityOfAFullyEquippedHeroShowsTheGainAndReturnsItems()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("MiddlePage/mGrid/001");
            Send(Info, "OnEquipmentButton");
            // UpdateQuality asks for confirmation first. The OK answer sends the request, and the
            // result panel appears on the reply, showing the health gain and the advance sprite.
            Send("mEquipmentGroup", "UpdateQuality");
            Assert.Equal("Raise this hero's quality?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));

            Send("DlgTipYesNo(Clone)", "OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("UpdateAttributeResultPanel(Clone)") != null));
            Assert.StartsWith("Health: 26103 + [00FF00]192.0[-]", GameHost.Text("UpdateAttributeResultPanel(Clone)/HeroIcon/AttributeList"));
            Assert.Equal("eff_advance", GameHost.Find("UpdateAttributeResultPanel(Clone)/TextSprite").GetComponent<UISprite>().spriteName);
            // Lyra's quality rises to 2, and items come back to the bag after the raise.
            Assert.Equal(2, Hero(1002).quality);
            Assert.Equal(100, Gold());
            Assert.Equal(62, BagData.GetItemCount(5001));
            Assert.Equal(83, BagData.GetItemCount(5006));
        }
    }

    [Fact]
    public void RaisingTheStarSpendsTheHerosShardsAndShowsTheGrowth()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("MiddlePage/mGrid/001");
            Send(Info, "OnStarButton");
            // 30 shards against the 20 needed shows green.
            Assert.Equal("[00FF00]30/20[-]", GameHost.Text("mStarMatGroup/mGrid/mUpdateStarItemPref(Clone)[0]/Count"));
            Send("mStarMatGroup", "OnUpdateStar");
            Send("DlgTipYesNo(Clone)", "OnClickOKButton");

            // The star result panel uses the upgrade sprite rather than the advance sprite of the
            // quality raise.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("UpdateAttributeResultPanel(Clone)") != null));
            Assert.Equal("eff_upgrade", GameHost.Find("UpdateAttributeResultPanel(Clone)/TextSprite").GetComponent<UISprite>().spriteName);
            Assert.StartsWith("Strength growth: 423.3 + [00FF00]0.7[-]", GameHost.Text("UpdateAttributeResultPanel(Clone)/HeroIcon/AttributeList"));
            Assert.Equal(2, Hero(1002).star);
            // The 20 spent leave 10 of the 30, now shown red against the 40 the next star needs.
            Assert.Equal("[FF0000]10/40[-]", GameHost.Text("mStarMatGroup/mGrid/mUpdateStarItemPref(Clone)[0]/Count"));
            Assert.Equal(12500, Gold());
            Assert.Equal(70, BagData.GetItemCount(5006));
        }
    }

    [Fact]
    public void TheAttributeSheetShowsTheHerosStats()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("MiddlePage/mGrid/000");
            Send(Info, "OnAttributeButton");
            Assert.Equal("Ragnar", GameHost.Text("AttributePanel(Clone)/NameLable"));
            Assert.Equal("Lv.25", GameHost.Text("AttributePanel(Clone)/LvLable"));
            Assert.Contains("northern warlord", GameHost.Text("AttributePanel(Clone)/Content"));
            string stats = GameHost.Text("AttributePanel(Clone)/AttributeLabel");
            Assert.Contains("Health[-]:          [FFFFFF]4525[-]", stats);
            Assert.Contains("Attack[-]:          [FFFFFF]107[-]", stats);
        }
    }

    [Fact]
    public void AnExpBookThatLiftsAHeroToLevelTenAnnouncesItsSecondSkill()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("NextPage/mGrid/000");
            Send(Info, "OnExpButton");
            // The exp book 20000270 shows x3 here, and one use leaves 2.
            Assert.Equal("x3", GameHost.Text("mUpExpGroup/Mat4/Count"));

            Send("mUpExpGroup", "useOneBook", "3");
            // The level reached opens a skill, so DlgSkillOpen shows that skill's name and text,
            // and the exp group shows level 11 of 41.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgSkillOpen(Clone)") != null));
            Assert.Equal("Level 11: a new skill opens!", GameHost.Text("DlgSkillOpen(Clone)/TitleLabel"));
            Assert.Equal("Frost Nova", GameHost.Text("DlgSkillOpen(Clone)/SkillName"));
            Assert.Equal("Freezes the enemies in front", GameHost.Text("DlgSkillOpen(Clone)/SkillDescrible"));
            Assert.Equal("Lv.11/41", GameHost.Text("mUpExpGroup/LevelLabel"));
            Assert.Equal(2, BagData.GetItemCount(20000270));
        }
    }

    [Fact]
    public void APlayerDetailWithAHigherLevelOpensTheTeamLevelUpNotice()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // the player reached level 12 elsewhere; the client still holds 11 until the refresh
            PlayerDetailData.getCurrent().level = 11;
            // After the refresh, the notice shows the old and new levels, the coins, diamonds and
            // energy gained, and what the new level opens.
            PlayerDetailData.refreshPlayerDetailData();

            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgTipTeamUpdate(Clone)") != null));
            Assert.Equal("Lv.11", GameHost.Text("DlgTipTeamUpdate(Clone)/BeforeLevel"));
            Assert.Equal("Lv.12", GameHost.Text("DlgTipTeamUpdate(Clone)/NowLevel"));
            Assert.Equal("500", GameHost.Text("DlgTipTeamUpdate(Clone)/GainCoin"));
            Assert.Equal("20", GameHost.Text("DlgTipTeamUpdate(Clone)/DiamondObj/GainDiamond"));
            Assert.Equal("30", GameHost.Text("DlgTipTeamUpdate(Clone)/GainEnergy"));
            Assert.Equal("New at this level: the shop and the altar.", GameHost.Text("DlgTipTeamUpdate(Clone)/DescribleLabel"));
        }
    }

    [Fact]
    public void TheSkillPanelRefusesALockedSkillTooLittleGoldTooFewShardsAndTooLowAHero()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("MiddlePage/mGrid/000");
            // Skill 3 stays locked until hero level 30, so the update is refused with a tip.
            Send("mSkillGroup/SkillList3", "OnSkillItemButton");
            Assert.Equal("Unlocks at hero level [FF0000]30[-].", GameHost.Text("mUpdateSkillPanel/BottomLabel"));
            Send("mUpdateSkillPanel", "OnUpdateButton");
            Assert.Equal("This skill is still locked.", GameHost.Tip());

            UIButton button = GameHost.Find("mUpdateSkillPanel/UpdateButton").GetComponent<UIButton>();
            // At 299 gold, one short of 300, the cost turns red, the button disables, and pressing
            // it anyway gives the gold tip. Gold is then put back to 15800.
            PlayerDetailData.getCurrent().gold = 299;
            Send("mSkillGroup/SkillList0", "OnSkillItemButton");
            Assert.Equal("[FF0000]300[-]", GameHost.Text("mUpdateSkillPanel/NeedMoney"));
            Assert.False(button.isEnabled);
            Send("mUpdateSkillPanel", "OnUpdateButton");
            Assert.Equal("Not enough gold.", GameHost.Tip());
            PlayerDetailData.getCurrent().gold = 15800;

            // Holding two of the three shards needed turns the count red and disables the button;
            // the bag is then reset to 60.
            Bag(5001, 2);
            Send("mSkillGroup/SkillList0", "OnSkillItemButton");
            Assert.Equal("[FF0000]2/3[-]", GameHost.Text("mUpdateSkillPanel/mMaterialItems0/NumLabel"));
            Assert.False(button.isEnabled);
            Bag(5001, 60);

            // the fourth level of the first skill needs hero level 10
            Hero(1001).heroLevel = 9;
            // At hero level 9 the next-level tip names 10 in red and the button stays off, while
            // level 10 enables it. OnSkillItemButton is sent again after each change so the panel
            // redraws.
            Send("mSkillGroup/SkillList0", "OnSkillItemButton");
            Assert.Equal("The next level needs hero level [FF0000]10[-].", GameHost.Text("mUpdateSkillPanel/NextUnlockLevelTips"));
            Assert.False(button.isEnabled);
            Hero(1001).heroLevel = 10;
            Send("mSkillGroup/SkillList0", "OnSkillItemButton");
            Assert.True(button.isEnabled);
        }
    }

    [Fact]
    public void TheQualityUpgradeNeedsAllSixPiecesFullStarsAtTheColourEndAndTheGold()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("MiddlePage/mGrid/001");
            Send(Info, "OnEquipmentButton");
            HeroCardUnitData lyra = HeroCardData.getHeroCardUnitData(1002);
            // Emptying slot 5 trips the six-piece check while every other need is met.
            lyra.equipBaseDataList[5].hasEquip = 0;
            Send("mEquipmentGroup", "UpdateQuality");
            Assert.Equal("Equip all six pieces first.", GameHost.Tip());
            lyra.equipBaseDataList[5].hasEquip = 1;

            // 12399 is one short of the 12400 needed.
            PlayerDetailData.getCurrent().gold = 12399;
            Send("mEquipmentGroup", "UpdateQuality");
            Assert.Equal("This needs [FF0000]12400[-] gold.", GameHost.Tip());

            // Gold is still 12399 here, yet the tips name the stars and the top quality. So those
            // two checks come before the gold check, and none of them opens the confirm dialog.
            lyra.heroBaseData.quality = 3;
            Send("mEquipmentGroup", "UpdateQuality");
            Assert.Equal("Raise the hero to three stars first.", GameHost.Tip());
            lyra.heroBaseData.quality = 9;
            Send("mEquipmentGroup", "UpdateQuality");
            Assert.Equal("The hero is at the highest quality.", GameHost.Tip());
            Assert.Null(GameHost.Find("DlgTipYesNo(Clone)"));
        }
    }

    [Fact]
    public void TheStarUpgradeNeedsQualityGoldAndShardsOfWhichSubstitutesCoverHalf()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("MiddlePage/mGrid/001");
            Send(Info, "OnStarButton");
            // Quality 0 blocks the star raise outright, while quality 1 lets the checks go on to
            // gold.
            Hero(1002).quality = 0;
            Send("mStarMatGroup", "OnUpdateStar");
            Assert.Equal("The hero's stars cannot go higher now.", GameHost.Tip());
            Hero(1002).quality = 1;

            // One gold short of 3000 gives the gold tip without a confirm dialog, and gold stays
            // at 2999 for the rest of the test.
            PlayerDetailData.getCurrent().gold = 2999;
            Send("mStarMatGroup", "OnUpdateStar");
            Assert.Equal("This needs [FF0000]3000[-] gold.", GameHost.Tip());
            Assert.Null(GameHost.Find("DlgTipYesNo(Clone)"));

            // 20 shards are needed, of which substitutes cover at most 10: 12 own + 10 will do, 9 + 10 will not
            UIButton button = GameHost.Find("mStarMatGroup/mUpdateStarButton").GetComponent<UIButton>();
            Bag(5002, 12);
            Bag(20000207, 10);
            Send(Info, "OnStarButton");
            Send(Info, "OnStarButton");
            // The button is enabled even at 2999 gold, so its state here follows the shards alone.
            Assert.True(button.isEnabled);
            Bag(5002, 9);
            Send(Info, "OnStarButton");
            Send(Info, "OnStarButton");
            Assert.False(button.isEnabled);
        }
    }

    [Fact]
    public void AnExpBookAnnouncesASkillOnlyOnceAndTheNoticeNeedsARise()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("NextPage/mGrid/000");
            Send(Info, "OnExpButton");
            // A second book is used after the first notice has closed.
            Send("mUpExpGroup", "useOneBook", "3");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgSkillOpen(Clone)") != null));
            Send("DlgSkillOpen(Clone)", "OnCloseButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgSkillOpen(Clone)") == null));

            Send("mUpExpGroup", "useOneBook", "3");
            // The second book is spent (2 - 1 = 1 left), yet no notice reappears for the skill
            // already announced.
            Assert.True(GameHost.RunUntil(() => BagData.GetItemCount(20000270) == 1));
            GameHost.Settle(1);
            Assert.Null(GameHost.Find("DlgSkillOpen(Clone)"));

            // a refresh at the level already held opens no notice
            PlayerDetailData.refreshPlayerDetailData();
            // The one-second settle gives a notice time to appear before its absence is checked.
            GameHost.Settle(1);
            Assert.Null(GameHost.Find("DlgTipTeamUpdate(Clone)"));
        }
    }
}
