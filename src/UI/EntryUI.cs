using GameData;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 타이틀의 로그인 UI (SplashManager의 m_LoginUI). 게스트 또는 구글 로그인 방식을 정한 뒤
    /// 로비 씬으로 넘어가고, 서버 로그인은 로비(UIManager)에서 한다.
    /// </summary>
    public class EntryUI : MonoBehaviour
    {
        public const string LobbySceneName = "LobbyScene02";

        public void OnClickGuest()
        {
            PlayerInfo.Instance.m_authType = eLoginType.Guest;
            EnterLobby();
        }

        public void OnClickGoogle()
        {
            PlayerInfoMgr.Instance.LoginPlatform((bool success) =>
            {
                // 실패하면 로그인 UI에 남아 다시 고를 수 있다.
                if (success == true)
                {
                    PlayerInfo.Instance.m_authType = eLoginType.GooglePlay;
                    EnterLobby();
                }
            });
        }

        void EnterLobby()
        {
            // 서버에서 다른 계정을 받아 다시 로그인하라고 타이틀로 온 경우(~ReLogin), 그 기록은 아직
            // 로그인되지 않은 것이므로 로비에서 다시 로그인한다.
            if (PlayerInfo.Instance.m_bDidAfterDeserialized == false)
                PlayerInfo.Instance.m_bIsLogined = false;

            Application.LoadLevel(LobbySceneName);
        }
    }
}
