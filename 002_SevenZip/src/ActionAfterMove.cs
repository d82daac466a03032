/*
 * Serializable data holder pairing an action name with an effect GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class ActionAfterMove
{
	public string actionName;
	public GameObject actionEffect;

	public ActionAfterMove ()
	{
	}
}
