/*
 * Declares one announcement data event, AnnounceDataResponse, whose value is zero.
 */
using UnityEngine;

public enum AnnounceDataEvent
{
    AnnounceDataResponse
}
