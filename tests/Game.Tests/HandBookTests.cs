/*
 * Drives the hero handbook through its UI by sending messages to objects found by path, then
 * checks labels and game data. Each test opens a fresh GameHost in a using block, reaches the
 * world map, and opens the handbook list either through the hero list or by function 19. OpenHero
 * then opens one hero's info panel from the list. The panels and list items are reached through
 * the shared path constants and Item, so those names are defined in one place.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hero handbook and summoning a hero from soul stones, run from the world map against the server stand-in.</summary>
public class HandBookTests
{
    const string List = "HandBookListPanel(Clone)";
    const string Info = "HandBookInfoPanel(Clone)";

    /// <summary>
    /// Builds the path of the i-th HandBookItem clone under the list's mGrid; callers append
    /// NameLabel, StateLabel or DebrisLabe to it.
    /// </summary>
    static string Item(int i) { return List + "/mGrid/HandBookItem(Clone)[" + i + "]"; }

    /// <summary>Where the list shows this hero (the world map's red points sort the heroes that can be summoned first).</summary>
    static int IndexOf(string hero) { return Enumerable.Range(0, 7).First(i => GameHost.Text(Item(i) + "/NameLabel") == hero); }

    /// <summary>
    /// Clicks a list item and settles 0.2 before returning, so the info panel exists when the
    /// caller reads paths under Info.
    /// </summary>
    static void OpenHero(int listIndex)
    {
        GameHost.Find(Item(listIndex)).SendMessage("OnClickItem");
        GameHost.Settle(0.2);
    }

    [Fact]
    public void TheHandBookListsEveryHeroFiltersTheUnownedAndShowsOne()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // Function 0 opens the hero list, and its handbook button is the way to the list here;
            // the other tests open the list with function 19.
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 0);
            GameHost.Find("HeroListPanel(Clone)").SendMessage("OnHandBookButton");
            // the hero list's handbook tip sorted the heroes: the one that can be summoned first, then by rarity
            Assert.Equal(new[] { "Oskar", "Sela", "Torvin", "Lyra", "Mira", "Ragnar", "Kade" }, Enumerable.Range(0, 7).Select(i => GameHost.Text(Item(i) + "/NameLabel")));
            // Oskar holds 40 soul stones against the 30 he needs, which puts him at the head of
            // the sort.
            Assert.Equal("40/30", GameHost.Text(Item(0) + "/DebrisLabe"));
            Assert.Equal("Owned", GameHost.Text(Item(1) + "/StateLabel"));
            Assert.Equal(new[] { "1", "2", "4", "6" }, new[] { "PurpleCount", "BlueCount", "GreenCount", "WhiteCount" }.Select(l => GameHost.Text(List + "/" + l)));

            // The click flips the toggle and the message runs the list's filter. Afterwards only
            // Oskar, the one unowned hero, remains, so there is no second item with a NameLabel.
            UICamera.Click(GameHost.Find("OnlyUnGainToggle"));
            GameHost.Find(List).SendMessage("OnOnlyShowUnGain");
            Assert.Equal("Oskar", GameHost.Text(Item(0) + "/NameLabel"));
            Assert.Null(GameHost.Find(Item(1) + "/NameLabel"));

            OpenHero(0);
            Assert.Equal("Oskar", GameHost.Text(Info + "/NameLabel"));
            // Green tags mark a count that meets its need: 40 of 30 stones and 15800 of 2000 gold.
            Assert.Equal("[00FF00]40/30[-]", GameHost.Text(Info + "/HeroStoneCount"));
            Assert.Equal("[00FF00]15800/2000[-]", GameHost.Text(Info + "/NeedMoney"));
            // Pressing the first skill group shows that skill's name under SkillGroup0.
            GameHost.Find("SkillGroup0").SendMessage("OnPressEvent");
            Assert.Equal("Shield Wall", GameHost.Text("SkillGroup0/SkillName"));
        }
    }

    [Fact]
    public void OskarIsSummonedFromHisSoulStonesAndJoinsTheHeroList()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // Function 19 opens the handbook list straight from the world map. IndexOf finds Oskar
            // wherever the sort put him.
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 19);
            OpenHero(IndexOf("Oskar"));
            GameHost.Find(Info).SendMessage("OnComposeButton");
            // The summon reply arrives later, so the test waits for the success tip before it
            // reads any state.
            Assert.True(GameHost.RunUntil(() => GameHost.Tip() == "Hero summoned!"));

            // Gold falls by the 2000 shown as the need (15800 - 2000 = 13800). The stones fall by
            // 30 (40 - 30 = 10), and the count turns red because 10 is below 30.
            Assert.Equal("13800", GameHost.Text("PlayerInformation/labelGold"));
            Assert.Equal(new[] { 10, 1 }, new[] { 5007, 20000211 }.Select(BagData.GetItemCount));
            Assert.Equal("[FF0000]10/30[-]", GameHost.Text(Info + "/HeroStoneCount"));
            // Once the hero is owned, the info panel offers ViewButton in place of ComposeButton,
            // and the handbook records hero 1007.
            Assert.NotNull(GameHost.Find(Info + "/ViewButton"));
            Assert.Null(GameHost.Find(Info + "/ComposeButton"));
            Assert.True(ViewHandBookData.BContainHero(1007));

            GameHost.Find(Info).SendMessage("OnCloseButton");
            GameHost.Find(List).SendMessage("OnCloseButton");
            // Both panels are closed and the hero list is opened again, so its list is rebuilt
            // with the new hero, 1007, in last place.
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 0);
            HeroListPanel heroes = GameHost.Find("HeroListPanel(Clone)").GetComponent<HeroListPanel>();
            Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1005, 1006, 1007 }, heroes.GetShowHeroList().Select(c => c.heroBaseData.heroId));
        }
    }

    /// <summary>
    /// A hero neither owned nor in the handbook is summoned at the white tier only, and only with enough of
    /// his own soul stones, of the summon item and of gold; the hero list's handbook tip follows the same check.
    /// </summary>
    [Fact]
    public void AnUnknownHeroIsSummonedAtTheWhiteTierOnlyWithEnoughStonesAndGold()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 19);
            OpenHero(IndexOf("Oskar"));
            HandBookInfoPanel panel = GameHost.Find(Info).GetComponent<HandBookInfoPanel>();
            // At the white tier, 40 stones and 15800 gold meet every need. So compose is enabled,
            // ColorTips0 shows and the hero list's handbook tip is on.
            Assert.True(panel.ComposeButton.isEnabled);
            Assert.NotNull(GameHost.Find(Info + "/ColorTips0"));
            Assert.True(ViewHandBookData.BShowHandBookTips());

            // The green tab needs 60 stones and 20000 gold, and both counts show red. With no
            // first summon, the tier has no compose button, only the unlock hint.
            UICamera.Click(GameHost.Find("HeroIconTable/tabs1"));
            Assert.Equal("Summon a green hero", GameHost.Text(Info + "/ComposeTitleLabel"));
            Assert.Equal("Summon this hero once to unlock this tier.", GameHost.Text(Info + "/BottomLabel"));
            Assert.Null(GameHost.Find(Info + "/ComposeButton"));
            Assert.Equal("[FF0000]40/60[-]", GameHost.Text(Info + "/HeroStoneCount"));
            Assert.Equal("[FF0000]15800/20000[-]", GameHost.Text(Info + "/NeedMoney"));
            UICamera.Click(GameHost.Find("HeroIconTable/tabs0"));

            // Taking 20 stones leaves 20 of 30. ChooseHeroIcon(0) reselects the white tier so the
            // panel reads the bag again, and both the button and the first-summon check turn
            // false.
            BagData.RemoveItem(new BagItemData { itemId = 5007, itemCount = 20 });
            panel.ChooseHeroIcon(0);
            Assert.Equal("[FF0000]20/30[-]", GameHost.Text(Info + "/HeroStoneCount"));
            Assert.False(panel.ComposeButton.isEnabled);
            Assert.False(ViewHandBookData.BSatifyFirstCall(1007));

            // The stones are restored to 40, so gold is now the only shortfall. 1500 of 2000 keeps
            // compose disabled and turns the hero list's tip off.
            BagData.AddItem(new BagItemData { itemId = 5007, itemCount = 20 });
            ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, 1500L);
            panel.ChooseHeroIcon(0);
            Assert.Equal("[FF0000]1500/2000[-]", GameHost.Text(Info + "/NeedMoney"));
            Assert.False(panel.ComposeButton.isEnabled);
            Assert.False(ViewHandBookData.BShowHandBookTips());
        }
    }

    /// <summary>
    /// A hero in the handbook but not owned shows as summoned before and may be summoned again up to the
    /// colour it was first summoned at; the rarity tabs run from the highest rarity down.
    /// </summary>
    [Fact]
    public void AHeroSummonedBeforeOpensTheTiersUpToItsColourAndTheTabsFilterByRarity()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // Removing card 1002 leaves Lyra known to the handbook but unowned, which is the state
            // this test needs.
            HeroCardData.RemoveHeroCard(1002);
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 19);
            int lyra = IndexOf("Lyra");
            Assert.Equal("Summoned before", GameHost.Text(Item(lyra) + "/StateLabel"));
            Assert.NotNull(GameHost.Find(Item(lyra) + "/TipsSprite"));

            OpenHero(lyra);
            Assert.Equal("Lyra", GameHost.Text(Info + "/NameLabel"));
            // Group 1 has no mask and group 2 has one, so tier 1 is open to Lyra and tier 2 is
            // not. On tab 1 she gets a compose button and no unlock hint.
            Assert.Null(GameHost.Find(Info + "/HeroIconGroup1/MaskSprite"));
            Assert.NotNull(GameHost.Find(Info + "/HeroIconGroup2/MaskSprite"));
            UICamera.Click(GameHost.Find("HeroIconTable/tabs1"));
            Assert.NotNull(GameHost.Find(Info + "/ComposeButton"));
            Assert.Null(GameHost.Find(Info + "/BottomLabel"));
            GameHost.Find(Info).SendMessage("OnCloseButton");
            GameHost.Settle(0.2);

            // The rarity tabs filter the list: tab 1 leaves only Sela, and tab 3 leaves Lyra and
            // Mira. Adding the unowned filter to tab 3 leaves Lyra alone.
            UICamera.Click(GameHost.Find("TableView/tabs1"));
            Assert.Equal("Sela", GameHost.Text(Item(0) + "/NameLabel"));
            Assert.Null(GameHost.Find(Item(1) + "/NameLabel"));
            UICamera.Click(GameHost.Find("TableView/tabs3"));
            Assert.Equal(new[] { "Lyra", "Mira" }, Enumerable.Range(0, 2).Select(i => GameHost.Text(Item(i) + "/NameLabel")));
            UICamera.Click(GameHost.Find("OnlyUnGainToggle"));
            GameHost.Find(List).SendMessage("OnOnlyShowUnGain");
            Assert.Equal("Lyra", GameHost.Text(Item(0) + "/NameLabel"));
            Assert.Null(GameHost.Find(Item(1) + "/NameLabel"));
        }
    }
}
