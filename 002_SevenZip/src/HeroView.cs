/*
 * Fills one hero card from the hero's runtime data and static metadata: name, level, attribute
 * icon, stars, equipment slots, quality frame, rarity and a rendered model view. Init is the entry
 * point, and a negative id hides the card's root instead. The card listens for single-hero change
 * events and re-runs Init only when the changed hero is the one it shows. A click forwards the
 * shown hero id to OnClickDelegate.
 */
using UnityEngine;
using System.Collections.Generic;


public class HeroView : PageTableViewCell
{
    public ModelDynamicCard Card;
    public EventWithOneArg<int>   OnClickDelegate;
    HeroCardUnitData mHeroCardUnitData;
    HeroMetadata mHeroMetadata;

    public UISprite Tips;

    public UILabel NameLabel;
    public UILabel LvelLabel;

    public UISprite TypeSprite;
    public UITexture FrameColorTexture;
    public UISprite ColorSprite;
    public UISprite BorderSprite;
    public UISprite RaritySprite;
    public UILabel RarityLabel;
    public List<UISprite> Starts;
    public List<EquipIcon> Equips;

    public GameObject RootObject;

    public GameObject WhiteEff;
    public GameObject GreenEff;
    public GameObject BlueEff;
    public GameObject PurpleEff;

    

    void Awake(){
        // Refreshes this card when the hero it shows changes.
        AddEventHandler(HeroDataEvent.SingleHeroDataChange.ToString(), HeroDataChangeHandle );
    }

    /// <summary>
    /// Id &lt; 0 is the blank-card signal sent by HeroPage. If either data lookup returns null, the
    /// root stays active but nothing below is refreshed, so the card keeps whatever it showed
    /// before.
    /// </summary>
    public void Init( int Id )
    {
        if(Id < 0){
            RootObject.gameObject.SetActive(false);
            return;
        }
        RootObject.gameObject.SetActive(true);

        mHeroCardUnitData = HeroCardData.getHeroCardUnitData(Id);
        mHeroMetadata = HeroDataStore.getDataByHeroID( Id );

        if (mHeroCardUnitData == null || mHeroMetadata == null)
            return;

        //tips更新
        Tips.gameObject.SetActive( mHeroCardUnitData.IsShowTips() || mHeroCardUnitData.IsShowStarTips()  || mHeroCardUnitData.IsShowSkillTipsTotal() );

        NameLabel.text = HeroDataStore.getNameOfAvatarIndex(mHeroMetadata ,   mHeroCardUnitData.heroBaseData.avatarIndex );
        LvelLabel.text = mHeroCardUnitData.heroBaseData.heroLevel.ToString();
        TypeSprite.spriteName = NounMapper.GetAttrIconSpriteName( (HeroMainAttribute)mHeroMetadata.mainAttribute );
        // Stars are shown by index; with star = 3, the first three entries of Starts are on and
        // the rest are off.
        for (int i = 0; i < Starts.Count; i++)
            Starts[i].gameObject.SetActive(i < mHeroCardUnitData.heroBaseData.star );

        // Slot positions are 1-based in the data calls, so Equips[0] maps to position 1. An
        // equipped slot shows the item icon. An empty slot hides the icon and shows AddFlag unless
        // the seat state is EquipNOwned, and the flag sprite comes from the add state.
        for (int i = 0; i < Equips.Count; i++)
        {
            int itemId = HeroEquipData.GetEquipIdByPos(i + 1, mHeroCardUnitData.heroBaseData.heroId, mHeroCardUnitData.heroBaseData.quality);
            ItemMetadata itemData = ItemDataStore.getItemData(itemId);
            Equips [i].FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(itemData.colour);
            if(mHeroCardUnitData.bEquipedByPos(i + 1)){
                Equips[i].Icon.gameObject.SetActive(true);
                Equips [i].Icon.mainTexture = ResourceLoader.loadItemIcon(itemData.itemIcon);
                Equips[i].AddFlag.gameObject.SetActive (false);
            }else{                
                Equips[i].Icon.gameObject.SetActive(false);          
                SeateState state = HeroEquipData.GetSeateState(itemId , mHeroCardUnitData.heroBaseData.heroLevel);
                switch (state)
                {
                    case SeateState.EquipNOwned:
                    Equips[i].AddFlag.gameObject.SetActive(false);
                    break;
                    default:
                    Equips[i].AddFlag.gameObject.SetActive(true);
                    break;
                }
                Equips[i].AddFlag.spriteName = NounMapper.GetAddStateStr (HeroEquipData.GetAddState(itemId , mHeroCardUnitData.heroBaseData.heroLevel));
            }         
        }

        int ColorType = 0;
        int BorderType = 0;
        // The quality value is split into a colour type and a border type. A ColorType from 0 to 3
        // turns on exactly one of the white, green, blue and purple effects below, and any other
        // value turns all four off. The border sprite shows only when BorderType is above zero.
        Tools.getColorAndBorder(mHeroCardUnitData.heroBaseData.quality , out ColorType , out BorderType );
        FrameColorTexture.mainTexture = ResourceLoader.loadHeroColorFrame(ColorType) ;
        ColorSprite.spriteName = NounMapper.GetColorSpriteName((HeroColorType)ColorType);
        BorderSprite.spriteName = NounMapper.GetBorderSpriteName(BorderType);
        RaritySprite.spriteName = NounMapper.GetRaritySpriteName(mHeroMetadata.heroRarity);
        RarityLabel.text = NounMapper.GetShortRarityText(mHeroMetadata.heroRarity);

        BorderSprite.gameObject.SetActive( BorderType > 0);
        WhiteEff.SetActive(ColorType == 0);
        GreenEff.SetActive(ColorType == 1);
        BlueEff.SetActive(ColorType == 2);
        PurpleEff.SetActive(ColorType == 3);

        // The camera is looked up in ModelInstanceMgr and handed to Card.Init, which points it at
        // this card's render texture. A null camera leaves the card's texture unchanged.
        Camera pCamera = Singleton<ModelInstanceMgr>.Instance.GetCardCamera(mHeroCardUnitData.heroBaseData.heroId);
        Card.Init( pCamera );
    }

    /// <summary>
    /// Passes the hero id from the last successful Init; nothing happens when no handler is
    /// attached.
    /// </summary>
    public void OnClickEvent( )
    {
        if (OnClickDelegate != null)
            OnClickDelegate(mHeroCardUnitData.heroBaseData.heroId);
    }

    /// <summary>
    /// args[0] must be a HeroCardUnitData. Only the card showing that hero re-initialises, then
    /// switches that hero's card camera off.
    /// </summary>
    private void HeroDataChangeHandle(params object[] args)
    {
        HeroCardUnitData heroUnitData = (HeroCardUnitData)args[0];
        if (!RootObject.activeSelf || mHeroCardUnitData == null || mHeroCardUnitData.heroBaseData.heroId != heroUnitData.heroBaseData.heroId)
            return;
        Init(heroUnitData.heroBaseData.heroId);
        Singleton<ModelInstanceMgr>.Instance.SetCardCamera(heroUnitData.heroBaseData.heroId, false);
    }

}
