using UnityEngine;

/// <summary>
/// 영웅 모델 교체: 영웅 오브젝트 아래 prefabName 이름의 자식 모델만 켠다.
/// </summary>
public class CharacterSwitch
{
    private static CharacterSwitch _instance = null;
    public static CharacterSwitch Instance
    {
        get
        {
            if (_instance == null)
                _instance = new CharacterSwitch();
            return _instance;
        }
    }

    public void SwitchCharacter(string a_strPrefabName)
    {
        Transform root = GameManager.Instance.m_Hero.transform;

        Transform model = null;
        for (int i = 0; i < root.childCount; ++i)
        {
            if (root.GetChild(i).gameObject.name == a_strPrefabName)
                model = root.GetChild(i);
        }
        // 그 이름의 모델이 없으면 지금 모델을 그대로 둔다.
        if (model == null)
            return;

        for (int i = 0; i < root.childCount; ++i)
            root.GetChild(i).gameObject.SetActive(root.GetChild(i) == model);
    }
}
