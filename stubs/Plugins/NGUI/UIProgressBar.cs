// Replaces NGUI's UIProgressBar: a value from 0 to 1 (in numberOfSteps steps when above 1). A change runs
// onChange with UIProgressBar.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    [SerializeField] protected float mValue = 1f;
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float value
    {
        get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            float before = this.value;
            mValue = v;
            if (before == this.value) return;
            if (current == null)
            {
                current = this;
                try { EventDelegate.Execute(onChange); }
                finally { current = null; }
            }
        }
    }
}
