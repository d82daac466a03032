// Replaces NGUI's UILocalize: a prefab's label whose text is the localized text of its key, set when it starts.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
    public string key;

    void Start()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null) label.text = Localization.Get(key);
    }
}
