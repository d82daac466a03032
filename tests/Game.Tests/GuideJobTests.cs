using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The guide, its conversations and the world stories: a new player watches the intro story battle, is led by
/// the guide's first steps on the world map, and a finished guide is not shown again.
/// </summary>
public class GuideJobTests
{
    const string Layer = "GuideLayer(Clone)";
    const string Talk = "Conversation(Clone)";

    static GuideManager Guides { get { return Singleton<GuideManager>.Instance; } }

    /// <summary>The line the conversation shows now, on the side its speaker stands.</summary>
    static string Line(int side) { return GameHost.Text(Talk + "/converstationPanels" + side + "/contentLabel"); }
    static string Speaker(int side) { return GameHost.Text(Talk + "/converstationPanels" + side + "/nameLable"); }

    [Fact]
    public void ANewPlayerWatchesTheIntroStoryAndIsLedByTheGuidesFirstSteps()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.Login("bob");
            // the world story before the show battle turns its pages one at a time, then the battle starts
            const string Story = "StoryBoard_Ch(Clone)/stories";
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Story + "0/Page0") != null && GameHost.Find(Story + "0/Page1") == null, 30));
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Story + "0/Page1") != null));
            Assert.Null(GameHost.Find(Story + "0/Page0"));
            Assert.True(GameHost.RunUntil(() => Singleton<HeroManager>.Instance.getAllHeroes().Count == 4, 30));
            Assert.Null(GameHost.Find("StoryBoard_Ch(Clone)"));
            // the story after it ends on the world map, where the first guide opens with its conversation
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Story + "1/Page0") != null, 60));
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelName") == "bob", 30));
            Assert.True(GameHost.RunUntil(() => Line(0) == "The town is ours again, but the roads are not."));
            Assert.Equal("Ragnar", Speaker(0));
            Assert.Null(GameHost.Find(Layer));

            // line by line, each on its speaker's side
            GameHost.Find(Talk).SendMessage("ClickScreen");
            Assert.Equal("Then we march. Who leads?", Line(1));
            Assert.Equal("Lyra", Speaker(1));
            Assert.Null(GameHost.Find(Talk + "/converstationPanels0"));
            GameHost.Find(Talk).SendMessage("ClickScreen");
            Assert.Equal("You do, commander. Start with the campaign.", Line(0));
            GameHost.Find(Talk).SendMessage("ClickScreen");

            // the next step points at the campaign: its finger on the place the step gives, its words beside it
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Layer + "/maskItems1") != null));
            Assert.Null(GameHost.Find(Talk));
            Assert.Null(GameHost.Find(Layer + "/maskItems3"));
            Assert.Equal(new Vector3(-380, -260, 0), GameHost.Find(Layer + "/mask").transform.localPosition);
            Assert.Equal("Tap the campaign to march out.", GameHost.Text(Layer + "/notice/leftNotice/dialogLeftTextLabel"));
            // the intro alone has been submitted so far (guide 999, as the show ends)
            Assert.Single(Array.FindAll(host.Server.Log.ToArray(), c => c == "1008"));

            // the tap opens what the step names and submits the guide's key step to the server
            GameHost.Find(Layer).SendMessage("OnTouch");
            Assert.NotNull(GameHost.Find("StageMap(Clone)"));
            Assert.True(GameHost.RunUntil(() => Array.FindAll(host.Server.Log.ToArray(), c => c == "1008").Length == 2));
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgTipWait(Clone)") == null));
            // and the next step is shown at once: a timed one, which moves on by itself
            Assert.Equal("Each chapter holds its levels: fight them in turn.", GameHost.Text(Layer + "/notice/rightNotice/dialogRightTextLabel"));
            Assert.NotNull(GameHost.Find(Layer + "/maskItems3"));
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Layer) == null));
            Assert.Contains(38001, Guides.closeList);
            Assert.Equal(-1, Guides.currentGuideId);
        }
    }

    /// <summary>Logs in as a new player who has seen the intro and the first guide, kept as the game keeps them.</summary>
    static void LoginAfterTheFirstGuide(string account)
    {
        GameHost.Login(account);
        Assert.True(GameHost.RunUntil(() => Singleton<DataManager>.Instance.accountPlayerData != null, 30));
        PlayerPrefs.SetString(Singleton<DataManager>.Instance.getIdentityKey() + ":guide_data", ",999,38001");
        Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelName") == account, 30));
    }

    [Fact]
    public void TheSkippedConversationLeadsToTheInfiniteShowAndTheFinishedGuideIsNotShownAgain()
    {
        using (GameHost host = new GameHost())
        {
            LoginAfterTheFirstGuide("carol");
            Assert.True(GameHost.RunUntil(() => Line(1) == "Scouts saw raiders on the road east."));
            // a tap on the guide while its conversation talks reaches nothing: the guide is hidden behind it
            Assert.Null(GameHost.Find(Layer));
            // Ragnar's row in the show wears his first avatar
            MonsterDataStore.getDataByID(3001).avatarIndex = 1;
            // the conversation is skipped: the mission step finishes the guide and the show battle starts
            GameHost.Find(Talk).SendMessage("CloseWindow");
            Assert.True(GameHost.RunUntil(() => Singleton<GameStateManager>.Instance.currentState == GameStateType.InfiniteShowBattleMapState));
            Assert.Contains(38002, Guides.closeList);

            // Ragnar, Lyra and Torvin of the show's own side; its opening line comes as the fight starts
            Assert.True(GameHost.RunUntil(() => Line(1) == "There they are: hold the line!", 30));
            Assert.Equal(new[] { 1001, 1002, 1003 }, Singleton<HeroManager>.Instance.getFriends().ConvertAll(h => h.property.heroID).ToArray());
            Assert.Equal(1, HeroCardData.getHeroCardUnitData(1001).heroBaseData.avatarIndex);
            GameHost.Find(Talk).SendMessage("ClickScreen");
            Assert.True(GameHost.RunUntil(() => Line(0) == "The road is clear. Back to town.", 60));
            Assert.Empty(Singleton<HeroManager>.Instance.getEnemies().FindAll(h => h.property.hp > 0));
            GameHost.Find(Talk).SendMessage("ClickScreen");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelName") == "carol", 30));
            // the player's own heroes are back
            Assert.NotNull(HeroCardData.getHeroCardUnitData(1004));
            GameHost.Settle(1);
            Assert.Null(GameHost.Find(Layer));
            Assert.Null(GameHost.Find(Talk));

            // with nothing kept on this device the server lists the player's finished guides: none is shown again
            PlayerPrefs.DeleteKey(Singleton<DataManager>.Instance.getIdentityKey() + ":guide_data");
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 22);
            GameHost.Find("PlayerInfoPanel(Clone)").SendMessage("OnAccountCenter");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("loginPanel/nameInput") != null));
            GameHost.Type("loginPanel/nameInput", "carol");
            GameHost.Type("loginPanel/passInput", "secret");
            GameHost.Find("LoginScene").SendMessage("LoginEvent");
            Assert.True(GameHost.RunUntil(() => (GameHost.Text("currentServer/nameLabel") ?? "").Contains("Stand-in")));
            GameHost.Find("LoginScene").SendMessage("StartGame");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelName") == "carol", 30));
            GameHost.Settle(1);
            Assert.Equal(new[] { 999, 38001, 38002 }, Guides.closeList.ToArray());
            Assert.Null(GameHost.Find(Layer));
            Assert.Null(GameHost.Find(Talk));
        }
    }

    [Fact]
    public void AGuideOpensOnItsTriggerOnceTheGuideItFollowsIsFinishedAndATapDuringItsConversationIsIgnored()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.EnterWorldMap();
            // the guides this device kept are handed to the server; once both lists match nothing more is sent
            Assert.Equal(new[] { 999, 38001, 38002 }, Guides.closeList.ToArray());
            int sent = Array.FindAll(host.Server.Log.ToArray(), c => c == "1008").Length;
            Assert.Equal(1, sent);
            GuideData.RequestGuideFinishList();
            Assert.True(GameHost.RunUntil(() => Array.FindAll(host.Server.Log.ToArray(), c => c == "1007").Length == 2));
            GameHost.Settle();
            Assert.Equal(sent, Array.FindAll(host.Server.Log.ToArray(), c => c == "1008").Length);

            // the road east waits for the first steps, and both wait for the home screen
            Guides.closeList.Remove(38001);
            Guides.closeList.Remove(38002);
            Assert.False(Guides.CheckGuide(GuideTirggerType.FightScreen, false));
            Assert.True(Guides.CheckGuide(GuideTirggerType.HomeScreen, false));
            Assert.Equal(38001, Guides.currentGuideId);
            // a guide chosen and not shown holds later checks to itself
            Guides.closeList.Add(38001);
            Assert.False(Guides.CheckGuide(GuideTirggerType.HomeScreen, false));
            Guides.currentGuideId = -1;
            Assert.True(Guides.CheckGuide(GuideTirggerType.HomeScreen, false));
            Assert.Equal(38002, Guides.currentGuideId);
            Assert.Null(GameHost.Find(Layer));

            // shown: the guide hides behind its conversation, and a tap on it then moves nothing on
            Guides.closeList.Remove(38001);
            Guides.currentGuideId = -1;
            Assert.True(Guides.CheckGuide(GuideTirggerType.HomeScreen));
            Assert.Equal("The town is ours again, but the roads are not.", Line(0));
            GameObject.FindWithTag("UIParent").GetComponentsInChildren<UIGuideLayer>(true)[0].OnTouch();
            Assert.Equal(0, Guides.currentStepIndex);
            Assert.Equal("The town is ours again, but the roads are not.", Line(0));
            // skipped, the conversation gives way to the next step
            GameHost.Find(Talk).SendMessage("CloseWindow");
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Layer + "/maskItems1") != null));
            Assert.Equal(1, Guides.currentStepIndex);
        }
    }
}
