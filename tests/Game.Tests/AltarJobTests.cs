/*
 * Drives the altar's draws end to end: each test opens the altar from the world map by function ID
 * 1. It starts draws by sending UI messages or calling clickGroup, then polls with RunUntil until
 * result objects appear. It then checks labels, sprites, positions and the player's gold and gems.
 * Group and Icon build the object paths the checks read, and OpenAltar waits until the panel shows
 * its first free button. Draw and PlayResults walk the result panel through its hero cards to the
 * over button, and some tests write AltarData fields directly, then send OnFocusIn so the panel
 * rereads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The altar draws, run from the world map against the server stand-in.</summary>
public class AltarJobTests
{
    /// <summary>
    /// All paths below start from these two names; Result lies inside Panel, so the result panel is
    /// looked up under the altar panel.
    /// </summary>
    const string Panel = "AltarPanel(Clone)";
    const string Result = "AltarPanel(Clone)/AltarResultPanel(Clone)";

    /// <summary>
    /// Group(2, "LuckLabel") gives "AltarPanel(Clone)/AltarGroupList2/LuckLabel", and with no label
    /// it names the group itself, which receives OnUseButton; Icon(101, "NameLabel") likewise gives
    /// ".../mGrid/101/NameLabel", the grid child named 101.
    /// </summary>
    static string Group(int i, string label = null) { return Panel + "/AltarGroupList" + i + (label == null ? "" : "/" + label); }
    static string Icon(int name, string label = null) { return Result + "/mGrid/" + name + (label == null ? "" : "/" + label); }

    /// <summary>
    /// The checks that follow start only once group 0's button reads "Free", so they see a filled
    /// panel; if RunUntil reports false, Assert.True fails the test here.
    /// </summary>
    static void OpenAltar()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 1);
        Assert.True(GameHost.RunUntil(() => GameHost.Text(Group(0, "ButtonLabel")) == "Free"));
    }

    /// <summary>Draws at the altar group and waits for the results, confirming each hero as the player does.</summary>
    static void Draw(int group)
    {
        GameHost.Find(Group(group)).SendMessage("OnUseButton");
        PlayResults();
    }

    /// <summary>
    /// Expects exactly two hero cards per draw: each pass waits for HeroOkButton and closes that
    /// card, and the wait for overButton then marks the end of the results; a draw with another
    /// number of heroes fails one of these Assert.True waits.
    /// </summary>
    static void PlayResults()
    {
        for (int hero = 0; hero < 2; hero++)
        {
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Result + "/HeroOkButton") != null));
            GameHost.Find(Result).SendMessage("CloseHeroCard");
        }
        Assert.True(GameHost.RunUntil(() => GameHost.Find(Result + "/overButton") != null));
    }

    [Fact]
    public void TheAltarShowsItsCostsAndFreeTimes()
    {
        using (new GameHost())
        {
            OpenAltar();
            // Costs by group 0 to 3: two gold draws (1000 single, 9000 ten), then two gem draws
            // (28 single, 250 ten), matching the "Draw ten" button labels of groups 1 and 3 below.
            Assert.Equal(new[] { "1000", "9000", "28", "250" }, Enumerable.Range(0, 4).Select(i => GameHost.Text(Group(i, "MoneyNum"))));
            Assert.Equal(new[] { "gold", "gold", "diamond", "diamond" }, Enumerable.Range(0, 4).Select(i => GameHost.Find(Group(i, "MoneyType")).GetComponent<UISprite>().spriteName));
            Assert.Equal("Draw ten heroes or items with gems; one hero is sure.", GameHost.Text(Group(3, "IntroduceLabel")));
            // The groups are read in the order 2, 1, 3; group 0 is left out because OpenAltar has
            // already required it to read "Free".
            Assert.Equal(new[] { "Draw", "Draw ten", "Draw ten" }, new[] { 2, 1, 3 }.Select(i => GameHost.Text(Group(i, "ButtonLabel"))));
            Assert.Equal(new[] { "30/100", "2/10" }, new[] { 2, 3 }.Select(i => GameHost.Text(Group(i, "LuckLabel"))));
            Assert.Equal("Free draws: 4/5", GameHost.Text(Panel + "/CoinFreeLabel"));
            // The gem draw's free timer is running, so its label holds NGUI colour markup and a
            // time starting at 01 instead of a free count.
            Assert.StartsWith("Free in [FF0000]01:", GameHost.Text(Panel + "/DiamondFreeLabel"));
        }
    }

    [Fact]
    public void AFreeGoldDrawShowsTheItemsAndHeroesDrawnOneByOne()
    {
        using (new GameHost())
        {
            OpenAltar();
            // Kept so the end of the test can check with NotSame that the draw replaced the hero
            // list object.
            HeroCardData heroes = DataManager.Instance.getData<HeroCardData>();
            // Sent by hand rather than through Draw, because each hero card is checked before it
            // is closed.
            GameHost.Find(Group(0)).SendMessage("OnUseButton");

            Assert.True(GameHost.RunUntil(() => GameHost.Find(Result + "/HeroOkButton") != null));
            // Grid icons are named from 100 in the order drawn: 100 the potion, 101 Oskar, 102
            // Torvin, 103 the skill book; the potion is there before any card closes, each hero's
            // icon only after its card.
            Assert.Equal(new[] { "Hero Potion", "x2" }, new[] { "NameLabel", "CountLabel" }.Select(l => GameHost.Text(Icon(100, l))));
            Assert.Equal("Oskar", GameHost.Text(Result + "/HeroNameLabel"));
            GameHost.Find(Result).SendMessage("CloseHeroCard");
            Assert.Equal("Oskar", GameHost.Text(Icon(101, "NameLabel")));

            // Torvin is owned already: the server turned him into soul stones, which his card lists
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Result + "/HeroOkButton") != null));
            Assert.Equal("Torvin", GameHost.Text(Result + "/HeroNameLabel"));
            Assert.Equal("[00FF00]Torvin's soul stone x10\n[-]", GameHost.Text(Result + "/mAltarHeroCard/Label"));
            GameHost.Find(Result).SendMessage("CloseHeroCard");
            // Only the converted hero's icon carries ResoulveTag: 102, Torvin, has it, while 101,
            // Oskar, does not.
            Assert.NotNull(GameHost.Find(Icon(102, "ResoulveTag")));
            Assert.Null(GameHost.Find(Icon(101, "ResoulveTag")));

            Assert.True(GameHost.RunUntil(() => GameHost.Find(Result + "/overButton") != null));
            Assert.Equal("Skill Book", GameHost.Text(Icon(103, "NameLabel")));
            Assert.Equal(new[] { "6800", "292" }, new[] { "labelGold", "labelGem" }.Select(l => GameHost.Text("PlayerInformation/" + l)));
            // the hero the player lacked is in the handbook, and the hero list was asked for again
            Assert.True(ViewHandBookData.BContainHero(1007));
            Assert.NotSame(heroes, DataManager.Instance.getData<HeroCardData>());

            // Closing the results brings the gold group back to "Draw", and its free label turns
            // from a count into a red countdown starting at 00:09.
            GameHost.Find(Result).SendMessage("OnOKButton");
            Assert.Null(GameHost.Find(Result));
            Assert.Equal("Draw", GameHost.Text(Group(0, "ButtonLabel")));
            Assert.StartsWith("Free in [FF0000]00:09:", GameHost.Text(Panel + "/CoinFreeLabel"));
        }
    }

    [Fact]
    public void TenDrawsWithGoldAndGemsAndASingleGemDrawAgain()
    {
        using (new GameHost())
        {
            OpenAltar();
            Draw(1);
            // After the gold ten draw the result panel repeats the 9000 price and offers "Draw 10
            // again"; its title sits at (-360, -130) and the first icon tweens to (-490, -270),
            // unlike the single draw below with (0, 200) and zero.
            Assert.Equal("9000", GameHost.Text(Result + "/MoneyLabel"));
            Assert.Equal("Draw 10 again", GameHost.Text(Result + "/ButtonLabel"));
            Assert.Equal(new Vector3(-360f, -130f, 0f), GameHost.Find(Result + "/mTitleObj").transform.localPosition);
            Assert.Equal(new Vector3(-490f, -270f, 0f), GameHost.Find(Icon(100)).GetComponent<AltarItemIcon>().mTweenPosition.to);
            Assert.Equal("6800", GameHost.Text("PlayerInformation/labelGold"));
            GameHost.Find(Result).SendMessage("OnOKButton");

            Draw(3);
            Assert.Equal("diamond", GameHost.Find(Result + "/MoneyType").GetComponent<UISprite>().spriteName);
            Assert.Equal("250", GameHost.Text(Result + "/MoneyLabel"));
            // The grid is expected to hold four icons both after this gem ten draw and after the
            // single gem draw below.
            Assert.Equal(4, GameHost.Find(Result + "/mGrid").transform.childCount);
            GameHost.Find(Result).SendMessage("OnOKButton");

            // clickGroup("3") is followed by the single-draw result ("Draw again"), while Draw(3),
            // which sends OnUseButton to Group(3), gave the 250-gem ten draw.
            GameHost.Find(Panel).GetComponent<AltarPanel>().clickGroup("3");
            PlayResults();
            Assert.Equal("Draw again", GameHost.Text(Result + "/ButtonLabel"));
            Assert.Equal(new Vector3(0f, 200f, 0f), GameHost.Find(Result + "/mTitleObj").transform.localPosition);
            Assert.Equal(Vector3.zero, GameHost.Find(Icon(100)).GetComponent<AltarItemIcon>().mTweenPosition.to);
            Assert.Equal(4, GameHost.Find(Result + "/mGrid").transform.childCount);

            // OnAgainButton draws again from the result panel itself without going back to the
            // altar; its hero cards are walked through in the same way.
            GameHost.Find(Result).SendMessage("OnAgainButton");
            PlayResults();
            Assert.Equal("292", GameHost.Text("PlayerInformation/labelGem"));
        }
    }

    [Fact]
    public void TooLittleGoldForTenDrawsOffersToBuyGoldAndDrawsNothing()
    {
        using (new GameHost())
        {
            OpenAltar();
            // Gold is set to 8999, one short of the ten draw's 9000, so the button opens
            // BuyCoinPanel instead of sending a draw: no DlgTipWait appears, and a second of
            // settling still brings no result panel.
            ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, 8999L);
            GameHost.Find(Group(1)).SendMessage("OnUseButton");
            Assert.NotNull(GameHost.Find("BuyCoinPanel(Clone)"));
            Assert.Null(GameHost.Find("DlgTipWait(Clone)"));
            GameHost.Settle(1);
            Assert.Null(GameHost.Find(Result));
        }
    }

    /// <summary>
    /// A free draw asks no money; a paid one needs the altar's price, whether the gold draw is paid for its
    /// running timer or for its used-up free draws; the gem draw is free once its timer runs out. The buttons
    /// and the altar tip follow the free draws.
    /// </summary>
    [Fact]
    public void OnlyAPaidDrawChecksTheMoneyAndTheButtonsFollowTheFreeDraws()
    {
        using (new GameHost())
        {
            OpenAltar();
            AltarPanel panel = GameHost.Find(Panel).GetComponent<AltarPanel>();
            // With no gold at all this click still sends a draw, as DlgTipWait shows, since the
            // altar still offered a free gold draw.
            ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, 0L);
            panel.clickGroup("1");
            Assert.NotNull(GameHost.Find("DlgTipWait(Clone)"));
            PlayResults();
            GameHost.Find(Result).SendMessage("OnOKButton");

            // The test writes straight into this object to set timers and counts, and then sends
            // OnFocusIn so the buttons show the change.
            AltarData altar = OpenAltarData.getCurrent().AltarData;
            ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, 0L);
            ResourceData.UpdatePlayerResource(PlayerAttributeType.Diamond, 0L);
            // The free draw just used has started the gold timer, so this click is paid, and with
            // both currencies at zero it opens BuyCoinPanel without sending.
            panel.clickGroup("1");
            Assert.NotNull(GameHost.Find("BuyCoinPanel(Clone)"));
            Assert.Null(GameHost.Find("DlgTipWait(Clone)"));
            // Closed so that the next NotNull check sees a newly opened BuyCoinPanel and not this
            // one.
            UIWindowManager.Instance.CloseWindow(WindowID.BuyCoinPanel);
            // The timer is cleared but no free draws are left, so the draw is still paid and still
            // blocked.
            altar.goldFreeTime = 0;
            altar.goldFreeCount = 0;
            panel.clickGroup("1");
            Assert.NotNull(GameHost.Find("BuyCoinPanel(Clone)"));
            Assert.Null(GameHost.Find("DlgTipWait(Clone)"));
            // The single gem draw, paid while its timer runs, sends nothing with zero gems either.
            panel.clickGroup("3");
            Assert.Null(GameHost.Find("DlgTipWait(Clone)"));

            // the focus comes back: the buttons show the free draws the data holds now
            altar.diamondFreeTime = 0;
            // Gold reads "Draw" because its free count is zero; gems read "Free" because their
            // timer is zero.
            panel.SendMessage("OnFocusIn");
            Assert.Equal(new[] { "Draw", "Free" }, new[] { 0, 2 }.Select(i => GameHost.Text(Group(i, "ButtonLabel"))));
            // The free-draw labels are read after 0.2 s of settling, while the button labels above
            // were right straight after OnFocusIn.
            GameHost.Settle(0.2);
            Assert.Equal(new[] { "No free draws left today", "Free draws: 1/1" }, new[] { "CoinFreeLabel", "DiamondFreeLabel" }.Select(l => GameHost.Text(Panel + "/" + l)));
            Assert.True(OpenAltarData.bShowTips());
            altar.diamondFreeTime = 2500;
            // A running gem timer with bDiamondFirst set gives group 2 the "First draw" label and
            // an EffectSprite and turns the altar tip off; with the timer at zero just before, the
            // tip was on.
            altar.bDiamondFirst = true;
            panel.SendMessage("OnFocusIn");
            Assert.Equal("First draw", GameHost.Text(Group(2, "ButtonLabel")));
            Assert.NotNull(GameHost.Find(Group(2, "EffectSprite")));
            Assert.False(OpenAltarData.bShowTips());

            // Clearing the gem timer makes the click free again, so the draw is sent despite zero
            // gems.
            altar.diamondFreeTime = 0;
            panel.clickGroup("3");
            Assert.NotNull(GameHost.Find("DlgTipWait(Clone)"));
        }
    }

    /// <summary>The free times count down a second a tick, stop at nought and then the altar tip shows.</summary>
    [Fact]
    public void TheFreeTimesCountDownToNought()
    {
        using (new GameHost())
        {
            OpenAltar();
            AltarData altar = OpenAltarData.getCurrent().AltarData;
            // Gold starts lower than gems, so by the time the gem timer reaches zero the gold
            // timer has already ended, and the check shows it stopped at zero instead of going
            // below.
            altar.goldFreeTime = 1500;
            altar.diamondFreeTime = 2500;
            Assert.False(OpenAltarData.bShowTips());
            Assert.True(GameHost.RunUntil(() => altar.diamondFreeTime == 0));
            Assert.Equal(0, altar.goldFreeTime);
            Assert.True(OpenAltarData.bShowTips());
            // Once the gold timer ends, its label shows the free count again, the same 4/5 as when
            // the altar opened.
            Assert.Equal("Free draws: 4/5", GameHost.Text(Panel + "/CoinFreeLabel"));
        }
    }
}
