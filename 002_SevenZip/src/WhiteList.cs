using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Accounts that may log in while their server is under repair, read from the white list text
/// (one account a line).
/// </summary>
public class WhiteList
{
    private static WhiteList instance;

    public static WhiteList Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new WhiteList();
            }
            return instance;
        }
    }

    private HashSet<string> accounts = new HashSet<string>();

    private WhiteList()
    {
        TextAsset tText = ResourceLoader.loadWhiteList();
        if (tText != null)
        {
            foreach (string tLine in tText.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                accounts.Add(tLine.Trim());
            }
        }
    }

    public bool containsAccount(string pAccount)
    {
        return pAccount != null && accounts.Contains(pAccount.Trim());
    }
}
