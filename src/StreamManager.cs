/*
 * Tracks the enemies of the current stage, so they can all be destroyed together when a game ends.
 * The static Instance finds the scene's object, or makes a new one.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 현재 스테이지의 흐름: 나와 있는 적들. 게임이 끝나면 Clear로 모두 걷어낸다.
/// </summary>
public class StreamManager : MonoBehaviour
{
    private static StreamManager _instance = null;
    public static StreamManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(StreamManager)) as StreamManager;
                if (_instance == null)
                    _instance = new GameObject("StreamManager").AddComponent<StreamManager>();
            }
            return _instance;
        }
    }

    private List<Enemy> m_listEnemy = new List<Enemy>();

    public void AddEnemy(Enemy a_cEnemy)
    {
        // 이미 없어진 적은 목록에서 뺀다.
        m_listEnemy.RemoveAll(delegate(Enemy item) { return item == null; });
        // The Contains check keeps each enemy listed only once, even if it is added twice.
        if (!m_listEnemy.Contains(a_cEnemy))
            m_listEnemy.Add(a_cEnemy);
    }

    public void Clear()
    {
        // Destroy takes effect at the end of the frame, so destroyed enemies still exist until
        // then. The list is emptied right away all the same.
        foreach (Enemy enemy in m_listEnemy)
        {
            if (enemy != null)
                Destroy(enemy.gameObject);
        }
        m_listEnemy.Clear();
    }
}
