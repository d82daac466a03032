/*
 * Lists battle sound cues: win, lose, energy full, show time, open box and transfer.
 */
using UnityEngine;

public enum BattleSoundType
{

    Win,

    Lose,

    EnergyFull,

    ShowTime,

    OpenBox,
    Transfer,
}
