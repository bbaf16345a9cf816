using System;
using UnityEngine;

/// <summary>
/// Tutorials, one per category. A tutorial plays scenes; a scene is a run of cuts whose texts are
/// the Localization keys "Tutorial_[Category]_[scene]_[cut]", shown in m_labelCut while m_objCut is
/// up. Progress moves to the next cut and ends the scene after the last; the skip button (m_objSkip)
/// ends it at once. A category whose scene ends without another one starting is done.
/// The progress is PlayerInfo's tutorial property of the category: 0 not started, the scene last
/// entered, or a clear-like value once cleared or skipped.
/// </summary>
public class Tutorial : MonoBehaviour
{
    // The values are the tutorial property keys.
    public enum Category
    {
        Lobby = 1,
        Gatcha = 2,
        Survival = 3,
        Daily = 4,
        Character = 5,
    }

    public const int PropertyClear = 1000;
    public const int PropertySkip = 1001;

    public GameObject m_objCut;
    public UILabel m_labelCut;
    public GameObject m_objSkip;

    // Called on entering each cut, and with the scene's number when a scene ends.
    public Action fpOnAfterEnterCut;
    public Action<int> fpOnEndScene;

    bool m_bRunning;
    Category m_eCategory;
    int m_nScene;
    int m_nCut;

    static Tutorial _instance;
    public static Tutorial Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Tutorial>();
                if (_instance == null)
                    _instance = new GameObject("Tutorial").AddComponent<Tutorial>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;

        // A tutorial the scene does not hold makes its own cut and skip button.
        if (m_objCut == null)
        {
            m_objCut = new GameObject("TutorialCut");
            m_objCut.transform.parent = transform;
            m_objCut.SetActive(false);
        }
        if (m_labelCut == null)
            m_labelCut = m_objCut.AddComponent<UILabel>();
        if (m_objSkip == null)
        {
            m_objSkip = new GameObject("TutorialSkip");
            m_objSkip.transform.parent = transform;
            m_objSkip.SetActive(false);
        }
    }

    public static bool IsClearlikeProperty(int a_nProperty)
    {
        return a_nProperty == PropertyClear || a_nProperty == PropertySkip;
    }

    public int GetProperty(Category a_eCategory)
    {
        return PlayerInfo.Instance.GetTutorialProperty((int)a_eCategory);
    }

    public bool IsCompleted(Category a_eCategory)
    {
        return IsClearlikeProperty(GetProperty(a_eCategory));
    }

    public bool IsLaunchable(Category a_eCategory)
    {
        return !m_bRunning && !IsCompleted(a_eCategory);
    }

    public bool IsRunning()
    {
        return m_bRunning;
    }

    public bool IsRunning(Category a_eCategory)
    {
        return m_bRunning && m_eCategory == a_eCategory;
    }

    public void ClearReceiver()
    {
        fpOnAfterEnterCut = null;
        fpOnEndScene = null;
    }

    public void StartScene(Category a_eCategory, int a_nScene, int a_nCut = 0)
    {
        m_bRunning = true;
        m_eCategory = a_eCategory;
        m_nScene = a_nScene;
        m_nCut = a_nCut;

        if (!IsCompleted(a_eCategory))
            PlayerInfo.Instance.SetTutorialProperty((int)a_eCategory, a_nScene);

        m_objSkip.SetActive(true);
        EnterCut();
    }

    public void Progress()
    {
        if (!m_bRunning)
            return;

        if (Localization.Exists(GetCutKey(m_nCut + 1)))
        {
            ++m_nCut;
            EnterCut();
        }
        else
        {
            EndScene(PropertyClear);
        }
    }

    public void Skip()
    {
        if (m_bRunning)
            EndScene(PropertySkip);
        else
            m_objSkip.SetActive(false);
    }

    // Esc asks first. UIManager pauses a running game before coming here, so the answer resumes it.
    public void OnEscTutoSkip()
    {
        UIManager.PopupDialog.OpenTwoBtnPopup(Locale.Get("~TutorialSkip"), (bool isOk) =>
        {
            if (isOk)
                Skip();

            if (GameManager.Instance.m_IsGameStart)
                TimeScaleManager.Instance.IsGamePause = false;
        });
    }

    void EnterCut()
    {
        m_objCut.SetActive(true);
        m_labelCut.text = Locale.Get(GetCutKey(m_nCut));

        if (fpOnAfterEnterCut != null)
            fpOnAfterEnterCut();
    }

    void EndScene(int a_nDoneProperty)
    {
        Category eCategory = m_eCategory;
        int nScene = m_nScene;

        m_bRunning = false;
        m_objCut.SetActive(false);
        m_objSkip.SetActive(false);

        if (fpOnEndScene != null)
            fpOnEndScene(nScene);

        if (!IsRunning(eCategory) && !IsCompleted(eCategory))
            PlayerInfo.Instance.SetTutorialProperty((int)eCategory, a_nDoneProperty);
    }

    string GetCutKey(int a_nCut)
    {
        return "Tutorial_" + m_eCategory + "_" + m_nScene + "_" + a_nCut;
    }
}
