/*
 * Deactivates its own GameObject once more than m_fCloseTime seconds of scaled time have passed
 * since it was last enabled.
 */
using UnityEngine;

public class AutoCloseUI : MonoBehaviour
{
    public float m_fCloseTime;
    private float m_fTime = 0f;

    void OnEnable()
    {
        m_fTime = 0f;
    }

    void Update()
    {
        m_fTime += Time.deltaTime;

        if( m_fTime > m_fCloseTime )
        {
            gameObject.SetActive(false);
        }
    }

}
