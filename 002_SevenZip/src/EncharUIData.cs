/*
 * Carries a hero card and an equipment seat into the enchant UI. The seat defaults to -1, and
 * heroId is copied from the card.
 */
using UnityEngine;
public class EncharUIData{
    public int equipSeat;
    public int heroId;
    public bool bSingleHero;
    public HeroCardUnitData heroCardUnitData;
    public EncharUIData(HeroCardUnitData tUnitData,int pSeat=-1,bool pSingleHero=false){heroId=tUnitData.heroBaseData.heroId;heroCardUnitData=tUnitData;bSingleHero=pSingleHero;equipSeat=pSeat;}
}
