/*
 * Base for loaders: startLoading runs the subclass's loadingDetail, and subclasses call
 * notifyProgress for each step and finishLoading at the end to raise the two events.
 */
using UnityEngine;

public class LoadBase : MonoBehaviour
{
    public EventWithOneArg<float> loadProgressEvent;
    public EventWithNoArgs loadFinishEvent;

    public void startLoading()
    {
        loadingDetail();
    }

    public void notifyProgress()
    {
        if (loadProgressEvent != null)
        {
            // Each call reports 1/getStep, so getStep calls add up to 1.
            loadProgressEvent(1.0F / getStep());
        }
    }

    public void finishLoading()
    {
        if (getStep() <= 0 && loadProgressEvent != null)
        {
            // A loader with no steps still reports full progress once.
            loadProgressEvent(1.0F);
        }
        if (loadFinishEvent != null)
        {
            loadFinishEvent();
        }
    }

    protected virtual void loadingDetail()
    { }

    protected virtual int getStep()
    {
        return 1;
    }
}
