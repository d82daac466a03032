using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The main-line battle: from a level's fight button through the formation and the battle to the result and back.</summary>
public class BattleJobTests
{
    const string Cell = "stageMapCell(Clone)";

    /// <summary>Opens level 1-1's window from the world map's stage map, and starts its fight.</summary>
    static GameObject OpenFormationOfLevelOneOne() { return OpenFormationOfLevel(0); }

    /// <summary>Opens the window of chapter 1's level at this place from the world map's stage map, and starts its fight.</summary>
    static GameObject OpenFormationOfLevel(int place)
    {
        GameHost.FreshMapPages();
        GameHost.Find("WorldUI").SendMessage("openFunctionID", 2);
        GameHost.Settle();
        FingerGestures.RaiseSwipe(Vector2.zero, FingerGestures.SwipeDirection.Right, 1000f);
        GameHost.Settle(0.2);
        GameHost.Find(Cell + "/LevelsList" + place).SendMessage("OnDetail");
        GameHost.Find("StageLevel(Clone)").SendMessage("OnFightButtonClick");
        Assert.True(GameHost.RunUntil(() => GameHost.Find("FormationPanel_MainLine(Clone)") != null));
        GameHost.Settle(3);
        return GameHost.Find("FormationPanel_MainLine(Clone)");
    }

    /// <summary>Picks the heroes at these places of the list and confirms the fewer than five with the dialog's OK.</summary>
    static void Fight(GameObject formation, params string[] places)
    {
        foreach (string i in places) formation.SendMessage("chooseHeroWithStr", i);
        formation.SendMessage("sure");
        Assert.Equal("Up to 5 heroes can fight. Fight with fewer?", GameHost.Text("DlgTipYesNo(Clone)/ContentLabel"));
        GameHost.Find("DlgTipYesNo(Clone)").SendMessage("OnClickOKButton");
    }

    [Fact]
    public void ALevelIsFoughtFromTheFormationToTheWinPanelAndTheWorldMapComesBack()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            Fight(OpenFormationOfLevelOneOne(), "3", "4", "5");
            // Sela, Kade and Mira (heroes 1004..1006) against the fight's two monsters.
            Assert.True(GameHost.RunUntil(() => Singleton<HeroManager>.Instance.getAllHeroes().Count == 5));
            Assert.Equal(3, Singleton<HeroManager>.Instance.getFriends().Count);
            // the panel rolls its numbers in after the end reply
            Assert.True(GameHost.RunUntil(() => GameHost.Text("WinPanel(Clone)/labelGold") == "+420", 60));
            Assert.Equal("+100", GameHost.Text("WinPanel(Clone)/labelExpAdd"));
            // the exp lifts the team to level 13, and the end reply keeps the player's progress (2-1)
            Assert.True(GameHost.RunUntil(() => GameHost.Text("DlgTipTeamUpdate(Clone)/NowLevel") == "Lv.13", 10));
            Assert.Equal(3011, Singleton<DataManager>.Instance.getData<StageData>().currentNormalFightId);
            GameHost.Find("DlgTipTeamUpdate(Clone)").SendMessage("OnCloseButton");
            Assert.True(GameHost.RunUntil(() => GameHost.Text("labelCount") == "2", 10));
            Assert.NotNull(GameHost.Find("WinPanel(Clone)/finalStars0"));
            Assert.Empty(Singleton<HeroManager>.Instance.getEnemies().FindAll(h => h.property.hp > 0));
            // the level's attempts come back from the level update the end reply asks for
            Assert.True(GameHost.RunUntil(() => Singleton<DataManager>.Instance.getData<StageData>().getLevelDataWithSplit(101).fightCount == 1));

