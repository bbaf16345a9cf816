/*
 * Switches the in-game background by turning on one child of this object and turning off the
 * others, or turning all of them off. The static Instance finds the object in the loaded scene, or
 * makes an empty one with no children if none exists.
 */
using UnityEngine;

/// <summary>
/// 인게임 배경: 자식 오브젝트 하나가 배경 하나. 게임을 시작하면 고른 배경만 켜고 끝나면 모두 끈다.
/// </summary>
public class BackgroundManager : MonoBehaviour
{
    private static BackgroundManager _instance = null;
    /// <summary>
    /// FindObjectOfType returns only active objects, so the lookup fails while the scene's
    /// Background object is inactive. A manager made on the fallback path has no children, so its
    /// methods change nothing.
    /// </summary>
    public static BackgroundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(BackgroundManager)) as BackgroundManager;
                if (_instance == null)
                    _instance = new GameObject("BackgroundManager").AddComponent<BackgroundManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The index counts children in hierarchy order. With the scene's Background0..Background2, 1
    /// turns on only Background1. An index below 0 or at least childCount turns every child off,
    /// the same as Set_Background_Clear.
    /// </summary>
    public void SetBackground(int a_nIndex)
    {
        for (int i = 0; i < transform.childCount; ++i)
            transform.GetChild(i).gameObject.SetActive(i == a_nIndex);
    }

    public void Set_Background_Clear()
    {
        for (int i = 0; i < transform.childCount; ++i)
            transform.GetChild(i).gameObject.SetActive(false);
    }
}
