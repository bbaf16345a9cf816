using UnityEngine;

/// <summary>
/// 카메라 컷신 연출의 암전 화면 (메인 카메라에 붙는다).
/// </summary>
public class CameraCutScene : MonoBehaviour
{
    public GameObject m_objBlackOut;

    public void TurnOffBlackOut()
    {
        if (m_objBlackOut != null)
            m_objBlackOut.SetActive(false);
    }
}
