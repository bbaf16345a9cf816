using System.Collections;
using Stores;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 버튼에 컴포넌트를 부착한다.
    ///
    /// 기본적인 설정은 상위 object를 disable 시킴
    /// </summary>
    public class CloseUI : MonoBehaviour
    {
        // Animation 이 있는 경우에는 Animator를 넣어준다. 
        public Animator m_Animator;

        // 컴포넌트를 붙이는 컴포넌트위에 CloseUI가 없는 경우 해주어야 한다.
        public GameObject m_CloseUI;

        /// <summary>
        /// 버튼을 누르면 비활성화
        /// </summary>
        public void OnClick()
        {
            // With an Animator, the close animation is triggered and the object is hidden 0.2 s
            // later, so it can play first.
            if (m_Animator != null)
            {
                m_Animator.SetTrigger("CloseUI");
                StartCoroutine(DelayClose(0.2f));
            }
            else
            {
                Close();
            }
        }

        private void Close()
        {
            // Nothing is closed while a game is running, or when there is no GameManager.
            if (GameManager.Instance != null)
            {
                if (!GameManager.Instance.m_IsGameStart)
                {
                    // Without m_CloseUI set, this closes the button's parent, so the button must
                    // have a parent.
                    if (m_CloseUI == null)
                        this.transform.parent.gameObject.SetActive(false);
                    else
                        m_CloseUI.SetActive(false);
                }
            }
        }

        private IEnumerator DelayClose(float fDelay)
        {
            yield return new WaitForSeconds(fDelay);
            Close();
        }
    }
}
