/*
 * Keeps one background-music player alive across scenes: the first instance to start becomes
 * Instance, and later copies destroy themselves. Tracks are found by clip name in m_bgms, and each
 * setter picks a name for a screen, including a random in-game track. Volume starts at the
 * source's inspector volume, or at zero when the player's music option is off.
 */
using UnityEngine;
using Stores;
using MatchUp.Data; 

public class BGMManager : MonoBehaviour
{
    public static BGMManager Instance;

    // 브금 오디오 소스 연결
    public AudioSource m_BGMAudioSource;

    // 브금 리스트
    public AudioClip[] m_bgms;

    // 기타
    public float m_fBGMInitVol;

    void Start()
    {
        if (Instance != null)
            Destroy(this.gameObject);
        else
        {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
            // The inspector volume is saved before it may be zeroed, so that passing 1 to the
            // volume setters can restore it later.
            m_fBGMInitVol = m_BGMAudioSource.volume;
            m_BGMAudioSource.volume = (PlayerInfo.Instance.isBGSoundOn) ? m_fBGMInitVol : 0f;
        }
    }

    public void SetBGMContorl(float fvolume)
    {
        if (!PlayerInfo.Instance.isBGSoundOn)
            return;

        // Exactly 1 means restore the saved initial volume, and any other value, such as 0 during
        // a skill voice, is applied as it is. Nothing changes while music is switched off.
        m_BGMAudioSource.volume = (fvolume == 1f) ? m_fBGMInitVol : fvolume;
    }

    public void SetBGM(string name, bool restartBGM = false)
    {
        var clip = GetAudioClip(name);

        // The same clip keeps playing without a restart unless restartBGM is set. An unknown name
        // yields null from Array.Find, which replaces the current clip with none.
        if (restartBGM == true || m_BGMAudioSource.clip != clip)
        {
            m_BGMAudioSource.Stop();
            m_BGMAudioSource.clip = clip;
            m_BGMAudioSource.Play();
        }
    }

    // 로비 Bgm ( 타이틀 )
    public void SetLobbyBGM()
    {
        SetBGM("title.old",false);
    }

    // 미니게임 Bgm ( 아직 정말없음 ) 
    public void SetMiniGameBGM()
    {
        SetBGM("music8",false);
    }

    // 결과 Bgm
    public void SetResultBGM(bool win)
    {
        if (win == true)
            SetBGM("Result_Clear_Bgm",false);
        else
            SetBGM("Result_Fail_BGM",false);
    }

    //게임 BGM
    public void SetInGameBGM()
    {
        string[] inGameBgm;
        string bgmName;

        // Survival mode plays the bonus track while a bonus is active and otherwise picks one of
        // seven tracks uniformly. Other modes pick from a list of six that leaves out music6.
        if (GameManager.Instance.IsSurvival == true)
        {
            if (BonusManager.IsActive == true)
            {
                bgmName = "bonus1";
            }
            else
            {
                inGameBgm = new string[] { "music1", "music2", "music4", "music5", "music6", "music7", "music8" };
                bgmName = inGameBgm[Random.Range(0, inGameBgm.Length)];
            }
        }
        else
        {
            inGameBgm = new string[] {"music1", "music2", "music4", "music5", "music7", "music8"};
            bgmName = inGameBgm[Random.Range(0, inGameBgm.Length)];
        }

        SetBGM(bgmName,false);
    }

    // BGM 리스트에서 오디오클립 찾아서 가져오기
    private AudioClip GetAudioClip(string name)
    {
        return System.Array.Find(m_bgms, bgm => bgm.name == name);
    }

    // 보너스 게임 시 출력될 BGM
    public void SetBonusBGM()
    {
        SetBGM("bonus1",false);
    }

    /// <summary>
    /// 옵션창에서 음악 켜고 끌때 사운드 조절 함수 (배속별 실행)
    /// </summary>
    /// <param name="value"></param>
    public void SetVolume(float value)
    {
        // Unlike SetBGMContorl, this applies the value even while the music option is off.
        m_BGMAudioSource.volume = (value == 1f) ? m_fBGMInitVol : value;
    }
}
