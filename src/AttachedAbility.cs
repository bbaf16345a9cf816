using UnityEngine;
using System;
using System.Reflection;

/// <summary>
/// An ability with the value a skill row gives it.
/// </summary>
public class AttachedAbility
{
    public AbilityInfo m_Info;
    public float fValue;

    public AttachedAbility(AbilityInfo a_Info, float a_fValue)
    {
        m_Info = a_Info;
        fValue = a_fValue;
    }

    /// <summary>
    /// Adds the value to the stat the ability names.
    /// </summary>
    public void ApplyStat(ref CharacterStatus a_Stat, ref GameData.OtherStatus a_OtherStat)
    {
        object target = a_Stat;
        FieldInfo field = typeof(CharacterStatus).GetField(m_Info.stat);
        if (field == null)
        {
            target = a_OtherStat;
            field = typeof(GameData.OtherStatus).GetField(m_Info.stat);
        }
        if (field == null)
        {
            Debug.LogError(string.Format("{0} : stat is not found", m_Info.stat));
            return;
        }

        if (field.FieldType == typeof(int))
            field.SetValue(target, (int)field.GetValue(target) + (int)Math.Round(fValue));
        else
            field.SetValue(target, (float)field.GetValue(target) + fValue);
    }
}