            GameHost.Find("WinPanel(Clone)").SendMessage("exit");
            // the world map comes back (and asks the stand-in for the player's data again)
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelName") == "alice", 30));
            Assert.Equal(GameStateType.WorldMapState, Singleton<GameStateManager>.Instance.currentState);
        }
    }

    /// <summary>The formation's power is the chosen heroes' battle points: positive, and more for the same hero ten levels up.</summary>
    [Fact]
    public void TheFormationsPowerIsPositiveAndGrowsWithTheHerosLevel()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            GameObject formation = OpenFormationOfLevelOneOne();
            formation.SendMessage("chooseHeroWithStr", "3");
            int power = int.Parse(GameHost.Text("FormationPanel_MainLine(Clone)/labelPower").Substring("Power ".Length));
            Assert.True(power > 0);
            HeroCardData.getHeroCardUnitData(1004).heroBaseData.heroLevel += 10;
            formation.SendMessage("chooseHeroWithStr", "3");
            // taken out again, the hero no longer counts
            Assert.Equal("Power 0", GameHost.Text("FormationPanel_MainLine(Clone)/labelPower"));
            formation.SendMessage("chooseHeroWithStr", "3");
            Assert.True(int.Parse(GameHost.Text("FormationPanel_MainLine(Clone)/labelPower").Substring("Power ".Length)) > power);
        }
    }

    /// <summary>The last wave's first fallen monster drops the level's gold and item: a tap collects the coin, which the battle's gold counts.</summary>
    [Fact]
    public void ATappedTreasureIsCollectedAndItsGoldCounts()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            Fight(OpenFormationOfLevelOneOne(), "3", "4", "5");
            Treasure coin = null;
            Assert.True(GameHost.RunUntil(() => (coin = System.Array.Find(Object.FindObjectsOfType<Treasure>(), t => t.name.StartsWith("Coin"))) != null, 60));
            FingerGestures.RaiseTap(Camera.main.WorldToScreenPoint(coin.transform.position));
            Engine.Frame(0.05f);
            // opened at once, well before the five seconds after which it opens by itself
            Assert.True(coin == null);
            NumberRoller gold = (NumberRoller)typeof(BattleUI).GetField("labelGold", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Object.FindObjectOfType<BattleUI>());
            Assert.True(GameHost.RunUntil(() => gold.CurrentNumber == 120, 5));
        }
    }

    /// <summary>Level 1-2's aid row brings a monster in on the player's side in its first round, a guest that fights by itself.</summary>
    [Fact]
    public void ALevelsAidJoinsThePlayersSideInItsRound()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            Fight(OpenFormationOfLevel(1), "3", "4");
            Assert.True(GameHost.RunUntil(() => Singleton<HeroManager>.Instance.getFriends().Exists(h => h.isGuest), 30));
            Hero guest = Singleton<HeroManager>.Instance.getFriends().Find(h => h.isGuest);
            Assert.Equal(1004, guest.property.heroID);
            Assert.True(guest.isAuto);
            Assert.Equal(3, Singleton<HeroManager>.Instance.getFriends().Count);
            // the fight's one round holds the two monsters its row lists (3002 and 3004: Lyra and Sela)
            Assert.Equal("1/1", GameHost.Text("BattleUI/labelRound"));
            Assert.Equal(new[] { 1002, 1004 }, Enemies().Select(h => h.property.heroID).OrderBy(i => i));
        }
    }

    [Fact]
    public void OneHeroAloneFallsToTheTwoMonstersAndTheLosePanelShows()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            Fight(OpenFormationOfLevelOneOne(), "3");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("LosePanel(Clone)") != null, 60));
            Assert.Null(GameHost.Find("WinPanel(Clone)"));
            Assert.Empty(Singleton<HeroManager>.Instance.getFriends().FindAll(h => h.property.hp > 0));
        }
    }

    [Fact]
    public void DamageAndCriticalHitsFollowTheFormulasWithTheLoadedConstants()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            ConstMetadata c = ConstDataStore.getDefault();
            // A skill's damage is its value plus the attacker's attribute times its factor; a negative attribute adds nothing.
            Assert.Equal(160f, Formulas.calculateSkillDamage(100f, 1.5f, 40f, false));
            Assert.Equal(100f, Formulas.calculateSkillDamage(100f, 1.5f, -40f, false));
            float rolled = Formulas.calculateSkillDamage(100f, 1.5f, 40f);
            Assert.InRange(rolled, 152f, 168f);

            // A critical hit adds its strength in percent; armor above the pierce divides, below it multiplies.
            float plain = Formulas.calculatePhysicalDamage(20f, 5f, 160f, 0f, 50f);
            float critical = Formulas.calculatePhysicalDamage(20f, 5f, 160f, 1f, 50f);
            Assert.Equal(160f * 100f / (100f + 15f * c.conPhysicalArmor), plain, 3);
            Assert.Equal(plain * 1.5f, critical, 3);
            Assert.Equal(160f * 150f * (100f + 15f * c.conPhysicalArmor) * 0.0001f, Formulas.calculatePhysicalDamage(5f, 20f, 160f, 1f, 50f), 3);
            Assert.Equal(160f * (1 + 10f * c.conMagicStrength) * (100f + 15f * c.conMagicResist) * 0.0001f * 100f, Formulas.calculateMagicalDamage(5f, 10f, 20f, 160f, 0f, 50f), 3);

            // The critical chance and the level gap stay within the constants' bounds.
            Assert.InRange(Formulas.calculatePhysicalCrital(1000f, 5), 0f, c.conMaxCriticalRate);
            Assert.InRange(Formulas.calculateLevelDelta(30, 1), -c.conMaxLvGap, c.conMaxLvGap);
        }
    }

    [Fact]
    public void TheHurtStatisticsShowEachHerosDamageAfterTheFight()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            Fight(OpenFormationOfLevelOneOne(), "3");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("LosePanel(Clone)") != null, 60));
            GameHost.Find("LosePanel(Clone)").SendMessage("showDamage");
            Assert.True(GameHost.RunUntil(() => GameHost.Find("HurtStatisticsPanel(Clone)") != null));
            Hero sela = Friends()[0];
            Assert.Equal("Sela", GameHost.Text("HurtStatisticsPanel(Clone)/FriendCells0/tHeroCell/labelName"));
            Assert.Equal(Mathf.Round(sela.property.totalDamage).ToString(), GameHost.Text("HurtStatisticsPanel(Clone)/FriendCells0/HurtValueLabel"));
            Assert.True(sela.property.totalDamage > 0);
            Assert.Null(GameHost.Find("HurtStatisticsPanel(Clone)/FriendCells1/ShowObject"));
            for (int i = 0; i < 2; i++)
                Assert.Equal(Mathf.Round(Enemies()[i].property.totalDamage).ToString(), GameHost.Text("HurtStatisticsPanel(Clone)/EmeryCells" + i + "/HurtValueLabel"));
        }
    }

    [Fact]
    public void ANewPlayerWatchesTheShowBattleFromLoginAndThenTheWorldMapOpens()
    {
        using (new GameHost())
        {
            // a new player has not seen the opening show: guide 999 is not among the finished ones
            GameHost.Login("bob");

            // the show's own two sides fight: Kade and Mira against Ragnar and Lyra
            Assert.True(GameHost.RunUntil(() => Singleton<GameStateManager>.Instance.currentState == GameStateType.ShowBattleMapState
                && Singleton<HeroManager>.Instance.getAllHeroes().Count == 4, 30));
            Assert.Equal(new[] { 1005, 1006 }, Friends().ConvertAll(h => h.property.heroID).ToArray());
            Assert.Equal(new[] { 1001, 1002 }, Enemies().ConvertAll(h => h.property.heroID).ToArray());
            Assert.True(GameHost.RunUntil(() => Enemies().TrueForAll(h => h.property.hp <= 0), 60));

            // the show ends, the intro counts as seen and the world map opens with the player's own heroes again
            Assert.True(GameHost.RunUntil(() => GameHost.Text("PlayerInformation/labelName") == "bob", 60));
            Assert.Contains(999, Singleton<GuideManager>.Instance.closeList);
            Assert.NotNull(HeroCardData.getHeroCardUnitData(1001));
        }
    }

    static List<Hero> Friends() { return Singleton<HeroManager>.Instance.getFriends(); }
    static List<Hero> Enemies() { return Singleton<HeroManager>.Instance.getEnemies(); }

    [Fact]
    public void RagnarsSecondAndThirdSkillsFireInTheFightAndLeaveTheirBuffs()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            // Ragnar (skills 2 and 3 learned), Lyra (skill 2) and Torvin
            Fight(OpenFormationOfLevelOneOne(), "0", "1", "2");
            Assert.True(GameHost.RunUntil(() => Singleton<HeroManager>.Instance.getAllHeroes().Count == 5));
            Hero ragnar = Friends().Find(h => h.property.heroID == 1001);
            Assert.Equal(100122, SkillDataStore.getDataByLevelAndPrototypeID(ragnar.property.secondSkillLevel, ragnar.property.secondSkillId).skillID);
            // skill 2 poisons the monster it strikes; skill 3 gives Ragnar Might
            Assert.True(GameHost.RunUntil(() => Enemies().Exists(e => e.buffManager.hasBuff(30001)), 30));
            Assert.True(GameHost.RunUntil(() => ragnar.buffManager.hasBuff(30002), 30));
        }
    }

    [Fact]
    public void AHeroStrikesOnceAnAttackInterval()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            Fight(OpenFormationOfLevelOneOne(), "3");
            Assert.True(GameHost.RunUntil(() => Singleton<HeroManager>.Instance.getAllHeroes().Count == 3));
            Hero sela = Friends()[0];
            List<float> strikes = new List<float>();
            sela.animationTrigger.skillAniActiveEvent += () => strikes.Add(Time.time);
            Assert.True(GameHost.RunUntil(() => strikes.Count >= 4, 30));
            for (int i = 1; i < strikes.Count; i++)
                Assert.True(strikes[i] - strikes[i - 1] >= sela.property.attackInterval - 0.05f, "strike " + i + " after " + (strikes[i] - strikes[i - 1]));
        }
    }

    /// <summary>A side's hero made from the owned card, as a battle makes it; it stands until told.</summary>
    static Hero MakeHero(HeroGroup group, int heroID)
    {
        Hero hero = Singleton<HeroManager>.Instance.createHero(group, HeroDataStore.getModelIdOfAvatarIndex(HeroDataStore.getDataByHeroID(heroID), 0));
        hero.configHero(HeroPropertyConfig.configFromHeroCard(HeroCardData.getHeroCardUnitData(heroID)), false);
        return hero;
    }

    /// <summary>Runs frames for these seconds of game time.</summary>
    static void Play(float seconds)
    {
        for (int i = Mathf.RoundToInt(seconds / 0.05f); i > 0; i--) Engine.Frame(0.05f);
    }

    [Fact]
    public void PoisonHurtsEachSecondOfItsTimeAndMightRaisesAttackUntilItEnds()
    {
        using (new GameHost())
        {
            GameHost.EnterWorldMap();
            Hero ragnar = MakeHero(HeroGroup.Friend, 1001);
            Hero lyra = MakeHero(HeroGroup.Enemy, 1002);
            Skill skill = Singleton<SkillManager>.Instance.createSkill(10012, ragnar.property.heroModelID);
            skill.master = ragnar;
            // with no level gap neither hero's hits are critical
            ragnar.property.heroLevel = lyra.property.heroLevel;

            // Poison: 20 plus half Ragnar's magical attack as a magical hit through Lyra's armour, once at once and then each second of its 3.5.
            float matk = ragnar.property.getProperty(HeroAttributeType.MagicalAttack);
            float tick = Formulas.calculateMagicalDamage(lyra.property.getProperty(HeroAttributeType.MagicalArmor), matk, ragnar.property.getProperty(HeroAttributeType.MagicalArmorPierce),
                Formulas.calculateSkillDamage(20f, 0.5f, matk, false), 0f, ragnar.property.getProperty(HeroAttributeType.CritalStrength));
            float hp = lyra.property.hp;
            lyra.buffManager.addABuff(30001, skill);
            Assert.True(lyra.buffManager.hasBuff(30001));
            Assert.InRange(hp - lyra.property.hp, 0.95f * tick, 1.05f * tick);
            Play(5f);
            Assert.False(lyra.buffManager.hasBuff(30001));
            Assert.InRange(hp - lyra.property.hp, 4 * 0.95f * tick, 4 * 1.05f * tick);
            // to a tenth: Lyra's float health of some 26000 holds no finer difference
            Assert.Equal(hp - lyra.property.hp, ragnar.property.magicalDamage, 1);

            // Might: 10 more physical attack while it lasts; cast again it takes the place of the first, not adding to it.
            float atk = ragnar.property.getProperty(HeroAttributeType.PhysicalAttack);
            ragnar.buffManager.addABuff(30002, skill);
            Play(2f);
            ragnar.buffManager.addABuff(30002, skill);
            Assert.Equal(atk + 10f, ragnar.property.getProperty(HeroAttributeType.PhysicalAttack));
            Play(4f);
            Assert.True(ragnar.buffManager.hasBuff(30002));
            Play(1.5f);
            Assert.False(ragnar.buffManager.hasBuff(30002));
            Assert.Equal(atk, ragnar.property.getProperty(HeroAttributeType.PhysicalAttack));
        }
    }
}
