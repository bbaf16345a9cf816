using UnityEngine;

/// <summary>
/// 게임 시간 배율: 일시정지는 Time.timeScale을 0으로, 풀면 멈추기 전 배율로 돌린다.
/// </summary>
public class TimeScaleManager
{
    private static TimeScaleManager _instance = null;
    public static TimeScaleManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new TimeScaleManager();
            return _instance;
        }
    }

    private bool m_bGamePause = false;
    // 멈추기 전의 배율
    private float m_fTimeScale = 1f;

    public bool IsGamePause
    {
        get { return m_bGamePause; }
        set
        {
            if (m_bGamePause == value)
                return;

            m_bGamePause = value;
            if (value)
            {
                m_fTimeScale = Time.timeScale;
                Time.timeScale = 0f;
            }
            else
            {
                Time.timeScale = m_fTimeScale;
            }
        }
    }

    public void DoUpdate()
    {
        // 일시정지 중에는 다른 연출이 배율을 바꿔도 멈춘 채로 둔다.
        if (m_bGamePause && Time.timeScale != 0f)
            Time.timeScale = 0f;
    }

    /// <summary>
    /// Takes the in-game camera work off: the camera follows the hero again and the black-out is
    /// gone.
    /// </summary>
    public void ReSetCamera()
    {
        Camera camera = Camera.main;
        if (camera == null)
            return;

        FollowPlayer follow = camera.GetComponent<FollowPlayer>();
        if (follow != null)
            follow.SetBossCutScene(null);

        CameraCutScene cutScene = camera.GetComponent<CameraCutScene>();
        if (cutScene != null)
            cutScene.TurnOffBlackOut();
    }
}
