using System.Collections.Generic;

/// <summary>
/// A row of the Item sheet. The lists and dictionaries below are filled by ItemInfoTable from the
/// rows of the other item sheets that name this itemID (enchant and promote costs: its itemType).
/// </summary>
public class ItemInfo
{
    public int itemID;
    public string itemType;     // GameData.eItemType
    public string classType;    // equipment: GameData.eEquipSlot
    public string name;         // Localization key
    public string prefabName;
    public int limitedGrade;    // skill: character grade that opens it

    // character
    public List<CharacterSkillInfo> ListCharacterSkillInfo = new List<CharacterSkillInfo>();
    public List<CharacterEquipInfo> ListCharacterEquipInfo = new List<CharacterEquipInfo>();
    public List<NormalAttackInfo> ListNormalAttack = new List<NormalAttackInfo>();
    public Dictionary<int, CharacterStatus> DicCharacterStatusInfo = new Dictionary<int, CharacterStatus>();          // by level
    public Dictionary<int, CharacterGradeUpEffect> dicCharacterGradeUpEffect = new Dictionary<int, CharacterGradeUpEffect>(); // by grade + transcend
    public List<WhatNeedToEvolve> ListWhatNeedToEvolve = new List<WhatNeedToEvolve>();
    public List<WhatNeedToTranscend> ListWhatNeedToTranscend = new List<WhatNeedToTranscend>();

    // skill, equipment
    public List<WhatNeedToEnchant> ListWhatNeedToEnchant;
    public List<WhatNeedToPromote> ListWhatNeedToPromote;

    /// <summary>
    /// What raising the character to the grade costs.
    /// </summary>
    public List<WhatNeedToEvolve> GetListWhatNeedToEvolve(int a_nGrade)
    {
        return ListWhatNeedToEvolve.FindAll(delegate(WhatNeedToEvolve need) { return need.grade == a_nGrade; });
    }

    /// <summary>
    /// What enchanting the equipment of the grade to the level costs.
    /// </summary>
    public List<WhatNeedToEnchant> GetListWhatNeedToEnchant(int a_nLevel, int a_nGrade)
    {
        return ListWhatNeedToEnchant.FindAll(delegate(WhatNeedToEnchant need) { return need.level == a_nLevel && need.grade == a_nGrade; });
    }

    /// <summary>
    /// What enchanting the skill at the level costs; null when the sheet has no row for it.
    /// </summary>
    public WhatNeedToEnchant GetWhatNeedToEnchant(int a_nLevel)
    {
        return ListWhatNeedToEnchant.Find(delegate(WhatNeedToEnchant need) { return need.level == a_nLevel; });
    }
}
