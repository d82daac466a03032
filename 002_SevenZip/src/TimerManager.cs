/**
 * 时间管理器（基本用来计时器）
 */

using UnityEngine;

/// <summary>
/// Runs repeating callbacks through TimedDelayCall on this object's gameObject and forwards each
/// tick to a public event or a direct action. Each start method is paired with a stop method that
/// passes the same gameObject and callback. A timer is therefore stopped by naming the method it
/// was started with.
/// </summary>
public class TimerManager : Singleton<TimerManager> {

    /// <summary>
    /// 遗物重生
    /// </summary>
    public EventWithNoArgs RllicRebirthHandle;
    /// <summary>
    /// 遗物开战
    /// </summary>
    public EventWithNoArgs BeginRelicCountDownHandle;

    /// <summary>
    /// Raised by ActivitiesHandle on each tick of the activities timer.
    /// </summary>
    public EventWithNoArgs ActivitiesCountDown;

    /// <summary>
    /// Raised by EnergyRecoveryHandle on each tick of the energy recovery timer.
    /// </summary>
    public EventWithNoArgs EnergyRecoveryCountDown;

    /// <summary>
    /// 祭坛倒计时
    /// </summary>
    public EventWithNoArgs AltarCountDown;

    /// <summary>
    /// 限时购买
    /// </summary>
    public EventWithNoArgs TimeLimitHandle;

    #region 计时器

    /// <summary>
    /// Counts CheckOrder requests since startCheckOrderTimer; checkOrder compares it with
    /// orderCheckLimit.
    /// </summary>
    int orderCheckCounter = 0;      // 订单检查次数计数器
    /// <summary>
    /// 订单检查的最大次数
    /// </summary>
    int orderCheckLimit = 10;

    #region 遗物开战
    /// <summary>
    /// 遗物开战的剩余时间
    /// </summary>
    int BeginRelicLeftTime;
    /// <summary>
    /// 开始遗物开战的计时器
    /// </summary>
    public void StartBeginRelic() {
        TimedDelayCall.startCallingRepeat(gameObject, 0, BeginRelicCountDown, 1, int.MaxValue);
    }
    /// <summary>
    /// 遗物重生倒计时
    /// </summary>
    public void RelicRebirthCountDown() {
        // An event field is null when nobody has subscribed, so each tick checks it before
        // invoking.
        if (RllicRebirthHandle != null)
        {
            RllicRebirthHandle();
        }
    }
    /// <summary>
    /// 结束遗物开战的计时器
    /// </summary>
    public void StopBeginRelic() {
        TimedDelayCall.stopCalling(gameObject, BeginRelicCountDown);
    }
    /// <summary>
    /// 开始遗物重生的计时器
    /// </summary>
    public void SartRelicRebirthTimer()
    {
        TimedDelayCall.startCallingRepeat(gameObject, 0, RelicRebirthCountDown, 1, int.MaxValue);
    }
    /// <summary>
    /// 结束遗物重生的计时器
    /// </summary>
    public void StopRelicRebirthTimer() {
        TimedDelayCall.stopCalling(gameObject, RelicRebirthCountDown);
    }
    public void BeginRelicCountDown() {
        if (BeginRelicCountDownHandle != null)
        {
            BeginRelicCountDownHandle();
        }
    }
    #endregion
    /// <summary>
    /// 商店限时购买倒计时
    /// </summary>
    public void StartCheckLimitTimer() {
        // Passes 60 in the slot where the countdown timers pass 1.
        TimedDelayCall.startCallingRepeat(gameObject, 0, TimeLimitButtonHandle, 60, int.MaxValue);
    }

