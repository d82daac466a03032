/*
 * Makes a set of NGUI UIToggles act as tabs in one radio group. Start puts each toggle in this
 * view's group number and hooks OnToggleValueChange. That handler finds the index of the toggle
 * that was switched on and raises chooseEvent. setTabNumber shows the first n tabs 180 apart,
 * centred.
 */
using UnityEngine;

public class TabView : MonoBehaviour
{
	public UIToggle[] tabs;

	/// <summary>
	/// A shared counter: each TabView's Start takes the current number and then advances it, so
	/// different views use different groups.
	/// </summary>
	static int tabGroup = 1;

	private int currentTab;

	private bool refresh;

	public event EventWithOneArg<int> chooseEvent;

	void Start()
	{
		foreach(UIToggle toggle in tabs)
		{
			toggle.group = tabGroup;
			toggle.onChange.Add(new EventDelegate(OnToggleValueChange));
		}

		tabGroup ++;

	}

	/// <summary>
	/// Replaces the array with a new one whose slots are empty; SetToggle fills it slot by slot.
	/// </summary>
	public void SetNewCapacity(int nLen)
	{
		tabs = new UIToggle[nLen];
	}

	public void SetToggle(UIToggle toggle, int nIndex)
	{
		tabs.SetValue(toggle, nIndex);
		// The handler is added only when the toggle has none, so it is not attached twice.
		if (toggle.onChange.Count == 0)
		{
			toggle.onChange.Add(new EventDelegate(OnToggleValueChange));
		}
		toggle.group = tabGroup;
	}

	public void setChoosedTab(int pTab) // 设置选中的页面
	{
		currentTab = pTab;
		tabs[pTab].value = true;
	}
	
	public void setTabNumber(int pNumber)
	{
		if (pNumber > tabs.Length)
		{
			Debug.LogError("Number is bigger than tab view's length!");
			return;
		}
		
		// Example: 3 tabs are placed at -180, 0 and 180.
		int startX = -90 * (pNumber - 1);
		for(int i = 0; i < tabs.Length; i++)
		{
			if (i > pNumber - 1)
			{
				tabs[i].gameObject.SetActive(false);
			}
			else
			{
				tabs[i].gameObject.SetActive(true);
				tabs[i].transform.localPosition = new Vector3(startX + 180 * i, 0, 0);
			}
		}
	}

	private void OnToggleValueChange()// 选项卡效果切换
	{ 
		// Only the toggle being switched on counts. The one switched off in the same group does
		// not raise the event.
		if (UIToggle.current.value && chooseEvent != null)
		{
			for(int i = 0; i < tabs.Length; i++)
			{
				if (tabs[i] == UIToggle.current)
				{
					currentTab = i;
					chooseEvent(i);
				}
			}
		}
	}

	public int GetCurrentIndex()
	{
		return currentTab;
	}
}
