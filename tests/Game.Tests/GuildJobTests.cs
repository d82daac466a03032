using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The guild jobs (finding, creating, joining and running a guild), run from the world map against the server stand-in.</summary>
public class GuildJobTests
{
    const string List = "SocialityList(Clone)", Lobby = "SocialityPanel(Clone)";

    static string Guild(int i) { return List + "/mTab/mItemPhototype(Clone)[" + i + "]"; }

    static void Answer(bool yes)
    {
        GameHost.Find("DlgTipYesNo(Clone)").SendMessage(yes ? "OnClickOKButton" : "OnClickCancelButton");
    }

    /// <summary>The guild building (function 7) of a player in no guild opens the guild list.</summary>
    static void OpenList()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 7);
        Assert.True(GameHost.RunUntil(() => GameHost.Text(Guild(2) + "/name") != null));
    }

    /// <summary>From the list, a new guild: its lobby opens on the member tab.</summary>
    static void OpenLobby()
    {
        OpenList();
        GameHost.Find(List).SendMessage("OnClickCreate");
        GameHost.Type(List + "/mCreateObj/mName", "Iron Wolves");
        GameHost.Find(List + "/mCreateObj").SendMessage("OnClickCreate");
        Assert.True(GameHost.RunUntil(() => GameHost.Text(Lobby + "/mGoldObj") == "5000" && GameHost.Find("mMemberListGroup/mTab/mItemPhototype(Clone)[2]") != null));
    }

    [Fact]
    public void GuildsAreListedFoundAppliedToAndAGuildIsCreated()
    {
        using (GameHost host = new GameHost())
        {
            OpenList();
            Assert.Equal(new[] { "Storm Riders", "Ash Crows", "Free Hearth" }, Enumerable.Range(0, 3).Select(i => GameHost.Text(Guild(i) + "/name")));
            Assert.Equal(new[] { "Apply", "Cancel", "Join" }, Enumerable.Range(0, 3).Select(i => GameHost.Text(Guild(i) + "/btnName")));
            Assert.Equal("9/25", GameHost.Text(Guild(1) + "/member"));

            // a search with no id asks for one; the guild searched for is marked in its page
            GameHost.Find(List).SendMessage("OnClickFind");
            GameHost.Find(List + "/mFindObj").SendMessage("OnClickFind");
            Assert.Equal("Enter a guild ID.", GameHost.Tip());
            Assert.DoesNotContain("15023", host.Server.Log);
            GameHost.Type(List + "/mFindObj/mName", "36003");
            GameHost.Find(List + "/mFindObj").SendMessage("OnClickFind");
            Assert.True(GameHost.RunUntil(() => GameHost.Find(Guild(1) + "/Back").GetComponent<UISprite>().spriteName == "tongyong_touminghui02"));
            Assert.Equal("tujian_background_kapai02", GameHost.Find(Guild(0) + "/Back").GetComponent<UISprite>().spriteName);

            // applying and cancelling turn the buttons over
            GameHost.Find(Guild(0)).SendMessage("OnClickApply");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Guild(0) + "/btnName") == "Cancel"));
            GameHost.Find(Guild(1)).SendMessage("OnClickApply");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Guild(1) + "/btnName") == "Apply"));

            // creating costs 100 gems and opens the new guild's lobby
            GameHost.Find(List).SendMessage("OnClickCreate");
            Assert.Equal("100", GameHost.Text(List + "/mCreateObj/mConsume"));
            GameHost.Type(List + "/mCreateObj/mName", "Iron Wolves");
            GameHost.Find(List + "/mCreateObj").SendMessage("OnClickCreate");
            Assert.True(GameHost.RunUntil(() => GameHost.Text(Lobby + "/mNameObj") == "Iron Wolves"));
            Assert.Null(GameHost.Find(List));
            Assert.Equal("220", GameHost.Text("PlayerInformation/labelGem"));
            Assert.Equal(36001, PlayerDetailData.getCurrent().guildID);
            Assert.Equal("alice", GameHost.Text(Lobby + "/mChiefObj"));
        }
    }
}
