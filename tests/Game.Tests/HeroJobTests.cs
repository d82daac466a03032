/*
 * Pages through the hero list by swipe, filters it by position tab, then opens a hero's window;
 * Card reads the name at a given page and slot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hero jobs, run from the world map against the server stand-in.</summary>
public class HeroJobTests
{
    /// <summary>
    /// The slot is appended after "00", so this form only reaches slots 0 to 9.
    /// </summary>
    static string Card(string page, int slot) { return GameHost.Text(page + "/mGrid/00" + slot + "/NameLabel"); }

    [Fact]
    public void TheHeroListPagesThroughTheHeroesFiltersThemByPositionAndOpensOne()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 0);
            Assert.Equal(new[] { "Ragnar", "Lyra", "Torvin", "Sela", "Kade" }, Enumerable.Range(0, 5).Select(i => Card("MiddlePage", i)));

            // Five cards fill a page. A left swipe brings Mira onto the next page, which has no
            // second card, and after settling a second swipe reports the last page.
            FingerGestures.RaiseSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 1000f);
            Assert.Equal("Mira", Card("NextPage", 0));
            Assert.Null(GameHost.Find("NextPage/mGrid/001/RootObject"));
            GameHost.Settle(1);
            FingerGestures.RaiseSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 1000f);
            Assert.Equal("This is the last page.", GameHost.Tip());

            HeroListPanel list = GameHost.Find("HeroListPanel(Clone)").GetComponent<HeroListPanel>();
            // Tab 1 narrows the shown list to heroes 1001 and 1004. The card at NextPage slot 1
            // then opens Sela at level 5, with her first skill at level 3 and her fourth still
            // locked.
            UICamera.Click(GameHost.Find("tabView/tabs1"));
            Assert.Equal(new[] { 1001, 1004 }, list.GetShowHeroList().Select(c => c.heroBaseData.heroId));

            GameHost.Find("NextPage/mGrid/001").SendMessage("OnClickEvent");
            Assert.Equal("Sela", GameHost.Text("HeroInfoPanel(Clone)/NameLabel"));
            Assert.Equal("Lv.5", GameHost.Text("HeroInfoPanel(Clone)/LevelLabel"));
            Assert.Equal("Lv.3", GameHost.Text("mSkillGroup/SkillList0/LvLabel"));
            Assert.NotNull(GameHost.Find("mSkillGroup/SkillList3/LockObject"));
        }
    }
}