    /// <summary>
    /// 关闭商店限时购买倒计时
    /// </summary>
    public void StopCheckLimitTimer() {
        TimedDelayCall.stopCalling(gameObject, TimeLimitButtonHandle);
    }
    private void TimeLimitButtonHandle()
    {
        if (TimeLimitHandle != null)
        {
            TimeLimitHandle();
        }
    }
    /// <summary>
    /// 跑马灯计时器
    /// </summary>
    public void StartMarqueeTimer()
    {
        // Unlike the other timers, 60 is also passed as the first number. The marquee panel and
        // chat are opened right away here, not on a tick.
        TimedDelayCall.startCallingRepeat(gameObject, 60, MarqueeCountDown, 60, int.MaxValue);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgMarqueePanel, null);
        ChatPanel.OpenChat();
    }

    public void StopMarqueeTimer()
    {
        TimedDelayCall.stopCalling(gameObject, MarqueeCountDown);
    }

    /// <summary>
    /// Each tick only asks MarqueeData to request new data.
    /// </summary>
    private void MarqueeCountDown()
    {
        MarqueeData.RequestMarqueeData();
    }
    /// <summary>
    /// 订单检查计时器
    /// </summary>
    public void startCheckOrderTimer()
    {
        // Resetting the counter gives every new order check the full allowance of orderCheckLimit
        // requests. The interval comes from GameCore.rechageCheckTime.
        orderCheckCounter = 0;
        TimedDelayCall.startCallingRepeat(gameObject, 0,
            checkOrder, GameCore.singleTon().rechageCheckTime, int.MaxValue);
    }

    public void stopCheckOrderTimer()
    {
        TimedDelayCall.stopCalling(gameObject, checkOrder);
    }
    /// <summary>
    /// 请求订单状态
    /// </summary>
    private void checkOrder()
    {
        // With orderCheckLimit 10, ticks with the counter at 0 through 9 send ten CheckOrder
        // requests. The eleventh tick finds 10, shows the Recharge_OutOfTime tip, resets the
        // counter and stops the timer.
        if (orderCheckCounter >= orderCheckLimit)
        {
            orderCheckCounter = 0;
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Recharge_OutOfTime"));
            stopCheckOrderTimer();
        }
        else
        {
            Singleton<Payment>.Instance.CheckOrder();
            orderCheckCounter++;
        }
    }

    /// <summary>
    /// 启动体力恢复计时器
    /// </summary>
    public void startEneryRecoveryTimer()
    {
        TimedDelayCall.startCallingRepeat(gameObject, 0, EnergyRecoveryHandle, 1, int.MaxValue);
    }
    /// <summary>
    /// 关闭体力恢复计时器
    /// </summary>
    public void stopEnergyRecoveryTimer()
    {
        TimedDelayCall.stopCalling(gameObject, EnergyRecoveryHandle);
    }

    private void EnergyRecoveryHandle()
    {
        if (EnergyRecoveryCountDown != null)
        {
            EnergyRecoveryCountDown();
        }
    }

    /// <summary>
    /// 开启活动倒计时
    /// </summary>
    public void startActivitiesTimer()
    {
        TimedDelayCall.startCallingRepeat(gameObject, 0, ActivitiesHandle, 1, int.MaxValue);
    }
    /// <summary>
    /// 关闭活动倒计时
    /// </summary>
    public void stopActivitiesTimer()
    {
        TimedDelayCall.stopCalling(gameObject, ActivitiesHandle);
    }

    private void ActivitiesHandle()
    {
        if (ActivitiesCountDown != null)
        {
            ActivitiesCountDown();
        }
    }

    /// <summary>
    /// 开启祭坛倒计时
    /// </summary>
    public void starAltarCountDownTimer()
    {
        TimedDelayCall.startCallingRepeat(gameObject, 0, AltarCountDownHandle, 1, int.MaxValue);
    }
    /// <summary>
    /// 关闭祭坛倒计时
    /// </summary>
    public void stopAltarCountDownTimer()
    {
        TimedDelayCall.stopCalling(gameObject, AltarCountDownHandle);
    }

    private void AltarCountDownHandle()
    {
        if (AltarCountDown != null)
        {
            AltarCountDown();
        }
    }

    #endregion


    /// <summary>
    /// Stops only the marquee and order-check timers; the relic, shop, energy, activities and altar
    /// timers keep running until their own stop methods are called.
    /// </summary>
    public void cleanUp()
    {
        StopMarqueeTimer();
        stopCheckOrderTimer();
    }
}
