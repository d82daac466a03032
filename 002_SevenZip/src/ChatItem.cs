/*
 * One chat row that fills either the own-message layout (Mine) or the others' layout (Other) from
 * a ChatInfo, and reports clicks back to its owning chat group through OnClickItem. Groups reuse
 * rows, so Init rewrites every field of the layout it shows each time.
 */
using UnityEngine;

public class ChatItem : MonoBehaviour {

    // 聊天目标为自己 
    public GameObject OtherObj;
    public UILabel oName;
    public UILabel oVip;
    public UILabel oContent;
    public UILabel oTime;
    public UILabel oLevel;
    public UITexture oIconTexture;

    //  聊天目标为他人
    public GameObject MineObj;
    public UILabel mName;
    public UILabel mVip;
    public UILabel mContent;
    public UILabel mTime;
    public UILabel mLevel;
    public UITexture mIconTexture;

    public ClickChatItemDelegate OnClickItem;   // 点击聊天内容回调

    private ChatInfo mChatInfo;
    private const string cGreen = "[00FF00]";
    private const string cYellow = "[FFFF00]";
    private const string cWhite = "[FFFFFF]";
    private const string cBlue = "[0000FF]";

    public void Init(ChatInfo data) {
        // 聊天对方
        if (data.playerID == PlayerDetailData.getCurrent().playerID) {
            OtherObj.SetActive(false);
            MineObj.SetActive(true);
            
            // 判断是否私聊消息
            if (data.channel == ChatChannel.PRIVATEMSG){
                mName.text = "To " + Tools.ChangeColor(data.targetName, TextColor.Green);
                mVip.text = string.Empty;
            }
            else{
                mName.text = data.playerName;
                mVip.text = "VIP" + data.vipLevel;
            }
            mContent.text = data.chatMsg;
            mLevel.text = Tools.ToLevelString(data.playerLevel);
            mIconTexture.mainTexture = ResourceLoader.loadHeroIcon(data.playerAvatar);
        }
        else if (data.playerID == 0)
        {
            OtherObj.SetActive(true);
            MineObj.SetActive(false);
            oName.text = data.playerName;
            oVip.text = string.Empty;
            oContent.text = data.chatMsg;
            oLevel.text = string.Empty;
            oIconTexture.mainTexture = ResourceLoader.loadHeroIcon("SystemIcon");
        }
        else
        {
            OtherObj.SetActive(true);
            MineObj.SetActive(false);
            oName.text = data.playerName;
            oVip.text = "VIP" + data.vipLevel;
            oContent.text = data.chatMsg;
            oLevel.text = Tools.ToLevelString(data.playerLevel);
            oIconTexture.mainTexture = ResourceLoader.loadHeroIcon(data.playerAvatar);
        }
        // Both time labels are written whatever layout is active, so the hidden one never keeps a
        // value from an earlier message.
        mTime.text = data.chatSendTime.ToString();
        oTime.text = data.chatSendTime.ToString();
        
        // Kept so OnClickBtn can hand the clicked message to the group's handler.
        mChatInfo = data;
    }

    public void OnClickBtn() {
        if (OnClickItem != null) {
            OnClickItem(mChatInfo);
        }
    }
	
}
