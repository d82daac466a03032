/*
 * Tracks the selected tab by activating only the choosedSigns entry at that index. setInitTab
 * selects silently. setChoosedTab raises chooseEvent unless that tab is already current and no
 * refresh was asked for.
 */
using UnityEngine;


public class TabViewButton : MonoBehaviour
{
	public GameObject[] choosedSigns;
	
	private bool refresh;
	
	private int currentTab = -1;
	
	public event EventWithOneArg<int> chooseEvent;
	
	public void setInitTab(int pTab)
	{
		currentTab = pTab;
		for(int i = 0; i < choosedSigns.Length; i++)
		{
			if (i == currentTab)
			{
				choosedSigns[i].SetActive(true);
			}
			else
			{
				choosedSigns[i].SetActive(false);
			}
		}
	}
	
	public void setChoosedTab(int pTab, bool pRefresh = false) // 设置打开哪个选项卡
	{
		refresh = pRefresh;
		// The index is turned into a string here and parsed back in chooseTab.
		chooseTab(pTab.ToString());
	}
	
	private void chooseTab(string pTabStr)
	{
		if (!refresh && currentTab == int.Parse(pTabStr)) // 判断如果是点击当前选项卡，就不用操作
		{
			return;
		}
		
		// The refresh request applies once and is then cleared.
		refresh = false;
		currentTab = int.Parse(pTabStr);
		for(int i = 0; i < choosedSigns.Length; i++) // 控制图片等素材开关
		{
			if (i == currentTab)
			{
				choosedSigns[i].SetActive(true);
			}
			else
			{
				choosedSigns[i].SetActive(false);
			}
		}

		if (chooseEvent != null)
		{
			chooseEvent(currentTab); // 返回点击的页
		}
	}
}
