/*
 * Declares delegate types for event callbacks, each fixing which payload a handler receives: a
 * window, transform, string, number, bool, vector, list, or a pair or triple of values.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void WindowEvent(UIWindow window);
public delegate void EventWithTransform(Transform pMsg);
public delegate void EventWithString(string pMsg);
public delegate void EventWithInt(int pMsg);
public delegate void EventWithIntList(List<int> pMsg);
public delegate void EventWithLongList(List<long> pMsg);
public delegate void EventWithLong(long pMsg);
public delegate void EventWithBool(bool pMsg);
public delegate void EventWithVector3(Vector3 pMsg);
public delegate void EventWithIntAndInt(int pMsg, int pIndex);
public delegate void EventWithIntAndBool(int pMsg, bool pIsTrue);
public delegate void EventWithFloat(float pMsg);
/// <summary>
/// Has the same signature as EventWithIntList, but C# does not let a value of one delegate type be
/// assigned to the other.
/// </summary>
public delegate void TreasuryResultEvent(List<int> mGetItemList);
public delegate void EventWithDoubleIntList(List<int> pList1, List<int> pList2);
public delegate void EventWithIntAndString(int num1, string num2);
public delegate void EventWithIntAndIntAndString(int num1, int total, string num2);
public delegate void EventWithFloatAndInt(float num1, int num2);
