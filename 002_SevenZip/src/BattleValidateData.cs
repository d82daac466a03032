/*
 * Sends friendly and enemy hero stats to the server for checking. generateArray turns each hero
 * list into a JSON array of compact per-hero objects. requestBattleValidateData places the two
 * arrays under friends and enemies and sends them with code 4008. Heroes that are guest, summoned
 * or shaped are left out, so an array can be shorter than the list it came from.
 */
using System.Collections.Generic;

public class BattleValidateData : BaseData
{
    public BattleValidateData()
    {

    }

    public static void requestBattleValidateData(List<Hero> pFriends, List<Hero> pEnemies)
    {
        SimpleJSON.JSONClass tJson = new SimpleJSON.JSONClass();
        SimpleJSON.JSONArray tFriendData = generateArray(pFriends);
        SimpleJSON.JSONArray tEnemyData = generateArray(pEnemies);
        tJson["friends"] = tFriendData;
        tJson["enemies"] = tEnemyData;

        Singleton<NetworkManager>.Instance.sendData(4008, tJson);
    }

    public static SimpleJSON.JSONArray generateArray(List<Hero> pHeroes)
    {
        SimpleJSON.JSONArray tArray = new SimpleJSON.JSONArray();

        foreach (Hero tHero in pHeroes)
        {
            // The empty branch is how guest, summoned and shaped heroes are skipped; for example,
            // a list of five heroes with one summoned yields four objects.
            if (tHero.isGuest || tHero.isSummoned || tHero.isShaped)
            {
            }
            else
            {
                // Each object carries the hero ID, level, four skill levels and one value per
                // HeroAttributeType under the short keys shown. These key names and their pairing
                // with attributes are the message content, so changing a key changes what is sent.
                SimpleJSON.JSONClass tClass = new SimpleJSON.JSONClass();
                tClass["ID"] = tHero.property.heroID;
                tClass["LV"] = tHero.property.heroLevel;
                tClass["BP"] = tHero.property.getProperty(HeroAttributeType.CombatValue);
                tClass["P"] = tHero.property.getProperty(HeroAttributeType.Power);
                tClass["A"] = tHero.property.getProperty(HeroAttributeType.Agility);
                tClass["I"] = tHero.property.getProperty(HeroAttributeType.Intelligence);
                tClass["PAt"] = tHero.property.getProperty(HeroAttributeType.PhysicalAttack);
                tClass["MAt"] = tHero.property.getProperty(HeroAttributeType.MagicalAttack);
                tClass["PAr"] = tHero.property.getProperty(HeroAttributeType.PhysicalArmor);
                tClass["MAr"] = tHero.property.getProperty(HeroAttributeType.MagicalArmor);
                tClass["PArP"] = tHero.property.getProperty(HeroAttributeType.PhysicalArmorPierce);
                tClass["MArP"] = tHero.property.getProperty(HeroAttributeType.MagicalArmorPierce);
                tClass["PC"] = tHero.property.getProperty(HeroAttributeType.PhysicalCrital);
                tClass["MC"] = tHero.property.getProperty(HeroAttributeType.MagicalCrital);
                tClass["ASA"] = tHero.property.getProperty(HeroAttributeType.AttackSpeedAddition);
                tClass["CS"] = tHero.property.getProperty(HeroAttributeType.CritalStrength);
                tClass["D"] = tHero.property.getProperty(HeroAttributeType.Dodge);
                tClass["H"] = tHero.property.getProperty(HeroAttributeType.Hemophagia);
                tClass["C"] = tHero.property.getProperty(HeroAttributeType.Cure);
                tClass["RH"] = tHero.property.getProperty(HeroAttributeType.RecoverHp);
                tClass["RM"] = tHero.property.getProperty(HeroAttributeType.RecoverMp);
                tClass["MH"] = tHero.property.getProperty(HeroAttributeType.MaxHp);
                tClass["MM"] = tHero.property.getProperty(HeroAttributeType.MaxMp);
                tClass["S1"] = tHero.property.uniqueSkillLevel;
                tClass["S2"] = tHero.property.secondSkillLevel;
                tClass["S3"] = tHero.property.thirdSkillLevel;
                tClass["S4"] = tHero.property.forthSkillLevel;

                tArray.Add(tClass);
            }
        }
        // Objects keep the order of pHeroes; an empty list, or one where every hero is skipped,
        // returns an empty array.
        return tArray;
    }
}
