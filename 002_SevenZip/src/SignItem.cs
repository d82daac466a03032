using UnityEngine;

/// <summary>
///此 itemPrefab 情况：
///1.不是签到过的
///2.可能签到、可能补签
/// </summary>
public class SignItem : MonoBehaviour
{
    /// <summary>
    /// 领取奖励 The clickable button.
    /// </summary>
    public BoxCollider clickButton = null;

    /// <summary>
    /// 已领取图标 The gained sprite.
    /// </summary>
    public GameObject GainedSprite = null;

    /// <summary>
    /// 已领取日期 The day number label.
    /// </summary>
    public UILabel DayNumLabel = null;

    /// <summary>
    /// 奖励图标 The icon sprite.
    /// </summary>
    public UITexture IconSprite = null;

    /// <summary>
    /// 图标边框 The frame sprite.
    /// </summary>
    public UISprite FrameSprite = null;

    /// <summary>
    /// 奖励数量 The count label.
    /// </summary>
    public UILabel CountLabel = null;

    /// <summary>
    /// 显示英雄的情况下显示边框 The border sprite.
    /// </summary>
    public UISprite BorderSprite = null;

    /// <summary>
    /// 更加通用的图标图片 The item icon.
    /// </summary>
    public ItemIconNormal mItemIcon = null;

    /// <summary>
    ///可以补签的情况下（notSigned）签到的事件
    /// </summary>
    public EventWithOneArg<int> ClickEvent;

    /// <summary>
    /// 此项在签到表里的位置 The index.
    /// </summary>
    private int mIndex;

    /// <summary>
    /// 设置表项（英雄/非英雄）.
    /// </summary>
    /// <param name="index">表项在签到列表中的index</param>
    /// <param name="reward">Reward.</param>
    public void Init(int index, TaskReward reward)
    {
        // Clears sold and clickable state, since the same tile may be set up again; the SetX
        // methods turn them back on.
        this.DayNumLabel.gameObject.SetActive(false);
        this.GainedSprite.SetActive(false);
        this.clickButton.enabled = false;

        this.mIndex = index;

        switch (reward.SourceType)
        {
            case ResourceType.Gold:   // 金币
                this.IconSprite.mainTexture = ResourceLoader.loadTaskIcon("icon_90100006");
                this.CountLabel.text = reward.Value.ToString();
                this.BorderSprite.gameObject.SetActive(false);
                this.FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(1);
                break;
            case ResourceType.Diamond:   // 钻石
                this.IconSprite.mainTexture = ResourceLoader.loadTaskIcon("icon_90100007");
                this.CountLabel.text = reward.Value.ToString();
                this.BorderSprite.gameObject.SetActive(false);
                this.FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(3);
                break;
            case ResourceType.Energy:   // 体力
                this.IconSprite.mainTexture = ResourceLoader.loadTaskIcon("icon_90100008");
                this.CountLabel.text = reward.Value.ToString();
                this.BorderSprite.gameObject.SetActive(false);
                this.FrameSprite.spriteName = NounMapper.GetIconFrameSpriteName(2);
                break;
            case ResourceType.Hero:   // 英雄
                // Hero rewards always show a count of 1; Value gives the colour used for the
                // lowest quality.
                mItemIcon.InitHeroIcon(reward.Id, 1, Tools.getLowestQualityByColor(reward.Value), true);
                this.CountLabel.text = 1.ToString();
                break;
            case ResourceType.Item:   // 道具
                mItemIcon.InitItemIcon(reward.Id, true);
                this.CountLabel.text = reward.Value.ToString();
                break;
            default: // 默认
                // Other reward types show only the count; the icon is left as it was.
                this.CountLabel.text = reward.Value.ToString();
                break;
        }
    }

    /// <summary>
    /// 已领取奖励 Sets the been signed.
    /// </summary>
    public void SetBeenSigned()
    {
        this.GainedSprite.SetActive(true);
    }

    /// <summary>
    /// 当前领取奖励 Sets the now sign.
    /// </summary>
    public void SetNowSign()
    {
        this.clickButton.enabled = true;
        this.DayNumLabel.gameObject.SetActive(true);
        this.DayNumLabel.text = Localization.Get("Sign_CanSign");
    }

    /// <summary>
    /// 补领奖励 Sets the now retroactive.
    /// </summary>
    public void SetNowRetroactive()
    {
        this.clickButton.enabled = true;
        this.DayNumLabel.gameObject.SetActive(true);
        this.DayNumLabel.text = Localization.Get("Sign_AdditionalSign");
    }

    /// <summary>
    /// Raises the click item event.
    /// </summary>
    public void OnClickItem()
    {
        // Passes the tile's position in the sign-in list to the listener.
        if (this.ClickEvent != null) 
        {
            this.ClickEvent.Invoke(mIndex);
        }
    }
}
