/*
 * Animates a UILabel counting from its current number to a target in fixed steps. rollNumber works
 * out the step count and the tick interval, then drives roll with InvokeRepeating. Each
 * CurrentNumber write shows prefix + number + suffix.
 */
using UnityEngine;

public class NumberRoller : MonoBehaviour
{
	public string prefix;
	public string suffix;
	
	private UILabel numberLabel;
	private int fromNumber;
	private int toNumber;
	private int counter;
	private int totalCount;
	private int delta;
	private int m_currentNumber;
	public int CurrentNumber 
	{
		set {
			if (numberLabel == null) {
				numberLabel = GetComponent<UILabel>();
			}
			m_currentNumber = value;
			numberLabel.text = prefix + m_currentNumber.ToString() + suffix;
		}
		get {
			return m_currentNumber;
		}
	}

	public void rollNumber(int pTo , float pTime, int pDelta = 1) // 数字滚动
	{
		// Unity's overloaded == makes a destroyed component compare equal to null, so calls on a
		// destroyed roller do nothing.
		if (this == null)
			return;

		if (numberLabel == null)
		{
			numberLabel = GetComponent<UILabel>();
		}
		
		fromNumber = m_currentNumber;
		toNumber = pTo;
		counter = 0;
		// The step count is kept at 1 or more. Example: 0 to 100 with pDelta 5 gives 20 steps.
		totalCount = Mathf.Clamp(Mathf.Abs(toNumber - fromNumber) / pDelta, 1, int.MaxValue);
		delta = fromNumber > toNumber ? -pDelta : pDelta;

		if (pTo - fromNumber == 0)
		{
			return;
		}
		
		// Ticks are kept at least 0.05 s apart. Example: 20 steps in 0.5 s would be 0.025 s each,
		// so totalCount becomes 10 and the last tick jumps straight to the target.
		if (pTime / totalCount < 0.05f)
		{
			totalCount = (int)(pTime / 0.05f);
		}
		// Stops any roll already running, so two schedules never update the same label.
		CancelInvoke("roll");
		InvokeRepeating("roll", 0, pTime / totalCount);
	}
	
	/// <summary>
	/// Adds delta on each tick until counter reaches totalCount, then writes the exact target and
	/// stops. Example: 0 to 10 with delta 3 gives 3, 6, then 10.
	/// </summary>
	private void roll()
	{
		counter ++;
		
		if (counter < totalCount)
		{
			fromNumber += delta;
			CurrentNumber = fromNumber;
		}
		else
		{
			CurrentNumber = toNumber;
			CancelInvoke("roll");
		}
	}
}
