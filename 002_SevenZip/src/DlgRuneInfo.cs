/*
 * Rune detail popup. RuneInfoUIData carries a display mode, the rune's type id, its lock state and
 * its instance Id. OnOpen fills the texts from the rune metadata and, in Lock mode, shows the
 * toggle that matches the state. The lock and unlock handlers send RelicRuneLockData a request
 * with the instance Id and the target state, then close the popup.
 */
using UnityEngine;

public class RuneInfoUIData
{
    public ShowRuneUIType mUIType;
    public int RuneId;
    public int State;
    /// <summary>
    /// Instance id sent with lock requests. RuneId only selects the metadata.
    /// </summary>
    public long Id;

    public RuneInfoUIData(ShowRuneUIType pType)
    {
        mUIType = pType;
    }
}

public class DlgRuneInfo : UIWindow {
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel ContentLabel;

    public UIButton LockButton;
    public UIButton UnLockButton;

    public TweenScale mTweenScale;

    private RuneInfoUIData mUIData;
    protected override void OnOpen(params object[] args)
    {
        mUIData = (RuneInfoUIData)args[0];

        RuneMetadata runeMetadata = RuneDataStore.getDataByRuneID(mUIData.RuneId);

        if (runeMetadata == null)
        {
            // An unknown RuneId returns before the tween plays, leaving the earlier texts. mUIData
            // is still replaced.
            return;
        }

        NameLabel.text = Localization.Get(runeMetadata.runeNameID.ToString());
        ContentLabel.text = Localization.Get(runeMetadata.runeDescriptionID.ToString());
        LevelLabel.text = Tools.ToLevelString(runeMetadata.runelevel);

        // Only Lock mode (the seal view) offers a toggle: a locked rune shows unlock, an unlocked
        // rune shows lock. Other modes show neither.
        if ((int)mUIData.mUIType == (int)ShowRuneUIType.Lock)
        {
            UnLockButton.gameObject.SetActive(mUIData.State == (int)RuneState.Lock);
            LockButton.gameObject.SetActive(mUIData.State == (int)RuneState.NotLock);
        }
        else
        {
            UnLockButton.gameObject.SetActive(false);
            LockButton.gameObject.SetActive(false);
        }
        
        
        // Removes a CloseEvent left by an earlier close.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }


    public void ClosePanel()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseEvent));
        mTweenScale.PlayReverse();
    }
    private void CloseEvent()
    {
        gameObject.SetActive(false);
    }

    public void OnLockButton()
    {
        // Requests the Lock state. This button shows only when State is NotLock. The popup closes
        // without waiting for the reply.
        RelicRuneLockData.RequestData(mUIData.Id, (int)RuneState.Lock);
        ClosePanel();
    }

    public void OnUnLockButton()
    {
        // Requests NotLock, the reverse of OnLockButton, and closes the same way.
        RelicRuneLockData.RequestData(mUIData.Id, (int)RuneState.NotLock);
        ClosePanel();
    }
}
