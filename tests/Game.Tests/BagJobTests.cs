/*
 * Runs the bag, compose, shop and handbook screens from the world map, opened by function IDs 15,
 * 16, 4 and 19, plus a hero's equipment view. It checks what the player sees after sales, composes
 * and page turns against bag counts and the gold label. Cells reads the bag cells that exist under
 * itemRoot at that moment, Cell picks one by item ID, and Shown gives the shown IDs sorted so that
 * tab checks don't depend on display order. OpenBag and OpenCompose settle for 0.2 s after opening
 * so the lists are built before anything is read. Sales and composes are awaited with RunUntil on
 * a label or a count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The bag and compose jobs, run from the world map against the server stand-in.</summary>
public class BagJobTests
{
    /// <summary>
    /// Only cells that are built now are returned: on the paged bag below, the first page holds 25
    /// and the second page the one remaining item.
    /// </summary>
    static UIBagItemCell[] Cells()
    {
        return GameHost.Find("BagPanel(Clone)/itemRoot").GetComponentsInChildren<UIBagItemCell>();
    }

    /// <summary>
    /// First throws if no shown cell has this ID, so the item must be on the current tab and page.
    /// </summary>
    static UIBagItemCell Cell(int itemId) { return Cells().First(c => c.data.itemId == itemId); }

    static int[] Shown() { return Cells().Select(c => c.data.itemId).OrderBy(id => id).ToArray(); }

    static void OpenBag()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 15);
        GameHost.Settle(0.2);
    }

    static void OpenCompose()
    {
        GameHost.EnterWorldMap();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 16);
        GameHost.Settle(0.2);
    }

    [Fact]
    public void TheBagListsItsItemsByTab()
    {
        using (new GameHost())
        {
            OpenBag();
            // 23 cells show on the opening tab; the count label's path is built from
            // Cell(20000212)'s position in Cells(), so it expects the cell objects to be named
            // BagItem_ plus that index.
            Assert.Equal(23, Cells().Length);
            Assert.Equal("10", GameHost.Text("BagItem_" + System.Array.IndexOf(Cells(), Cell(20000212)) + "/CountLabel"));

            UICamera.Click(GameHost.Find("tabView/tabs1"));
            // Each tab narrows the shown IDs: tabs1 to nine, tabs2 to two, tabs3 to one.
            Assert.Equal(new[] { 2003, 2004, 6001, 7001, 7002, 20000211, 20000212, 20000268, 20000270 }, Shown());
            UICamera.Click(GameHost.Find("tabView/tabs2"));
            Assert.Equal(new[] { 6002, 6003 }, Shown());
            UICamera.Click(GameHost.Find("tabView/tabs3"));
            Assert.Equal(new[] { 6004 }, Shown());
            GameHost.Find("BagPanel(Clone)").SendMessage("CloseButton");
        }
    }

    [Fact]
    public void AnItemShowsItsDetails()
    {
        using (new GameHost())
        {
            OpenBag();
            // Equipment (2003) shows equipPart with its attribute growth; a plain item (6006)
            // shows its count, description and unit price and hides equipPart.
            Cell(2003).OnClickEvent();
            Assert.Equal("Iron Sword", GameHost.Text("itemInfo/name"));
            Assert.NotNull(GameHost.Find("itemInfo/equipPart"));
            Assert.Equal("Strength growth[00FF00] + 30[-]", GameHost.Text("itemInfo/equipInfo"));

            Cell(6006).OnClickEvent();
            Assert.Equal("Moon Crystal", GameHost.Text("itemInfo/name"));
            Assert.Equal("Owned: [00FF00]4[-]", GameHost.Text("itemInfo/count"));
            Assert.Equal("A rare crystal that shines at night.", GameHost.Text("itemInfo/description_Other"));
            Assert.Equal("Sells for 15 gold each", GameHost.Text("itemInfo/price"));
            Assert.Null(GameHost.Find("itemInfo/equipPart"));
            GameHost.Find("BagPanel(Clone)").SendMessage("CloseButton");
        }
    }

    [Fact]
    public void SellingAnItemTakesItFromTheBagForGold()
    {
        using (new GameHost())
        {
            OpenBag();
            // Worked sale: 5 of item 6005 give a total of 25, so 5 gold each, and the bag count
            // drops from 25 to 20.
            Cell(6005).OnClickEvent();
            GameHost.Find("itemInfo").SendMessage("SellEvent");
            GameHost.Type("sellPanel/inputField", "5");
            GameHost.Find("sellPanel").SendMessage("OnInputSubmit");
            Assert.Equal("Total: [00FF00]25[-]", GameHost.Text("sellPanel/sellTotalPrice"));
            GameHost.Find("sellPanel").SendMessage("SellEvent");

            // The sale's result arrives on later ticks, so the test waits for the gold label to
            // reach 15825 before checking the bag count and the cell's label.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelGold") == "15825"));
            Assert.Equal(20, BagData.GetItemCount(6005));
            Assert.Equal("20", Cell(6005).CountLabel.text);
            GameHost.Find("BagPanel(Clone)").SendMessage("CloseButton");
        }
    }

    [Fact]
    public void SellingAllOfTheLastPagesOnlyItemTurnsBackToThePageBefore()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // 26 items, the last of them the five of 6005 that the stand-in's sale takes
            foreach (int id in new[] { 6002, 6003, 6004 }) BagData.RemoveItem(new BagItemData { itemId = id, itemCount = BagData.GetItemCount(id) });
            BagData.RemoveItem(new BagItemData { itemId = 6005, itemCount = 20 });
            foreach (int id in new[] { 2005, 2006, 2011, 2012, 2013, 2014 }) BagData.AddItem(new BagItemData { itemId = id, itemCount = 1 });
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 15);
            GameHost.Settle(0.2);
            // dragged past the end: the second page holds one item, which is shown
            BagPanel bag = GameHost.Find("BagPanel(Clone)").GetComponent<BagPanel>();
            // Setting the scroll panel 400 up and calling onDragFinished acts as a drag released
            // past the end, which turns to the second page.
            bag.mScrollPanel.transform.localPosition = new Vector3(0, 400, 0);
            bag.mScrollView.onDragFinished();
            Assert.Equal(6005, Assert.Single(Cells()).data.itemId);

            // No cell is clicked first, so this expects itemInfo to show 6005, the page's only
            // item, already.
            GameHost.Find("itemInfo").SendMessage("SellEvent");
            GameHost.Type("sellPanel/inputField", "5");
            GameHost.Find("sellPanel").SendMessage("OnInputSubmit");
            GameHost.Find("sellPanel").SendMessage("SellEvent");
            // Once 6005 is gone the second page is empty, and the bag goes back to the first,
            // whose 25 cells are all other items.
            Assert.True(GameHost.RunUntil(() => BagData.GetItemCount(6005) == 0));
            Assert.Equal(25, Cells().Length);
            Assert.DoesNotContain(6005, Shown());
        }
    }

    [Fact]
    public void AnItemIsComposedFromItsMaterials()
    {
        using (new GameHost())
        {
            OpenCompose();
            // The second entry opens the Ascension Stone's recipes; in the first recipe, the first
            // material shows owned over needed as 25/10.
            Assert.Equal("Steel Ingot", GameHost.Text("mGrid/ComposeItem(Clone)[0]/NameLabel"));
            GameHost.Find("mGrid/ComposeItem(Clone)[1]").SendMessage("OnClickItem");
            Assert.Equal("Ascension Stone recipes", GameHost.Text("mComposeItemPanel/EquipName"));
            Assert.Equal("[00FF00]25/10[-]", GameHost.Text("FormulaItem(Clone)[0]/mItemList0/Num"));
            GameHost.Find("FormulaItem(Clone)[0]").SendMessage("OnComposeButton");

            // Worked compose: one make uses 10 of the first material (25 to 15) and 2 of the
            // second (4 to 2), and the gold label then reads 15750.
            Assert.True(GameHost.RunUntil(() => GameHost.Text("mComposeItemPanel/OwnCount") == "Owned: [00FF00]4[-]"));
            Assert.Equal("15750", GameHost.Text("PlayerInformation/labelGold"));
            Assert.Equal("[00FF00]15/10[-]", GameHost.Text("FormulaItem(Clone)[0]/mItemList0/Num"));
            Assert.Equal("[00FF00]2/2[-]", GameHost.Text("FormulaItem(Clone)[0]/mItemList1/Num"));
            GameHost.Find("ItemComposePanel(Clone)").SendMessage("OnCloseButton");
        }
    }

    /// <summary>
    /// Ragnar's sixth slot (Knight Ring) is not in the bag but its recipe's materials are: the slot
    /// leads to the compose view, which makes it once and then lacks the materials.
    /// </summary>
    [Fact]
    public void AHerosSlotComposesItsEquipmentFromItsMaterialsOnceAndThenLacksThem()
    {
        using (new GameHost())
        {
            GameHost.OpenHero("MiddlePage/mGrid/000");
            GameHost.Find("HeroInfoPanel(Clone)").SendMessage("OnEquipmentButton");
            // EquipList5 is the sixth slot, counted from zero.
            Assert.Equal("[00FF00]Craftable[-]", GameHost.Text("mEquipmentGroup/EquipList5/StateFalg"));
            GameHost.Find("mEquipmentGroup/EquipList5").SendMessage("OnClickEquip");
            GameHost.Find("EquipPanelInstance").SendMessage("OnComposeButton");
            Assert.Equal("Knight Ring", GameHost.Text("EquipmentComposePanel(Clone)/ComposeEquipName"));
            // The ring's 200 gold cost is shown in green, and its first material reads 2/2, enough
            // for one make.
            Assert.Equal("[00FF00]200[-]", GameHost.Text("EquipmentComposePanel(Clone)/CostMoney"));
            Assert.Equal("[00FF00]2/2[-]", GameHost.Text("EquipmentComposePanel(Clone)/MaterilsList0/Num"));

            GameHost.Find("EquipmentComposePanel(Clone)").SendMessage("OnComposeButton");
            // Waits for item 2006 to reach one; the make uses all of 6007 and 5 of 6005, which
            // goes from 25 to 20.
            Assert.True(GameHost.RunUntil(() => BagData.GetItemCount(2006) == 1));
            Assert.Equal("15600", GameHost.Text("PlayerInformation/labelGold"));
            Assert.Equal(0, BagData.GetItemCount(6007));
            Assert.Equal(20, BagData.GetItemCount(6005));
            // With the ring made, the slot no longer offers crafting and shows the level check
            // instead.
            Assert.Equal("[FFFF00]Level too low[-]", GameHost.Text("mEquipmentGroup/EquipList5/StateFalg"));

            // A second make shows the materials tip, since 6007 is now at zero.
            GameHost.Find("EquipmentComposePanel(Clone)").SendMessage("OnComposeButton");
            Assert.Equal("Not enough materials.", GameHost.Tip());
        }
    }

    [Fact]
    public void TheShopOffersToSellTheMinedCrystalsAtOnce()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // With mined crystals in the bag, opening the shop brings up the quick sell by itself,
            // so the test waits for it.
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 4);
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgQuickSell(Clone)") != null));
            // The offer is 390 gold for three of one crystal and two of the other; confirming
            // raises gold to 16190 and empties both.
            Assert.Equal("Sell your mined crystals for 390 gold?", GameHost.Text("DlgQuickSell(Clone)/TitleLabel"));
            Assert.Equal("x3", GameHost.Text("DlgQuickSell(Clone)/itemCountLabels0"));
            Assert.Equal("x2", GameHost.Text("DlgQuickSell(Clone)/itemCountLabels1"));
            GameHost.Find("DlgQuickSell(Clone)").SendMessage("OnClickOKButton");

            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelGold") == "16190"));
            Assert.Equal(0, BagData.GetItemCount(20000271));
            Assert.Equal(0, BagData.GetItemCount(20000272));
            // Both the quick sell and the wait dialog are expected to be gone only after settling.
            GameHost.Settle();
            Assert.Null(GameHost.Find("DlgQuickSell(Clone)"));
            Assert.Null(GameHost.Find("DlgTipWait(Clone)"));
        }
    }

    /// <summary>
    /// An item icon that can be clicked opens the item's details: the quick sell's crystals, and the
    /// handbook's soul stone, whose data row names no attributes.
    /// </summary>
    [Fact]
    public void AnItemIconOpensTheItemsDetails()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 4);
            Assert.True(GameHost.RunUntil(() => GameHost.Find("DlgQuickSell(Clone)") != null));
            GameHost.Find("DlgQuickSell(Clone)/itemIcons1").SendMessage("OnItemClick");
            Assert.Equal("Mined Ruby", GameHost.Text("DlgItemInfo(Clone)/NameLabel"));
            Assert.Equal("Lv.1", GameHost.Text("DlgItemInfo(Clone)/LevelLabel"));
            Assert.Equal("Dug from the mine; sells for gold.", GameHost.Text("DlgItemInfo(Clone)/ContentLabel"));
            GameHost.Find("DlgItemInfo(Clone)").SendMessage("ClosePanel");
            // The dialog is checked as gone only after 0.5 s of settling.
            GameHost.Settle(0.5);
            Assert.Null(GameHost.Find("DlgItemInfo(Clone)"));
            GameHost.Find("DlgQuickSell(Clone)").SendMessage("OnClickCancelButton");
            // Both shop windows are closed before the handbook opens from the world UI.
            GameHost.Find("NormalShopPanel(Clone)").SendMessage("OnCloseButton");

            GameHost.Find("WorldUI").SendMessage("openFunctionID", 19);
            // Ragnar's place among the first seven handbook entries is looked up by name, not
            // fixed; First throws if he is not among them.
            int ragnar = Enumerable.Range(0, 7).First(i => GameHost.Text("HandBookItem(Clone)[" + i + "]/NameLabel") == "Ragnar");
            GameHost.Find("HandBookListPanel(Clone)/mGrid/HandBookItem(Clone)[" + ragnar + "]").SendMessage("OnClickItem");
            GameHost.Settle(0.2);
            GameHost.Find("HandBookInfoPanel(Clone)/HeroStone").SendMessage("OnItemClick");
            Assert.Equal("Ragnar's soul stone", GameHost.Text("DlgItemInfo(Clone)/NameLabel"));
            // The soul stone's row names no attributes, so the label exists but holds an empty
            // string.
            Assert.Equal("", GameHost.Text("DlgItemInfo(Clone)/AttributeLabel"));
        }
    }

    [Fact]
    public void TheSellCountStaysBetweenOneAndTheOwnedCountAndUnpricedItemsHaveNoSellButton()
    {
        using (new GameHost())
        {
            OpenBag();
            Cell(6003).OnClickEvent();
            UIBagSellPanel sell = GameHost.Find("sellPanel").GetComponent<UIBagSellPanel>();
            // Item 6003 is owned twice (typing 99 gives 2 below): two adds end at 2, and two
            // removes end at 1, never 0.
            sell.AddEvent(); sell.AddEvent();
            Assert.Equal(2, sell.sellCounter);
            sell.RemoveEvent(); sell.RemoveEvent();
            Assert.Equal(1, sell.sellCounter);
            // Typed text is clamped on submit and written back into the field: 99 becomes the
            // owned 2, 0 becomes 1, and text that isn't a number becomes 1.
            foreach (var typed in new[] { ("99", 2), ("0", 1), ("abc", 1) })
            {
                GameHost.Type("sellPanel/inputField", typed.Item1);
                sell.OnInputSubmit();
                Assert.Equal(typed.Item2, sell.sellCounter);
                Assert.Equal(typed.Item2.ToString(), GameHost.Find("sellPanel/inputField").GetComponent<UIInput>().value);
            }
            // MaxCountEvent takes the owned 2, and a total of 40 means 20 gold each.
            sell.MaxCountEvent();
            Assert.Equal("Total: [00FF00]40[-]", GameHost.Text("sellPanel/sellTotalPrice"));
            Assert.NotNull(GameHost.Find("itemInfo/sellButton"));

            // Item 6002 has no price, so its details show neither a sell button nor a price line.
            Cell(6002).OnClickEvent();
            Assert.Null(GameHost.Find("itemInfo/sellButton"));
            Assert.Null(GameHost.Find("itemInfo/price"));
            GameHost.Find("BagPanel(Clone)").SendMessage("CloseButton");
        }
    }

    [Fact]
    public void ARecipeShortOfMaterialCannotBeComposedAndAMaterialLeadsToItsOwnView()
    {
        using (new GameHost())
        {
            OpenCompose();
            GameHost.Find("mGrid/ComposeItem(Clone)[1]").SendMessage("OnClickItem");
            FormulaItem[] formulas = GameHost.Find("FormulaGrid").GetComponentsInChildren<FormulaItem>();
            // The second recipe's button is disabled, and its first material reads 4 of 5 in red.
            Assert.True(formulas[0].mCompseBtn.isEnabled);
            Assert.False(formulas[1].mCompseBtn.isEnabled);
            Assert.Equal("[FF0000]4/5[-]", GameHost.Text("FormulaItem(Clone)[1]/mItemList0/Num"));

            // 25 ore by 10 and 4 crystals by 2 allow two at most
            for (int i = 0; i < 3; i++) formulas[0].AddPressEvent.tickEvent(0);
            Assert.Equal("2", formulas[0].mCountLabel.text);

            // Clicking the first recipe's second material switches the view to that material's own
            // recipes, showing MeterialGroup, hiding ComposeGroup and adding TopIconList1.
            formulas[0].mItemList[1].OnItemClick();
            Assert.Equal("Moon Crystal recipes", GameHost.Text("mComposeItemPanel/EquipName"));
            Assert.NotNull(GameHost.Find("mComposeItemPanel/MeterialGroup"));
            Assert.Null(GameHost.Find("mComposeItemPanel/ComposeGroup"));
            Assert.NotNull(GameHost.Find("TopIconList1"));
            GameHost.Find("ItemComposePanel(Clone)").SendMessage("OnCloseButton");
        }
    }
}
