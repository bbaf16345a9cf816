/*
 * Plays sound effects through one AudioSource on this object. Named groups play a random clip, or
 * the clip at a given index, and any other name is looked up among the single clips keyed by clip
 * name. It can also loop a single clip. When a skill voice plays, it mutes the music through
 * BGMManager, and Update restores it half a second later in unscaled time. Start fills the name
 * dictionary and sets the volume from the player's effect option, so it must run before use.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so the manager that started last is the one other code reaches.
    /// </summary>
    public static SoundManager Instance;
    // 오디오 재생하기위해 붙은 오디오 소스
    private AudioSource m_AudioSource;

    // 연결되있는 오디오 클립들
    public AudioClip[] m_SingleSounds;
    public AudioClip[] m_Hits;
    public AudioClip[] m_VoiceAttacks;
    public AudioClip[] m_VoiceHits;
    public AudioClip[] m_VoiceYells;
    public AudioClip[] m_VoiceScreams;
    public AudioClip[] m_EffectFatalitys;
    public AudioClip[] m_Moves;
    public AudioClip[] m_Lasers;
    public AudioClip[] m_Thuds;
    public AudioClip[] m_Finishs;
    public AudioClip[] m_Guts;
    public AudioClip[] m_Voice_Skill;
    public AudioClip[] m_Start_Round;
    public AudioClip[] m_MiniGameTouchSound;

    // 효과음 딕셔너리
    private Dictionary<string, AudioClip> m_DicSingleSound = new Dictionary<string, AudioClip>();

    // 기타
    public float m_fEffMInitVol;

    void Start()
    {
        Instance = this;

        m_AudioSource = GetComponent<AudioSource>();

        // 싱글 사운드 클립들을 딕셔너리에 집어 넣기
        foreach (AudioClip soundClip in m_SingleSounds)
        {
            // Clip names become dictionary keys, so two single clips with the same name make Add
            // throw.
            m_DicSingleSound.Add(soundClip.name, soundClip);
        }

        // Saved so that SetVolume(1) can restore the inspector volume after the effect option has
        // zeroed it.
        m_fEffMInitVol = m_AudioSource.volume;
        m_AudioSource.volume = (PlayerInfo.Instance.isEffectSoundOn) ? m_fEffMInitVol : 0f;
    }

    /// <summary>
    /// Set when a skill voice mutes the music; m_fSoundBack counts down the seconds until the music
    /// is restored.
    /// </summary>
    private bool m_bSound = false;
    private float m_fSoundBack;
    void Update()
    {
        if (m_bSound == true)
        {
            // Unscaled time keeps the restore delay the same at any time scale, including zero.
            m_fSoundBack -= Time.unscaledDeltaTime;
            if (m_fSoundBack <= 0f)
            {
                m_bSound = false;
                // Passing 1 restores the saved music volume; this does nothing while music is
                // switched off.
                BGMManager.Instance.SetBGMContorl(1f);
            }
        }
    }

    // 오디오 재생
    private void PlayOneShot(AudioClip clip)
    {
        m_AudioSource.PlayOneShot(clip);
    }

    public void SetPlayLoop(bool bSet, string name = null)
    {
        // With no name, the loop flag applies to whatever clip is set. With a name, it applies
        // only if that clip is the current one. Turning looping off also drops the clip.
        if (string.IsNullOrEmpty(name) == true ||
           (m_AudioSource.clip != null && m_AudioSource.clip.name == name))
        {
            m_AudioSource.loop = bSet;

            if (bSet == false)
            {
                m_AudioSource.clip = null;
            }
        }
    }

    public void PlayLoopSingleSound(string name)
    {
        if (!m_DicSingleSound.ContainsKey(name))
        {
            Util.DebugLog("Sound Error : " + name);
        }
        else
        {
            AudioClip clip = m_DicSingleSound[name];
            if (clip != null)
            {
                // Called without a name, so looping is switched on before the new clip is assigned
                // and played.
                SetPlayLoop(true);
                m_AudioSource.clip = clip;
                m_AudioSource.Play();
            }
        }
    }

    /// <summary>
    /// An index of -1 picks a clip at random. An index past the end logs the first clip's name and
    /// plays nothing; for example, four clips with index 4 fail because 3 &lt; 4.
    /// </summary>
    private void SoundPlay(AudioClip[] soundArray, int index)
    {
        if (index == -1)
        {
            index = Random.Range(0, soundArray.Length);
        }

        if ((soundArray.Length - 1) < index)
        {
            Util.DebugLog(string.Format("Sound Error!!! {0}, {1}", soundArray[0].name, index));
        }
        else
        {
            PlayOneShot(soundArray[index]);
        }
    }

    public void SoundPlay(string name, int index = -1)
    {
        // Before the game starts, Move sounds are dropped, and every other name plays as usual.
        if (GameManager.Instance.m_IsGameStart == false)
        {
            if (name == "Move")
            {
                return;
            }
        }

        switch (name)
        {
            // Hits 사운드 배열 중 랜덤 재생
            case "Hit":
                SoundPlay(m_Hits, index);
                break;
            // VoiceHits 사운드 배열 중 랜덤 재생
            case "VoiceHit":
                SoundPlay(m_VoiceHits, index);
                break;
            // VoiceAttack 사운드중 랜덤 재생
            case "VoiceAttack":
                SoundPlay(m_VoiceAttacks, index);
                break;
            // EffectFatality 사운드중 랜덤 재생
            case "EffectFatality":
                SoundPlay(m_EffectFatalitys, index);
                break;
            // VoiceYell 사운드 배열 중 랜덤 재생
            case "VoiceYell":
                SoundPlay(m_VoiceYells, index);
                break;
            // VoiceScream 사운드 배열 중 랜덤 재생
            case "VoiceScream":
                SoundPlay(m_VoiceScreams, index);
                break;
            // Move 사운드 배열 중 랜덤 재생
            case "Move":
                SoundPlay(m_Moves, index);
                break;
            // Laser 사운드 배열 중 랜덤 재생
            case "Laser":
                SoundPlay(m_Lasers, index);
                break;
            // Thud 사운드 배열 중 랜덤 재생
            case "Thud":
                SoundPlay(m_Thuds, index);
                break;
            // Finish 사운드 배열 중 랜덤 재생
            case "Finish":
                SoundPlay(m_Finishs, index);
                break;
            // Guts 사운드 배열 중 랜덤 재생
            case "Guts":
                SoundPlay(m_Guts, index);
                break;
            // VoiceSkill 사운드 배열 중 랜덤 재생
            case "VoiceSkill":
                SoundPlay(m_Voice_Skill, index );
                break;
            // StartRound 사운드 배열 중 랜덤 재생
            case "StartRound":
                SoundPlay(m_Start_Round, index );
                break;
            // 미니게임 사운드 배열 중 랜덤 재생
            case "MiniGame":
                SoundPlay(m_MiniGameTouchSound, index);
                break;
            // 연결되있는 싱글 사운드 클립 재생
            default:
                // A name that is not a group and not a known single clip only logs an error.
                if (!m_DicSingleSound.ContainsKey(name))
                {
                    Util.DebugLog("Sound Error : " + name);
                }
                else
                {
                    AudioClip soundClip = m_DicSingleSound[name];
                    if (soundClip != null)
                    {
                        PlayOneShot(soundClip);
                    }
                }
                break;
        }
    }

    // 모든 사운드 정지
    public void AllStop()
    {
        m_AudioSource.Stop();
    }

    public void SetVolume(float value)
    {
        // Exactly 1 restores the saved initial volume; any other value, such as 0 to mute, is
        // applied directly.
        m_AudioSource.volume = (value == 1f) ? m_fEffMInitVol : value;
    }

    public void SetDistance(int value = 1)
    {
        m_AudioSource.minDistance = value;
    }

    public void SkillSoundPlay(string name)
    {
        if ( string.IsNullOrEmpty(name) == false )
        {
            // The skill clip is found by name, and its position is passed as the index, so the
            // VoiceSkill group plays that exact clip. An empty or unknown name does nothing.
            int index = System.Array.FindIndex(m_Voice_Skill, element => element.name == name) ;
            if ( index != -1 )
            {
                // The music is muted and the countdown armed, so Update brings the music back 0.5
                // seconds later. Another skill voice within that time restarts the countdown.
                BGMManager.Instance.SetBGMContorl(0f);
                SoundManager.Instance.SoundPlay("VoiceSkill", index);
                m_bSound = true ;
                m_fSoundBack = 0.5f;
            }
        }
    }
}
