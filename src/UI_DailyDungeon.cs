using System;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The daily dungeons: each dungeon (a WeekDayGroup of the WeekDay sheet) with its name and description.
/// Only a dungeon open today can be picked; the picked one's first row is CurrentStage.m_iMapStart, which
/// UI_GameStart3 starts. The screen opens with the first dungeon open today picked.
/// </summary>
public class UI_DailyDungeon : MonoBehaviour
{
    public UILabel m_ListLabel;

    private int m_nGroup;

    void OnEnable()
    {
        m_nGroup = 0;
        foreach (int group in Groups())
        {
            OnClickDungeon(group);
            if (m_nGroup != 0)
                return;
        }
        ShowList();
    }

    // A dungeon's button: one that is closed today is not picked.
    public void OnClickDungeon(int a_nGroup)
    {
        StageInfoTable table = TableInfoManager.m_StageInfoTable;
        if (!table.CheckDayOfWeek(a_nGroup, DateTime.Now.DayOfWeek))
            return;
        m_nGroup = a_nGroup;
        CurrentStage.m_iMapStart = Array.Find(table.m_WeekDayStageTable, (StageInfo_n row) => row.WeekDayGroup == a_nGroup).index;
        ShowList();
    }

    private int[] Groups()
    {
        return TableInfoManager.m_StageInfoTable.m_WeekDayStageTable.Select((StageInfo_n row) => row.WeekDayGroup).Distinct().ToArray();
    }

    private void ShowList()
    {
        StageInfoTable table = TableInfoManager.m_StageInfoTable;
        StringBuilder sb = new StringBuilder();
        foreach (int group in Groups())
        {
            if (sb.Length > 0)
                sb.Append('\n');
            sb.Append(group == m_nGroup ? "> " : "  ").Append(table.GetWeekDungeonName(group))
              .Append(": ").Append(Locale.Get(table.GetWeekDungeonDescription(group)));
        }
        m_ListLabel.text = sb.ToString();
    }
}
