// Replaces NGUI's UIInput: a text field. Setting value (as the host's `type` command does) cuts it to
// characterLimit, shows it on the label (defaultText when empty) and runs onChange; Submit runs onSubmit.
// UIInput.current is the input whose lists run.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    [SerializeField] string mValue = "";
    public string defaultText = "";
    public int characterLimit;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    public UILabel label { get; set; }

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (mValue == value) return;
            mValue = value;
            UpdateLabel();
            Run(onChange);
        }
    }
    public string text { get { return value; } set { this.value = value; } }

    void Awake() { if (label == null) label = GetComponentInChildren<UILabel>(); }
    void Start() { UpdateLabel(); }

    public void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(mValue) ? defaultText : mValue;
    }

    public void Submit() { Run(onSubmit); }

    void Run(List<EventDelegate> list)
    {
        if (current != null) return;
        current = this;
        try { EventDelegate.Execute(list); }
        finally { current = null; }
    }
}
