/*
 * Fills a stage entry in a list: the wave number, a localized description, a difficulty icon and a
 * background. If the player's level is below the stage's openLevel, the greyed-out variants are
 * used. A click reports the stage ID through ClickEvent.
 */
using UnityEngine;

/// <summary>
/// 关卡详情显示子节点
/// </summary>
public class TimeDetailItem : MonoBehaviour
{
    /// <summary>
    /// 背景图的材质
    /// </summary>
    public UITexture BGSprite;
    public UISprite icon;
    public UILabel textLabel;
    public UILabel WaveLabel;
    public EventWithOneArg<int> ClickEvent;
    private int mExoticID;
    /// <summary>
    /// 关卡子节点 初始化
    /// </summary>
    public void InitItem(InfiniteRoadBattleMetadata data)
    {
        mExoticID = data.exoticID;
        WaveLabel.text = string.Format(Localization.Get("Wave"), data.strikeNumber);
        textLabel.text = Localization.Get(data.exoticDescriptionID.ToString());

        //初始化时先判断一下是否开启
        icon.spriteName = GetDifficultIconStr(data.exoticDifficulty);
        // The unlock level is looked up again by the stored ID instead of being read from data.
        int openLevel = InfiniteRoadBattleDataStore.getDataByBattleID(mExoticID).openLevel;
        bool flag = PlayerDetailData.getCurrent().level >= openLevel;
        if (!flag)
        {
            // Locked stages use the icon name plus "_an", grey text (153, 153, 153) and the
            // matching "_an" background texture; unlocked stages use the plain icon, cyan text and
            // the normal texture.
            icon.spriteName = GetDifficultIconStr(data.exoticDifficulty) + "_an";
            textLabel.color = UsefulMath.color256(153, 153, 153, 255);
            BGSprite.mainTexture = Resources.Load("Texture/Others/chuansongzhen_frame_nanduxuanze_an") as Texture;
        }
        else
        {
            icon.spriteName = GetDifficultIconStr(data.exoticDifficulty);
            textLabel.color = Color.cyan;
            BGSprite.mainTexture = Resources.Load("Texture/Others/chuansongzhen_frame_nanduxuanze") as Texture;
        }
    }


    public void OnClickItem()
    {
        // Nothing happens unless a listener is attached; otherwise the listener gets this item's
        // stage ID.
        if(ClickEvent != null)
        {
            ClickEvent(mExoticID);
        }
    }

    /// <summary>
    /// 根据难度返回图标
    /// </summary>
    public string GetDifficultIconStr(int difficult)
    {
        string imagestr = string.Empty;
        // Difficulties 0 to 3 map to the easy, normal, hard and hell icons. Any other value
        // returns an empty string, so a locked stage with difficulty 7 gets the sprite name "_an".
        switch (difficult)
        {
            case 0:
                imagestr = "icon_easy";
                break;
            case 1:
                imagestr = "icon_normal";
                break;
            case 2:
                imagestr = "icon_hard";
                break;
            case 3:
                imagestr = "icon_hell";
                break;
        }
        return imagestr;
    }
}
