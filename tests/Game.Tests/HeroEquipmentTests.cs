using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hero equipment jobs (wearing and enchanting), run from the world map against the server stand-in.</summary>
public class HeroEquipmentTests
{
    static void Send(string path, string method) { GameHost.Find(path).SendMessage(method); }

    /// <summary>The enchant window's material cells, the larger stack first: 2003 x2, then 2004 x1.</summary>
    static string[] Materials()
    {
        System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
        foreach (Transform t in GameHost.Find("mItemGrid").transform) names.Add("mItemGrid/" + t.name);
        return names.OrderByDescending(n => GameHost.Text(n + "/CountLabel")).ToArray();
    }

    static HeroCardUnitData Ragnar() { return HeroCardData.getHeroCardUnitData(1001); }

    /// <summary>Ragnar (level 25, slots 1 and 2 worn) from the hero list, with his equipment group open.</summary>
    static void OpenRagnarsEquipment()
    {
        GameHost.OpenHero("MiddlePage/mGrid/000");
        Send("HeroInfoPanel(Clone)", "OnEquipmentButton");
    }

    [Fact]
    public void AHeroWearsAnItemFromTheBag()
    {
        using (new GameHost())
        {
            OpenRagnarsEquipment();
            Assert.Equal("[00FF00]Can equip[-]", GameHost.Text("mEquipmentGroup/EquipList2/StateFalg"));
            Send("mEquipmentGroup/EquipList2", "OnClickEquip");
            Assert.Equal("Iron Sword", GameHost.Text("EquipPanelInstance/EquipName"));

            Send("EquipPanelInstance", "OnEquipedButton");
            Assert.True(GameHost.RunUntil(() => Ragnar().bEquipedByPos(3)));
            Assert.Null(GameHost.Find("mEquipmentGroup/EquipList2/StateFalg"));
            Assert.NotNull(GameHost.Find("mEquipmentGroup/EquipList2/Icon/Equipment_eff(Clone)"));
            Assert.Equal(1, BagData.GetItemCount(2003));
        }
    }

