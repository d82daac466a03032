/*
 * Exposes Unity's per-device unique identifier as a static property.
 */
using UnityEngine;

public class Device 
{
	/// <summary>
	/// 獲取設備硬件的唯一編號
	/// </summary>
	public static string UUID
	{
		get
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}
}
