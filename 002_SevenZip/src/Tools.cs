/*
 * Static helpers for game UI and data. They parse delimited strings into a Hashtable, convert
 * between second timestamps and local DateTime, and format levels, times, signed values and
 * offline durations. Others wrap text in NGUI color tags, map item quality to color and border
 * indices, set layers over a hierarchy, save the language choice, and count shop clicks per player
 * in PlayerPrefs. getStringOfValue builds on the ChangeColor extension defined here.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Runtime.InteropServices;

public static class Tools
{
    //====================================================
    // @带“&”和“：”的字符串向Hash表的转换函数，
    //   其中带"&"的是key数值分隔，":"是key与value的分隔     
    //   转化后可以通过Hash[key]的方式进行取值 
    //====================================================
    public static Hashtable StringToHashtable(string message)
    {
        Hashtable map = new Hashtable();
        string[] keyValue = message.Split('&');
        foreach (string s in keyValue)
        {
            string[] temp = s.Split(':');
            if (temp.Length == 2)
            {
                map[temp[0]] = temp[1];
            }
            else if (temp.Length > 2)
            {
                // A segment with more than one colon uses its first part as the key and parses the
                // rest recursively, so "a:b:c" maps "a" to a table holding "b" → "c". Segments
                // without a colon are dropped, and later duplicate keys overwrite earlier ones.
                map[temp[0]] = StringToHashtable(s.Substring(temp[0].Length + 1));
            }
        }
        return map;
    }

	//===================================================== 
	// @ intptr to string function 
	//===================================================== 
    public static string PtrToString(IntPtr per)
    {
        return Marshal.PtrToStringAnsi(per);
    }

    public static void SetGameObjectLayer(GameObject obj, GameLayer layer)
    {
        // Passing true includes inactive children and obj itself, so the whole hierarchy gets the
        // layer.
        Transform[] trans = obj.GetComponentsInChildren<Transform>(true);

        foreach (Transform tran in trans)
        {
            tran.gameObject.layer = (int)layer;
            
        }
    }

	public static DateTime GetTime(long timeStamp)
	{
        // The epoch 1970-01-01 is converted to local time through the current time zone. timeStamp
        // seconds are then added as ticks, at 10,000,000 ticks per second, so 60 gives one minute
        // after that local epoch.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		long lTime = ((long)timeStamp*10000000);
		TimeSpan toNow = new TimeSpan(lTime); 
		return dtStart.Add(toNow);
	}

	public static int ConvertDateTimeInt(System.DateTime time)
	{   
		System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime( new System.DateTime(1970, 1, 1));
		// Reverse of GetTime: whole seconds since the same local epoch, truncated to int.
		return (int)(time - startTime).TotalSeconds;
	}

    public static string ToLevelString(int level)
    {
        string tLevelStr = "Lv." + level.ToString();
        return tLevelStr;
    }

	public static string AddTimeZone(String tTime)
	{
		return tTime + " (GMT +8)";
	}

	/// <summary>
	/// 返回颜色及边框运行时的index
	/// </summary>
	/// <returns>The color and border.</returns>
	/// <param name="quality">Quality.</param>
	/// <param name="color">Color.</param>
	/// <param name="border">Border.</param>
	public static int getColorAndBorder(int quality, out int color, out int border)
	{
		color = 0;
		border = 0;
		switch(quality)
		{
		case 0:
			color = 0;
			border = 0;
			break;
		case 1:
			color = 1;
			border = 0;
			break;
		case 2:
			color = 1;
			border = 1;
			break;
		case 3:
			color = 1;
			border = 2;
			break;
		case 4:
			color = 2;
			border = 0;
			break;
		case 5:
			color = 2;
			border = 1;
			break;
		case 6:
			color = 2;
			border = 2;
			break;
		case 7:
			color = 3;
			border = 0;
			break;
		case 8:
			color = 3;
			border = 1;
			break;
		case 9:
			color = 3;
			border = 2;
			break;
		case 10:
			color = 4;
			border = 0;
			break;
		}

		return color;
	}

	/// <summary>
	/// 返回颜色index
	/// </summary>
	/// <returns>The color.</returns>
	/// <param name="quality">Quality.</param>
	public static int getColor(int quality)
	{
		if (quality == 0)
		{
			return 0;
		}
		else if (quality >= 1 && quality <= 3)
		{
			return 1;
		}
		else if(quality >= 4 && quality <= 6)
		{
			return 2;
		}
		else if(quality >= 7 && quality <= 9)
		{
			return 3;
		}
		// Values outside 0 to 9, 10 included, log an error and fall back to 0.
		Debug.Log("Error!");
		return 0;
	}

	/// <summary>
	/// 同色道具中最低品质index对应quanlity
	/// </summary>
	/// <param name="pColor">P color.</param>
	public static int getLowestQualityByColor(int pColor)
	{
		if (pColor == 0)
		{
			return 0;
		}
		else if(pColor == 1)
		{
			return 1;
		}
		else if(pColor == 2)
		{
			return 4;
		}
		else if(pColor == 3)
		{
			return 7;
		}
		// Matches getColor's bands by returning the first quality of each color: 0, 1, 4 or 7.
		// Other colors log an error and return 0.
		Debug.Log("Error!");
		return 0;
	}

	public static string GetTimeStr(int time, bool bShowHour = true)
	{
		string timeStr =string.Empty;

		// For example, 3725 seconds gives 01:02:05. Without the hour the minutes stay within the
		// hour, giving 02:05.
		int hour = time/3600;
		int min = time%3600/60;
		int sec = time%60;
		if(bShowHour == true)
		{
            timeStr = string.Format("{0:D2}", hour) + ":" + string.Format("{0:D2}", min) + ":" + string.Format("{0:D2}", sec);
		}
		else
		{
            timeStr = string.Format("{0:D2}", min) + ":" + string.Format("{0:D2}", sec);
		}

		
		return timeStr;
	}

	/// <summary>
	/// 如果浮点数备份是负数，会把前面的符号不显示成减号
	/// </summary>
	/// <returns>The string of value.</returns>
	/// <param name="pValue">P value.</param>
	public static string getStringOfValue(float pValue, bool pChangeColor = false)
	{
		// Non-negative values get a " + " prefix, while negatives show the minus sign from the
		// float's own text. Zero gets the prefix, and when colored it turns red, since only values
		// above zero are green.
		string numCharValue = " + ";
		if(pValue < 0)
		{
			numCharValue = string.Empty;
		}
		string value = numCharValue + pValue;
		if (pChangeColor)
		{
			value = value.ChangeColor(pValue > 0 ? TextColor.Green : TextColor.Red);
		}
		
		return value;
	}
	/// <summary>
	/// 离线时长
	/// </summary>
	/// <returns>The on line time.</returns>
	/// <param name="pOnLineTime">P on line time.</param>
	public static string GetOnlineTime(long pOnLineTime)
	{
		string onlineTime = string.Empty;
		// pOnLineTime is in milliseconds and becomes whole seconds, and the unit is picked by
		// threshold: minutes, hours, days, 30-day months, then 360-day years. The divisions are
		// integer, so the shown count is the truncated quotient; 5,400,000 ms shows 1 hour.
		long time = pOnLineTime / 1000;
		if(time < 3600)
		{
			onlineTime = string.Format(Localization.Get("OnLineMinute"), Mathf.CeilToInt(time/60));
		}
		else if(time < 86400)
		{
			onlineTime = string.Format(Localization.Get("OnLineHour"), Mathf.CeilToInt(time/3600));
		}
		else if(time < 2592000)
		{
			onlineTime = string.Format(Localization.Get("OnLineDay"), Mathf.CeilToInt(time/86400));
		}
		else if(time < 31104000)
		{
			onlineTime = string.Format(Localization.Get("OnLineMonth"), Mathf.CeilToInt(time/2592000));
		}
		else 
		{
			onlineTime = string.Format(Localization.Get("OnlineYear"), Mathf.CeilToInt(time/31104000));
		}
		return onlineTime;
	}

	public static void SaveLanguage(LanguageType pLanguage)
	{
		// Stores the language as its int value under the GameLanguage preference key, then passes
		// it to the SDK interface.
		PlayerPrefs.SetInt(PlayerPrefType.GameLanguage.ToString(), (int)pLanguage);
		SDKInterface.Instance.setLanguage(pLanguage);
	}

	public static string ChangeColor(this string str, TextColor tColor)
	{
		// Wraps the text in an NGUI "[RRGGBB]" tag closed by "[-]". A color with no case returns
		// the text unchanged.
		switch(tColor)
		{
		case TextColor.Gray:
			str = "[999999]" + str + "[-]";
			break;
		case TextColor.Red:
			str = "[FF0000]" + str + "[-]";
			break;
		case TextColor.Black:
			str = "[000000]" + str + "[-]";
			break;
		case TextColor.Green:
			str = "[00FF00]" + str + "[-]";
			break;
		case TextColor.Blue:
			str = "[1C86EE]" + str + "[-]";
			break;
		case TextColor.White:
			str = "[FFFFFF]" + str + "[-]";
			break;
		case TextColor.Purple:
			str = "[7B68EE]" + str + "[-]";
			break;
		case TextColor.Brown:
			str = "[FFCC33]" + str + "[-]";
			break;
		case TextColor.Magenta:
			str = "[FF00FF]" + str + "[-]";
			break;
		case TextColor.Yellow:
			str = "[FFFF00]" + str + "[-]";
			break;
		case TextColor.DiamondColor:
			str = "[609DE1]" + str + "[-]";
			break;
		case TextColor.CoinColor:
			str = "[DCDC28]" + str + "[-]";
			break;
		case TextColor.DifficultColor:
			str = "[CC0033]" + str + "[-]";
			break;
		case TextColor.FriendColor:
			str = "[3CFFFF]" + str + "[-]";
			break;
		}
		return str;
	}

    /// <summary>
    /// 统计商店红点
    /// </summary>
    public static void ShopIconCount()
    {
        // Keeps a per-player click count in PlayerPrefs. The hidden reward is requested on the
        // call that raises the count to clickonTimes. With clickonTimes 3, the third call requests
        // it, the fourth stores 4, and later calls return early.
        long tPlayerid = PlayerDetailData.getCurrent().playerID;
        int tCount = PlayerPrefs.GetInt("ShopClickCount_" + tPlayerid, 0);
        int clickTimes = ShopClickDataStore.getShopMetaData(1).clickonTimes;
        if (tCount > clickTimes)
        {
            return;
        }

        tCount++;
        if (tCount == clickTimes)
        {
            HiddenRewardData.requestHiddenReward(1);
        }
        PlayerPrefs.SetInt("ShopClickCount_" + tPlayerid, tCount);
    }

}
