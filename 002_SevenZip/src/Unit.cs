using UnityEngine;

/// <summary>
/// Base of the battle's scene objects that act on their own: heroes, skills, buffs and treasures.
/// </summary>
public class Unit : MonoBehaviour
{
}
