/*
 * Shows the round's effect by activating the child whose name matches an eRoundEffect value, and
 * hides every effect when cleared. The static Instance finds the scene's object, or makes an
 * empty, childless one as a fallback.
 */
using UnityEngine;

/// <summary>
/// 라운드 효과(밤, 비...) 연출: eRoundEffect 이름의 자식 오브젝트를 켜고, 로비로 돌아가면 모두 끈다.
/// </summary>
public class EffectManager : MonoBehaviour
{
    private static EffectManager _instance = null;
    public static EffectManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(EffectManager)) as EffectManager;
                if (_instance == null)
                    _instance = new GameObject("EffectManager").AddComponent<EffectManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The match is by name, using the enum's ToString. The scene builds one child per value except
    /// None, so None turns every child off. A value with no matching child also leaves nothing on.
    /// </summary>
    public void SetModeEffect(GameData.eRoundEffect a_eEffect)
    {
        string strName = a_eEffect.ToString();
        for (int i = 0; i < transform.childCount; ++i)
        {
            GameObject effect = transform.GetChild(i).gameObject;
            effect.SetActive(effect.name == strName);
        }
    }

    public void ClearModeEffect()
    {
        for (int i = 0; i < transform.childCount; ++i)
            transform.GetChild(i).gameObject.SetActive(false);
    }
}
