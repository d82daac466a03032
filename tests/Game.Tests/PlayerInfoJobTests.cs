/*
 * Exercises the player information window opened from the world map and the dialogs reached from
 * it, plus several other world-map panels and rewards. Tests enter the world map with
 * GameHost.EnterWorldMap and open windows either by sending messages to scene objects or by
 * calling UIWindowManager.OpenWindow directly. Widgets are found by slash-separated paths under
 * the clone names held in the constants. Server effects are checked both through the UI and
 * through host.Server.Log. Some tests call a data handler's handleData with a JSON reply, which
 * drives the reply path without sending a request.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The player information window and what opens from it, run from the world map against the server stand-in.</summary>
public class PlayerInfoJobTests
{
    /// <summary>
    /// Object paths are built from the clone's name, so each sub-panel's path starts with Info.
    /// </summary>
    const string Info = "PlayerInfoPanel(Clone)";
    const string Name = Info + "/mChangeNamePanel";
    const string Code = Info + "/mInputCodePanel";
    const string Icons = Info + "/mChangeIconPanel";
    const string YesNo = "DlgTipYesNo(Clone)";

    /// <summary>
    /// This is the shared entry for tests that need the window: the world map, then function 22,
    /// then a wait for the clone. The 0.2 settle lets its contents fill before they are read.
    /// </summary>
    static void OpenInfo()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 22);
        Assert.True(GameHost.RunUntil(() => GameHost.Find(Info) != null));
        GameHost.Settle(0.2);
    }

    [Fact]
    public void TheWindowShowsThePlayersDetails()
    {
        using (new GameHost())
        {
            OpenInfo();
            // The label names match the panel's fields as spelled, including LevelSliderLabe; the
            // slider's 0.4 below is the ratio 40/100.
            Assert.Equal(new[] { "alice", "12", "40/100", "Switch account" },
                new[] { "NameLabel", "TeamLevel", "LevelSliderLabe", "accountCenterLabel" }.Select(l => GameHost.Text(Info + "/" + l)));
            // The slider value is compared to 3 decimal places.
            Assert.Equal(0.4f, GameHost.Find(Info + "/LevelSlider").GetComponent<UISlider>().value, 3);
            // function 29 (the code entry) is open, so its button shows and the placeholder does not
            Assert.NotNull(GameHost.Find(Info + "/hasCode"));
            Assert.Null(GameHost.Find(Info + "/hasNoCode"));
        }
    }

    [Fact]
    public void TheFirstRenameIsFreeAndTheNextAsksForGems()
    {
        using (GameHost host = new GameHost())
        {
            OpenInfo();
            // The rename panel opens filled with the current name and shows the free marker while
            // nameChangeCount is 0.
            GameHost.Find(Info).SendMessage("ModifyNameButton");
            Assert.Equal("alice", GameHost.Find(Name + "/NameInput").GetComponent<UIInput>().value);
            Assert.NotNull(GameHost.Find(Name + "/FreeObject"));
            GameHost.Type(Name + "/NameInput", "Bob");
            GameHost.Find(Name).SendMessage("OnOKButton");
            // The free change has its own confirm text, and the request goes out only after OK in
            // the yes/no dialog.
            Assert.Equal("The first name change is free. Change your name?", GameHost.Text(YesNo + "/ContentLabel"));
            GameHost.Find(YesNo).SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Info + "/NameLabel") == "Bob"));
            // The new name reaches the world map's player panel as well as the window, and the
            // change count goes from 0 to 1.
            Assert.Equal("Bob", GameHost.Text("PlayerInformation/labelName"));
            Assert.Equal(1, PlayerDetailData.getCurrent().nameChangeCount);

            // the second change costs 500 gems and the player holds 320: a recharge is offered, nothing is sent
            GameHost.Find(Info).SendMessage("ModifyNameButton");
            // With the count at 1, the cost marker replaces the free one.
            Assert.NotNull(GameHost.Find(Name + "/CostObject"));
            GameHost.Type(Name + "/NameInput", "Carl");
            GameHost.Find(Name).SendMessage("OnOKButton");
            GameHost.Settle(0.2);
            Assert.Equal("Not enough gems", GameHost.Text(YesNo + "/TitleLabel"));
            GameHost.Find(YesNo).SendMessage("OnClickCancelButton");
            GameHost.Settle(0.5);
            // The log holds a single "1002", from the first rename; cancelling the gems dialog
            // leaves the name at Bob.
            Assert.Single(host.Server.Log, c => c == "1002");
            Assert.Equal("Bob", PlayerDetailData.getCurrent().playerName);
        }
    }

    [Fact]
    public void ATakenOrEmptyNameShowsTheServersTipAndKeepsTheName()
    {
        using (new GameHost())
        {
            OpenInfo();
            // The handler is fed a reply with a nonzero codeState directly, so no request is sent,
            // and its errorInfo becomes the tip text unchanged.
            new PlayerChangeNameDataHandle().handleData("{\"cmd\":1002,\"codeState\":12,\"errorInfo\":\"This name is taken.\"}");
            GameHost.Settle(0.2);
            Assert.Equal("This name is taken.", GameHost.Tip());
            Assert.Equal("alice", PlayerDetailData.getCurrent().playerName);
            // A failed reply moves neither the name nor the change count.
            Assert.Equal(0, PlayerDetailData.getCurrent().nameChangeCount);
        }
    }

    [Fact]
    public void TheRandomNameJoinsAFirstAndASecondPart()
    {
        using (new GameHost())
        {
            OpenInfo();
            GameHost.Find(Info).SendMessage("ModifyNameButton");
            // Eight presses sample the generator, and every result must be one of the four joins
            // of two first parts and two second parts.
            for (int i = 0; i < 8; i++)
            {
                GameHost.Find(Name).SendMessage("OnRandomButton");
                string name = GameHost.Find(Name + "/NameInput").GetComponent<UIInput>().value;
                Assert.Contains(name, new[] { "SwiftWolf", "SwiftHawk", "BraveWolf", "BraveHawk" });
            }
        }
    }

    [Fact]
    public void TheIconIsChosenAmongTheGoldHeroes()
    {
        using (GameHost host = new GameHost())
        {
            OpenInfo();
            // confirming with nothing picked only closes the window
            GameHost.Find(Info).SendMessage("ModifyIconButton");
            // The settle lets the icon panel build before RequestIcon is sent.
            GameHost.Settle(0.2);
            GameHost.Find(Icons).SendMessage("RequestIcon");
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Icons) == null));

            GameHost.Find(Info).SendMessage("ModifyIconButton");
            GameHost.Settle(0.2);
            PlayerIcon[] icons = GameHost.Find(Icons).GetComponentsInChildren<PlayerIcon>();
            // Only heroes 1005 and 1006 are offered, in that order, and the second one is picked.
            Assert.Equal(new[] { 1005, 1006 }, icons.Select(i => i.mAvatarId));
            icons[1].OnIconButton();
            GameHost.Find(Icons).SendMessage("RequestIcon");
            // The stored icon is the avatar id prefixed with "hero", and the panel closes after
            // the reply.
            Assert.True(GameHost.RunUntil(() => PlayerDetailData.getCurrent().playerIcon == "hero1006"));
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Icons) == null));
            // The log holds a single "1003", so the earlier empty confirm sent nothing.
            Assert.Single(host.Server.Log, c => c == "1003");
        }
    }

    [Fact]
    public void ACDKeyIsRedeemedAndAnEmptyOneShowsATip()
    {
        using (GameHost host = new GameHost())
        {
            OpenInfo();
            GameHost.Find(Info).SendMessage("OnCodeButton");
            // An empty code is caught locally: the tip shows and no "9000" reaches the log.
            GameHost.Find(Code).SendMessage("OnOKButton");
            Assert.Equal("Please enter a code.", GameHost.Tip());
            Assert.DoesNotContain("9000", host.Server.Log);

            GameHost.Type(Code + "/mInput", "GIFT2026");
            GameHost.Find(Code).SendMessage("OnOKButton");
            // The reward dialog shows one JumpItem per reward, indexed in brackets: the second one
            // has a count of 5 and the first shows 1000 gold.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgGetReward(Clone)") != null));
            Assert.True(GameHost.RunUntil(() => GameHost.Text("JumpItem(Clone)[1]/container/mRewardItemPref(Clone)/CountLabel") == "5"));
            Assert.Equal(new[] { "gold", "1000" }, new[] { "NameLabel", "CountLabel" }.Select(l => GameHost.Text("JumpItem(Clone)[0]/container/mRewardItemPref(Clone)/" + l)));
            // The reply's effects then show in the HUD gold and in the bag's count of item 5001.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelGold") == "14800"));
            Assert.True(GameHost.RunUntil(() => BagData.GetItemCount(5001) > 0));
        }
    }

    [Fact]
    public void SoundIsSwitchedAndANewLanguageRestartsAtLogin()
    {
        using (new GameHost())
        {
            OpenInfo();
            GameHost.Find(Info).SendMessage("OnSetButton");
            const string Set = "SettingPanel(Clone)";
            // Music starts on; one press each on music and sound turns both toggles off, and
            // SoundManager then reports music off.
            Assert.True(GameHost.Find(Set + "/MusicToggle").GetComponent<UIToggle>().value);
            GameHost.Find(Set).SendMessage("OnMusicButton");
            GameHost.Find(Set).SendMessage("OnSoundButton");
            Assert.False(GameHost.Find(Set + "/MusicToggle").GetComponent<UIToggle>().value);
            Assert.False(GameHost.Find(Set + "/SoundToggle").GetComponent<UIToggle>().value);
            Assert.False(Singleton<SoundManager>.Instance.isMusicOn());

            // the language in use only shows the tip
            GameCore.singleTon().mCurrentLanguage = LanguageType.Chinese;
            // Choosing the language already in use shows the tip and opens no yes/no dialog.
            GameHost.Find(Set).SendMessage("OnSetChinese");
            Assert.Equal("The language is set.", GameHost.Tip());
            Assert.Null(GameHost.Find(YesNo));

            GameHost.Find(Set).SendMessage("OnSetEnglish");
            // Another language gets the restart notice. After OK the game is back at the register
            // panel, the world UI is gone, and PlayerPrefs stores English as an int under the
            // GameLanguage key.
            Assert.Equal("The language is set.The game restarts now.", GameHost.Text(YesNo + "/ContentLabel"));
            GameHost.Find(YesNo).SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("registerPanel/nameInput") != null));
            Assert.Null(GameHost.Find("WorldUI"));
            Assert.Equal((int)LanguageType.English, PlayerPrefs.GetInt(PlayerPrefType.GameLanguage.ToString()));
        }
    }

    [Fact]
    public void TheEnergyNoticeSwitchShownOnTurnsOffAtTheFirstTap()
    {
        using (new GameHost())
        {
            OpenInfo();
            GameHost.Find(Info).SendMessage("OnSetButton");
            const string Set = "SettingPanel(Clone)";
            // The switch starts on, and one tap turns it off.
            Assert.True(GameHost.Find(Set + "/GainEnergyToggle").GetComponent<UIToggle>().value);
            GameHost.Find(Set).SendMessage("OnGainEngeyButton");
            Assert.False(GameHost.Find(Set + "/GainEnergyToggle").GetComponent<UIToggle>().value);
        }
    }

    [Fact]
    public void TheAltarsResultIsSharedThroughTheSDK()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.EnterWorldMap();
            // Function 1 opens the altar, whose first group shows Free. Using it plays two hero
            // cards, and each is closed before the result's buttons show.
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 1);
            Assert.True(GameHost.RunUntil(() => GameHost.Text("AltarGroupList0/ButtonLabel") == "Free"));
            GameHost.Find("AltarGroupList0").SendMessage("OnUseButton");
            const string Result = "AltarResultPanel(Clone)";
            for (int hero = 0; hero < 2; hero++)
            {
                Assert.True(GameHost.RunUntil(() => GameHost.Find(Result + "/HeroOkButton") != null));
                GameHost.Find(Result).SendMessage("CloseHeroCard");
            }
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Result + "/overButton") != null));
            Assert.NotNull(GameHost.Find(Result + "/shareButton"));

            GameHost.Find(Result).SendMessage("OnShareButton");
            // The share dialog shows the first-share text while hasShared is false; the last test
            // shows the other text once it is set.
            Assert.Equal("Share for the first time to get energy.", GameHost.Text("DlgTipShare(Clone)/shareLabel"));
            GameHost.Find("DlgTipShare(Clone)").SendMessage("shareToFacebook");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgTipShare(Clone)") == null));
            // the sharing SDK reports the share done, and the first share's energy is asked for
            Assert.True(GameHost.RunUntil(() => GameHost.Text("JumpItem(Clone)/container/mRewardItemPref(Clone)/CountLabel") == "10"));
            // Once the reward of 10 shows, hasShared is set and the log holds "19001".
            Assert.True(PlayerDetailData.getCurrent().hasShared);
            Assert.Contains("19001", host.Server.Log);
        }
    }

    [Fact]
    public void TheArenasRulePageIsRead()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // the arena's rank group opens it; its own window is not part of this job
            new GameObject("RankGoup").AddComponent<RankGoup>().OnRuleButton();
            Assert.True(GameHost.RunUntil(() => GameHost.Find("RulePanel(Clone)") != null));
            // Carriage returns are removed, so the check does not depend on the text's line
            // endings.
            Assert.StartsWith("Arena rules\n1. Challenge a player", GameHost.Text("RulePanel(Clone)/mContent").Replace("\r", ""));
            GameHost.Find("RulePanel(Clone)").SendMessage("OnCloseButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("RulePanel(Clone)") == null));
        }
    }

    [Fact]
    public void RatingTheGameGivesItsGems()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.EnterWorldMap();
            // The rate button shows on the world map. Function 65 opens the rating yes/no dialog,
            // and OK brings a reward of 50 gems, with "19000" in the log.
            Assert.NotNull(GameHost.Find("PlayerInformation/commentButton"));
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 65);
            Assert.Equal("Rate the game", GameHost.Text(YesNo + "/TitleLabel"));
            GameHost.Find(YesNo).SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("JumpItem(Clone)/container/mRewardItemPref(Clone)/CountLabel") == "50"));
            Assert.Equal("gems", GameHost.Text("JumpItem(Clone)/container/mRewardItemPref(Clone)/NameLabel"));
            Assert.Contains("19000", host.Server.Log);
        }
    }

    [Fact]
    public void AnotherPlayersCardShowsTheirDetailsAndDefenders()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.EnterWorldMap();
            // a chat row's player opens it so; the chat window is not part of this job
            UIWindowManager.Instance.OpenWindow(WindowID.RoleInfoPanel, 20001L);
            const string Card = "RoleInfoPanel(Clone)";
            // The player id is passed as a long, and the card's labels fill only from the reply,
            // which is logged as "1004".
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Card + "/NameLable") == "Borin"));
            Assert.Equal(new[] { "Lv.15", "1250", "37", "5400", "Iron Wolves" },
                new[] { "LevelLabel", "ScoreLabel", "RankLabel", "FightLabel", "GroupLabel" }.Select(l => GameHost.Text(Card + "/" + l)));
            // two defenders, shown in the heroes' own order; the other slots are hidden
            CompeteHeroIcon[] heroes = GameHost.Find(Card).GetComponentsInChildren<CompeteHeroIcon>();
            // The level labels read 22 and then 20, and with two defenders the third slot,
            // HeroList2, is not found.
            Assert.Equal(new[] { "22", "20" }, heroes.Select(h => h.labelLevel.text));
            Assert.Null(GameHost.Find(Card + "/HeroList2"));
            // a friend request already sent, none to the guild; another player's card shows the actions
            RoleInfoPanel panel = GameHost.Find(Card).GetComponent<RoleInfoPanel>();
            // The friend button is disabled because a request was already sent, while the guild
            // button stays enabled.
            Assert.False(panel.ApplyFriendButton.isEnabled);
            Assert.True(panel.ApplyGroupButton.isEnabled);
            // OtherObj shows and MiniObj is hidden, since this card is not the player's own.
            Assert.NotNull(GameHost.Find(Card + "/OtherObj"));
            Assert.Null(GameHost.Find(Card + "/MiniObj"));
            Assert.Contains("1004", host.Server.Log);
        }
    }

    [Fact]
    public void TheInviteRewardIsShownAndTaken()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.EnterWorldMap();
            // the invite event's panel opens it so with the player's code; the event window is not part of this job
            UIWindowManager.Instance.OpenWindow(WindowID.DlgInviteRewardPanel, new object[] { "K7Q2ZP" });
            // The panel takes the code in an object array, and its three rewards show counts of
            // 100, 5000 and 10.
            const string Dlg = "DlgInviteRewardPanel(Clone)";
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Dlg) != null));
            ResourceItem[] rewards = GameHost.Find(Dlg).GetComponentsInChildren<ResourceItem>();
            Assert.Equal(new[] { "100", "5000", "10" }, rewards.Select(r => r.CountLabel.text));

            GameHost.Find(Dlg).SendMessage("OnGainButton");
            // After OnGainButton the third reward shows 10 and the invite panel closes. The earned
            // list in InviteCodeRewardData then holds exactly one Diamond entry of 100.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("JumpItem(Clone)[2]/container/mRewardItemPref(Clone)/CountLabel") == "10"));
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Dlg) == null));
            Assert.Single(DataManager.Instance.getData<InviteCodeRewardData>().mEarnResourceDataList, r => r.Type == ResourceType.Diamond && r.Value1 == 100);
            Assert.Contains("19002", host.Server.Log);
        }
    }

    [Fact]
    public void OnlyAShareThatGivesEnergyMarksThePlayerAsHavingShared()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // a share that the server rewards with no energy
            new ShareDataHandler().handleData("{\"cmd\":19001,\"codeState\":0,\"tiLi\":0}");
            // A tiLi of 0 leaves hasShared false and opens no reward dialog.
            Assert.False(PlayerDetailData.getCurrent().hasShared);
            Assert.Null(GameHost.Find("DlgGetReward(Clone)"));

            new ShareDataHandler().handleData("{\"cmd\":19001,\"codeState\":0,\"tiLi\":10}");
            // A tiLi of 10 sets hasShared and shows the reward; after that the share dialog shows
            // the general text and not the first-share one.
            Assert.True(PlayerDetailData.getCurrent().hasShared);
            Assert.NotNull(GameHost.Find("DlgGetReward(Clone)"));
            UIWindowManager.Instance.OpenWindow(WindowID.DlgTipShare);
            Assert.Equal("Share the game with your friends.", GameHost.Text("DlgTipShare(Clone)/shareLabel"));
        }
    }
}
