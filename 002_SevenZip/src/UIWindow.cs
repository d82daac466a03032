using System;
using UnityEngine;

/// <summary>
/// Base of every window that UIWindowManager opens: it shows and hides its object, plays the open
/// and close sounds, and tells UIWindowManager when it closes.
/// </summary>
public class UIWindow : MonoNotifier
{
    [NonSerialized]
    public WindowID ID;
    [NonSerialized]
    public WindowLayer windowLayer = WindowLayer.EPop;
    [NonSerialized]
    public UIPanel myPanel;

    /// <summary>
    /// Fired once when the window closes; the handlers added for this opening are then dropped.
    /// </summary>
    public event EventWithOneArg<UIWindow> closeEvent;

    public bool Opened { get; private set; }

    public virtual void Init()
    {
    }

    public void OpenWindow(params object[] args)
    {
        gameObject.SetActive(true);
        Opened = true;
        OnOpenSound(this);
        OnOpen(args);
    }

    public void CloseWindow()
    {
        Opened = false;
        gameObject.SetActive(false);
        OnCloseSound(this);
        OnClose();
        EventWithOneArg<UIWindow> tCloseEvent = closeEvent;
        closeEvent = null;
        if (tCloseEvent != null)
        {
            tCloseEvent(this);
        }
    }

    public void focusInWindow()
    {
        OnFocusIn();
    }

    public void focusOutWindow()
    {
    }

    protected virtual void OnOpen(params object[] args)
    {
    }

    protected virtual void OnClose()
    {
    }

    protected virtual void OnFocusIn()
    {
    }

    protected virtual void OnOpenSound(UIWindow window)
    {
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.OpenDialog);
    }

    protected virtual void OnCloseSound(UIWindow window)
    {
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.Close);
    }
}
