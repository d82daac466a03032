/*
 * Fills a mail detail window from OpenMailData for one mail id with its title, content and sender.
 * When the mail is unclaimed and has attachments, it also shows one reward icon per attachment.
 * Icons are tracked in mInstanceList and destroyed by ClearInstance at the next open. The claim
 * button requests the mail's reward and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailInfoPanel : MonoBehaviour {
    public UILabel Title;
    public UILabel Content;
    public UILabel Sender;
    public GameObject Attachment;

    public UIPanel mScrollPanel;
    public UIScrollView mScrollView;

    private MailData mMailData;

    private GameObject RewardIconPref;
    public UITable AttachTable;

    public UISprite AttachmentBG;

    public GameObject GetRewardGroup;
    private List<TaskRewardIcon> mInstanceList = new List<TaskRewardIcon>();
    // Use this for initialization
    void Awake() {
        RewardIconPref = (GameObject)Resources.Load("UIs/Task/RewardIcon");
    }

    public void OpenWindow(long pMailId) {
        // The scroll panel gets a depth one above the mail window, so its contents draw on top of
        // it.
        mScrollPanel.depth = Singleton<UIWindowManager>.Instance.GetWindowDepth(WindowID.MailPanel) + 1;
        gameObject.SetActive(true);
        // Icons from the previously shown mail are removed first; otherwise they would pile up in
        // the table.
        ClearInstance();
        long mMailId = pMailId;
        mMailData = OpenMailData.GetSingleMail(mMailId);
        Title.text = mMailData.Title;
        Content.text = mMailData.Content;
        Sender.text = mMailData.SenderName;
        // Received == 0 counts as unclaimed. The attachment area and claim button appear only
        // then, and only with at least one attachment.
        bool isActiveReward = mMailData.Received == 0 && mMailData.Attachments.Count > 0;
        Attachment.gameObject.SetActive(isActiveReward);
        GetRewardGroup.gameObject.SetActive(isActiveReward);
        if (isActiveReward) {
            foreach (ResourceData mData in mMailData.Attachments) {
                var item = NGUITools.AddChild(AttachTable.gameObject, RewardIconPref);
                TaskRewardIcon icon = item.GetComponent<TaskRewardIcon>();
                icon.InitIcon(mData);
                mInstanceList.Add(icon);
            }
        }
        Bounds bounds =  NGUIMath.CalculateRelativeWidgetBounds(Content.transform);
        // Sender and the attachment background are placed under the content's measured height,
        // truncated to int, with the background 30 units lower, so long text pushes both down.
        Sender.transform.localPosition = new Vector3(Sender.transform.localPosition.x,Content.transform.localPosition.y-(int)bounds.size.y,Sender.transform.localPosition.z);
        AttachmentBG.transform.localPosition = new Vector3(AttachmentBG.transform.localPosition.x,
            Content.transform.localPosition.y - (int)bounds.size.y - 30,AttachmentBG.transform.localPosition.z);
        // The height grows by 34 per attachment plus 40, so 3 attachments give 142; it is set even
        // when the background is hidden.
        AttachmentBG.height = (mMailData.Attachments.Count)*34 + 40;
        AttachTable.repositionNow = true;
        mScrollView.ResetPosition();
    }

    public void OnButtonClick() {
        GetMailRewardData.RequestGetMainRewardData(mMailData.MailId);
        gameObject.SetActive(false);
    }

    public void OnCloseButton() {
        gameObject.SetActive(false);
    }

    public void ClearInstance() {
        foreach (TaskRewardIcon item  in mInstanceList) {
            GameObject.Destroy(item.gameObject);
        }
        mInstanceList.Clear();

    }
}
