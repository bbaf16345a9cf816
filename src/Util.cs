using System;
using UnityEngine;

/// <summary>
/// Small helpers: logging, time labels, PlayerPrefs preferences and cell splitting.
/// </summary>
public static class Util
{
    public static void DebugLog(string a_strMsg)
    {
        Debug.Log(a_strMsg);
    }

    /// <summary>
    /// A remaining time as "mm:ss", or "h:mm:ss" from one hour on. Parts of a second count as a
    /// whole second; a time already passed shows "00:00".
    /// </summary>
    public static string FormatSeconds(float a_fSeconds)
    {
        int nTotal = Math.Max(0, (int)Math.Ceiling(a_fSeconds));
        int nHour = nTotal / 3600;
        int nMin = (nTotal % 3600) / 60;
        int nSec = nTotal % 60;

        if (nHour > 0)
            return string.Format("{0}:{1:00}:{2:00}", nHour, nMin, nSec);
        return string.Format("{0:00}:{1:00}", nMin, nSec);
    }

    // A saved preference of the device (not part of PlayerInfo's save).
    public static int PreGetInt(string a_strKey, int a_nDefault)
    {
        return PlayerPrefs.GetInt(a_strKey, a_nDefault);
    }

    public static void PreSetInt(string a_strKey, int a_nValue)
    {
        PlayerPrefs.SetInt(a_strKey, a_nValue);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Splits a sheet cell that lists several values, e.g. "101|102|103" or "101, 102", into its
    /// pieces (separators ',', '|', ';', '/'; empty pieces dropped, spaces trimmed).
    /// </summary>
    public static string[] SplitForParsing(string a_strCell)
    {
        return a_strCell.Split(new char[] { ',', '|', ';', '/' },
            StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }

    /// <summary>
    /// The stamina timer label: the seconds until the next stamina point, or "MAX" when nothing is
    /// left to wait for (0 is passed when stamina is full).
    /// </summary>
    public static string StaminaLabelToString(int a_nSecondsLeft)
    {
        return a_nSecondsLeft > 0 ? FormatSeconds(a_nSecondsLeft) : "MAX";
    }

    /// <summary>
    /// The survival ticket timer label: the seconds until the next ticket, or "MAX" when the
    /// tickets are full.
    /// </summary>
    public static string SurvivalTicketLabelToString(int a_nSecondsLeft)
    {
        return a_nSecondsLeft > 0 ? FormatSeconds(a_nSecondsLeft) : "MAX";
    }
}
