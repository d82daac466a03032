using UnityEngine;

/// <summary>
/// Put on a skill's offset effect prefab: marks the point its bullets and hits start from.
/// </summary>
public class SourceEntity : MonoBehaviour
{
    public Transform sourceTransform;
}
