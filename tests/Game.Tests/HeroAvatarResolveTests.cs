/*
 * Checks resolving a hero into items, and buying and wearing an avatar, by messaging panels in a
 * fresh GameHost and waiting on the replies. OpenRagnarsAvatars opens Ragnar's window from the
 * first hero card and shows its avatar sheet. It returns the ChangeAvatar component, whose cells,
 * buttons and cost parts the tests read. The last test calls HeroBuyAvatarDataHandler.handleData
 * with a raw reply to reach the error handling without sending a request.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Resolving a hero and buying and changing a hero's avatar, against the server stand-in.</summary>
public class HeroAvatarResolveTests
{
    /// <summary>Ragnar's window with its avatar sheet shown, as its avatar button shows it.</summary>
    static ChangeAvatar OpenRagnarsAvatars()
    {
        // Ragnar sits in the first card. His window must show the avatar button before its handler
        // is sent, since Lyra's window has none.
        GameHost.OpenHero("MiddlePage/mGrid/000");
        Assert.NotNull(GameHost.Find("HeroInfoPanel(Clone)/AvatarButton"));
        GameHost.Find("HeroInfoPanel(Clone)").SendMessage("OnAvatarButton");
        GameHost.Settle(0.2);
        return GameHost.Find("HeroInfoPanel(Clone)/mChangeAvatar").GetComponent<ChangeAvatar>();
    }

    [Fact]
    public void AHeroIsResolvedIntoItemsAndLeavesTheList()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("MiddlePage/mGrid/000");
            GameHost.Find("HeroInfoPanel(Clone)").SendMessage("OnResolveButton");
            Assert.Equal("Ragnar", GameHost.Text("ResolveHeroPanel(Clone)/NameLabel"));
            Assert.Equal(new[] { "x 4~8", "x 20", "x 2" }, Enumerable.Range(0, 3).Select(i => GameHost.Text("ResolveHeroPanel(Clone)/CountLabels" + i)));

            GameHost.Find("ResolveHeroPanel(Clone)").SendMessage("OnOKButton");
            // Resolving closes both the hero window and the resolve panel. The card list then
            // shifts, so Lyra moves up to the first slot.
            Assert.True(GameHost.RunUntil(() => GameHost.Find("HeroInfoPanel(Clone)") == null && GameHost.Find("ResolveHeroPanel(Clone)") == null));
            Assert.False(HeroCardData.BContainsHero(1001));
            Assert.Equal("Lyra", GameHost.Text("MiddlePage/mGrid/000/NameLabel"));
            Assert.Equal(new[] { 86, 80, 2 }, new[] { 5006, 5001, 2002 }.Select(BagData.GetItemCount));
        }
    }

    [Fact]
    public void AnAvatarIsBoughtWithItsCostsShownAndThenWorn()
    {
        using (new GameHost())
        {
            ChangeAvatar avatar = OpenRagnarsAvatars();
            // The cell of the worn avatar reads Wearing, and the buy button stays hidden.
            Assert.Equal("Wearing", avatar.cells[0].labelState.text);
            Assert.False(avatar.buyButton.gameObject.activeSelf);

            avatar.cells[1].SendMessage("choose");
            Assert.Equal("Wolf Ragnar", avatar.cells[1].labelName.text);
            Assert.True(avatar.buyButton.gameObject.activeSelf);
            Assert.Equal("Unlock", avatar.buyLabel.text);
            // The second cost cell shows 60 held against 20 needed. Buying spends those 20 of item
            // 5001, leaving 60 - 20 = 40.
            Assert.Equal(new[] { "x100", "60/20" }, avatar.costCells.Select(c => c.CountLabel.text));

            avatar.SendMessage("buyAvatar");
            Assert.True(GameHost.RunUntil(() => avatar.cells[1].owned));
            Assert.Equal(40, BagData.GetItemCount(5001));
            // Once the avatar is owned, the sheet offers change instead of buy and hides the cost
            // part.
            Assert.True(avatar.changeButton.gameObject.activeSelf);
            Assert.False(avatar.costPart.activeSelf);

            avatar.SendMessage("changeAvatar");
            // Wearing is confirmed when the hero window's name label switches to the avatar's
            // name. The Wearing and Owned states then swap between the two cells.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("HeroInfoPanel(Clone)/NameLabel") == "Wolf Ragnar"));
            Assert.Equal("Wearing", avatar.cells[1].labelState.text);
            Assert.Equal("Owned", avatar.cells[0].labelState.text);
            Assert.False(avatar.changeButton.gameObject.activeSelf);

            // returnToPrevious removes the avatar sheet from the hero window.
            avatar.SendMessage("returnToPrevious");
            Assert.Null(GameHost.Find("HeroInfoPanel(Clone)/mChangeAvatar"));
        }
    }

    [Fact]
    public void ARareHeroIsResolvedOnlyAfterTheConfirmIsAnsweredYes()
    {
        using (GameHost host = new GameHost())
        {
            GameHost.OpenHero("MiddlePage/mGrid/001");
            Assert.Equal("Lyra", GameHost.Text("HeroInfoPanel(Clone)/NameLabel"));
            // Lyra has no avatar button, and resolving her asks for confirmation before any
            // request goes out.
            Assert.Null(GameHost.Find("HeroInfoPanel(Clone)/AvatarButton"));
            GameHost.Find("HeroInfoPanel(Clone)").SendMessage("OnResolveButton");
            GameHost.Find("ResolveHeroPanel(Clone)").SendMessage("OnOKButton");
            Assert.Equal("Resolve this hero into items? It cannot be undone.", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));

            // Cancelling sends nothing: the log holds no 2005, card 1002 remains, and the resolve
            // panel stays open for a second try.
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickCancelButton");
            GameHost.Settle(1);
            Assert.DoesNotContain("2005", host.Server.Log);
            Assert.True(HeroCardData.BContainsHero(1002));
            Assert.NotNull(GameHost.Find("ResolveHeroPanel(Clone)"));

            GameHost.Find("ResolveHeroPanel(Clone)").SendMessage("OnOKButton");
            // Answering yes goes through, removing card 1002 and closing the hero window.
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
            Assert.True(GameHost.RunUntil(() => !HeroCardData.BContainsHero(1002) && GameHost.Find("HeroInfoPanel(Clone)") == null));
        }
    }

    [Fact]
    public void TooFewGemsForAnAvatarAskToRechargeAndOtherErrorsShowTheServersText()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("MiddlePage/mGrid/000");
            // A wait dialog is opened by hand, as a request would open it, so the test can check
            // that the error reply closes it.
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
            // codeState 45 is fed straight to the handler. It closes the wait dialog and shows a
            // yes/no titled Not enough gems, and cancelling that dialog leaves avatar 1 unowned.
            new HeroBuyAvatarDataHandler().handleData("{\"cmd\": 2012, \"codeState\": 45}");
            GameHost.Settle(0.5);
            Assert.Null(GameHost.Find("DlgTipWait(Clone)"));
            Assert.Equal("Not enough gems", GameHost.Text("DlgTipYesNo(Clone)/TitleLabel"));
            GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickCancelButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgTipYesNo(Clone)") == null));
            Assert.False(HeroCardData.doesHeroOwnAvatar(1001, 1));

            // codeState 7 makes the handler show the reply's errorInfo text as the tip.
            new HeroBuyAvatarDataHandler().handleData("{\"cmd\": 2012, \"codeState\": 7, \"errorInfo\": \"avatar locked\"}");
            GameHost.Settle(0.5);
            Assert.Equal("avatar locked", GameHost.Tip());
        }
    }
}
