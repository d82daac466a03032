/// <summary>
/// Delegate shapes for handlers that take no arguments, one to three typed arguments, or any number
/// of objects.
/// </summary>
public delegate void EventWithNoArgs();
public delegate void EventWithOneArg<T>(T pArg);
public delegate void EventWithTwoArgs<T1, T2>(T1 pArg1, T2 pArg2);
public delegate void EventWithThreeArgs<T1, T2, T3>(T1 pArg1, T2 pArg2, T3 pArg3);
public delegate void EventWithParams(params object[] pArgs);
