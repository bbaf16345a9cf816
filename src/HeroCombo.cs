/*
 * Keeps one shared, ordered copy of a character's normal-attack rows. SettingComboData replaces
 * the whole list each time it is called.
 */
using System.Collections.Generic;

/// <summary>
/// 영웅의 일반 공격 콤보: 캐릭터의 NormalAttack 행들을 comboIndex 순서로 둔다.
/// </summary>
public class HeroCombo
{
    private static HeroCombo _instance = null;
    public static HeroCombo Instance
    {
        get
        {
            if (_instance == null)
                _instance = new HeroCombo();
            return _instance;
        }
    }

    public List<NormalAttackInfo> m_listComboData = new List<NormalAttackInfo>();

    public void SettingComboData(List<NormalAttackInfo> a_listAttack)
    {
        // The rows are copied into a new list, so sorting never reorders the caller's list. A null
        // argument throws from the List constructor.
        m_listComboData = new List<NormalAttackInfo>(a_listAttack);
        // For example, comboIndex values 2, 0, 1 become 0, 1, 2. List.Sort is not stable, so rows
        // with equal comboIndex may end up in either order.
        m_listComboData.Sort(delegate(NormalAttackInfo a, NormalAttackInfo b) { return a.comboIndex.CompareTo(b.comboIndex); });
    }
}