    [Fact]
    public void TheWorldMapsEnchantWindowFeedsTwoItemsToTheFirstHerosFirstWornSlot()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 8);
            Assert.Equal("Ragnar", GameHost.Text("EnchantPanel(Clone)/HeroName"));
            Assert.Equal("Iron Helm", GameHost.Text("EquipNameLabel"));
            Assert.Equal("0/10", GameHost.Text("BarLabel"));

            string[] materials = Materials();
            Send(materials[0], "OnClickItem");
            Send(materials[1], "OnClickItem");
            Assert.Equal("1000", GameHost.Text("TakeMoneyLabel"));
            Send("EnchantPanel(Clone)", "OnEnchantButton");

            Assert.True(GameHost.RunUntil(() => PlayerDetailData.getCurrent().gold == 14800));
            Assert.Equal(2, Ragnar().equipBaseDataList[0].sagecraftLevel);
            Assert.NotNull(GameHost.Find("EnchantPanel(Clone)/EquipList0/EnchantStars1"));
            Assert.Equal("Fully enchanted", GameHost.Text("BarLabel"));
            Assert.Equal(0, BagData.GetItemCount(2004));
            Assert.Null(GameHost.Find(materials[1]));
        }
    }

    /// <summary>
    /// What a slot offers follows the bag and the hero's level: an item above the hero's level is
    /// refused with a tip, an item the bag lacks offers only where to get it, and a worn one offers
    /// enchanting, which opens the enchant window on that hero and slot alone.
    /// </summary>
    [Fact]
    public void ASlotOffersWearingOnlyForAnItemInTheBagAtTheHerosLevelAndEnchantingOnceWorn()
    {
        using (new GameHost())
        {
            OpenRagnarsEquipment();
            Assert.Equal("[FFFF00]Level too low[-]", GameHost.Text("mEquipmentGroup/EquipList3/StateFalg"));
            Send("mEquipmentGroup/EquipList3", "OnClickEquip");
            Assert.NotNull(GameHost.Find("EquipPanelInstance/EquipButton"));
            Send("EquipPanelInstance", "OnEquipedButton");
            Assert.Equal("The hero's level is too low for this item.", GameHost.Tip());

            Send("EquipPanelInstance", "OnCloseButton");
            Assert.Equal("[999999]Not owned[-]", GameHost.Text("mEquipmentGroup/EquipList4/StateFalg"));
            Send("mEquipmentGroup/EquipList4", "OnClickEquip");
            Assert.Equal("Owned: [00FF00]0[-]", GameHost.Text("EquipPanelInstance/OwnNum"));
            Assert.Null(GameHost.Find("EquipPanelInstance/EquipButton"));
            Assert.NotNull(GameHost.Find("EquipPanelInstance/GainPathButton"));
            Send("EquipPanelInstance", "OnEquipedButton");

            GameHost.Settle();
            Assert.Null(GameHost.Find("DlgTipWait(Clone)"));
            Assert.False(Ragnar().bEquipedByPos(4));
            Assert.False(Ragnar().bEquipedByPos(5));

            Send("EquipPanelInstance", "OnCloseButton");
            Send("mEquipmentGroup/EquipList1", "OnClickEquip");
            Assert.Null(GameHost.Find("EquipPanelInstance/EquipButton"));
            Send("EquipPanelInstance", "OnEnchantButton");
            Assert.Equal("Iron Mail", GameHost.Text("EnchantPanel(Clone)/EquipNameLabel"));
            Assert.NotNull(GameHost.Find("EquipsSelectedFrame1"));
            Assert.Null(GameHost.Find("EnchantPanel(Clone)/HeroRoot"));
        }
    }

    /// <summary>
    /// The enchant request goes only with a slot, a material and the gold: picks stop at the bag's
    /// count and cost 50 gold an exp point, a full slot takes no more, and a hero with nothing worn
    /// has no slot to enchant.
    /// </summary>
    [Fact]
    public void EnchantingNeedsAWornSlotAMaterialAndTheGoldAndStopsAtTheTopLevel()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameHost.Find("WorldUI").SendMessage("openFunctionID", 8);
            Send("EnchantPanel(Clone)", "OnEnchantButton");
            Assert.Equal("Choose the items to feed it.", GameHost.Tip());

            string[] materials = Materials();
            Send(materials[1], "OnClickItem");
            Send(materials[1], "OnClickItem");
            Assert.Equal("1/1", GameHost.Text(materials[1] + "/CountLabel"));
            Assert.Equal("500", GameHost.Text("TakeMoneyLabel"));
            Assert.Equal("0/10", GameHost.Text("BarLabel"));
            Assert.Equal("Strength growth   10[00FF00] + 1[-]", GameHost.Text("AttributeList0"));

            Send(materials[0], "OnClickItem");
            Assert.Equal("Fully enchanted", GameHost.Text("BarLabel"));
            Send(materials[0], "OnClickItem");
            Assert.Equal("This item cannot be enchanted any further.", GameHost.Tip());
            Assert.Equal("1/2", GameHost.Text(materials[0] + "/CountLabel"));
            Send(materials[0], "OnDeleteButton");
            Assert.Equal("0/10", GameHost.Text("BarLabel"));
            Assert.Equal("2", GameHost.Text(materials[0] + "/CountLabel"));

            ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, 400L);
            Send("EnchantPanel(Clone)", "OnEnchantButton");
            Assert.Equal("Not enough gold.", GameHost.Tip());
            GameHost.Settle();
            Assert.Null(GameHost.Find("DlgTipWait(Clone)"));
            Assert.Equal(0, Ragnar().equipBaseDataList[0].sagecraftLevel);

            Send("mHeroGrid/mHeroPref(Clone)[2]", "choose");
            Assert.Equal("Torvin", GameHost.Text("EnchantPanel(Clone)/HeroName"));
            Assert.Null(GameHost.Find("EnchantPanel(Clone)/ItemsRoot"));
            Send("EnchantPanel(Clone)", "OnEnchantButton");
            Assert.Equal("Choose an item to enchant.", GameHost.Tip());
        }
    }
}
