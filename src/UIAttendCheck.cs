using System;
using UnityEngine;

/// <summary>
/// Attendance popup. Once a day it shows the reward for the day count and sends that reward to the
/// mailbox as a local message.
/// </summary>
public class UIAttendCheck : MonoBehaviour
{
    public UILabel m_DayLabel;
    public UILabel m_RewardLabel;
    public UILabel m_RemainDaysLabel;

    public bool Show(int a_nAttendCount, int a_nRemainDays)
    {
        PlayerInfo info = PlayerInfo.Instance;

        // PlayerInfo.ProcessTimeChange raises the flag on the first login of a day.
        if (info.NeedToHandleAttention == false)
            return false;

        AttendRewardInfo reward;
        try
        {
            // Day n of attendance is row n-1 of the sheet.
            reward = TableInfoManager.m_AttendInfoTable.GetAttendInfo(a_nAttendCount - 1);
        }
        catch (IndexOutOfRangeException)
        {
            return false;
        }

        info.NeedToHandleAttention = false;
        info.SendLocalMessage(GameData.eLocalMessageType.AttendReward, reward.itemID, reward.value);
        UI_OPMainLobby_Character.Instance.SendCheckCountInfo(false);

        gameObject.SetActive(true);
        m_DayLabel.text = a_nAttendCount.ToString();
        m_RewardLabel.text = reward.type + " x" + reward.value;
        m_RemainDaysLabel.text = a_nRemainDays.ToString();
        return true;
    }

    public void OnClickClose()
    {
        // The image notice that CheckAttend skipped follows once the attendance popup is closed.
        gameObject.SetActive(false);
        UIManager.Instance.SetImageNoticePopup();
    }
}
