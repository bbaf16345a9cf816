/*
 * Runs the splash sequence: it fades a black overlay over a logo, shows the title, then waits to
 * open the login UI. show_flag is a state machine that find_show_flag advances whenever a fade
 * coroutine ends. OnClick, polled each frame from Update, moves to login once patching is done and
 * no promotion panel is open. Alongside this, a promotion entry and its image are downloaded, and
 * the panel is shown at the title only when that succeeded, terms are agreed and the player is not
 * ad-free.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CMS;
using CMS.Store;
using LitJson;
using MatchUp.Data;
using MatchUp.UI;
using UI;
using UI.CMS.Store;
using UnityEngine;
using EntryUI = UI.EntryUI;
using UserInfo = MatchUp.Data.UserInfo;

public class SplashManager : MonoBehaviour
{
    const string velrovoCrossPromotionUrl = "http://cross.promo.example/ExtNotify/ExtNotify.aspx?os=aos&id=com.velrovo.ofdp3d&country=kr&screen=row";
    // 페이드 인/아웃 속도
    public float m_fFadeSpeed;
    // 페이드 인/아웃 반복 준비 시간
    public float m_fFadeDelay;
    // 이미지 보여지는 시간
    public float m_fImgShowTime;

    // 페이드 인/아웃 시 가려야 하는 이미지
    public UISprite m_ImgFadeBlack;

    public GameObject m_Logo1, m_Logo2;
    public GameObject m_Title;
    public GameObject m_TitleName;
    public GameObject m_TitlePush;
    public GameObject m_LoginUI;
    public GameObject m_TouchBtn;
    public GameObject m_DownloadProgress;

    public GameObject termOfUseObj;

    public GameObject m_reporter;

    #region crossPromotion

    public UITexture m_crossTexture;
    public GameObject m_objCrossPromotion;

    private bool m_bAgreeRight = false;
    private bool m_bAgreeLeft = false;

    /// <summary>
    /// Splash state: 0 is the first logo, 3 the title, 4 the promotion check, 5 waiting for login
    /// and 6 login shown. States 1 and 2 show a second logo and run only when show_flag is 1.
    /// </summary>
    private int show_flag;
    private AsyncOperation async;

    private bool m_bCrossPromotionIsReady = false;

    #endregion

    public UI_Popup m_popUp;

    private void Awake()
    {
        // The height is taken from the current width for 16:9 fullscreen, and integer division
        // applies first; for example, width 1280 gives 1280/16*9 = 720.
        Screen.SetResolution(Screen.width, Screen.width / 16 * 9, true);

        if (m_reporter != null)
        {
            // The reporter object is shown only for one particular nickname, which is compared in
            // lowercase.
            if (PlayerInfo.Instance.m_Nickname.ToLower() == "qareporter@")
                m_reporter.SetActive(true);
            else
                m_reporter.SetActive(false);
        }
    }

    void Update()
    {
        // The touch button hidden in Start is switched back on every frame, so it appears from the
        // first Update.
        m_TouchBtn.SetActive(true);

        if (PlayerInfo.Instance.m_bTermsOfUseAgreed == false)
        {
            // Once both agreement flags are on, the agreement is stored on PlayerInfo and the
            // terms panel closes.
            if (m_bAgreeRight == true && m_bAgreeLeft == true)
            {
                PlayerInfo.Instance.m_bTermsOfUseAgreed = true;
                termOfUseObj.SetActive(false);
            }
        }

        // Escape closes the promotion panel, and this lets OnClick proceed.
        if (Input.GetKeyUp(KeyCode.Escape) == true && m_objCrossPromotion.activeSelf == true)
            m_objCrossPromotion.SetActive(false);

        // Because OnClick runs every frame, the switch to the login UI happens as soon as its
        // conditions hold.
        OnClick();
    }

    void Start()
    {
        // TimeScale이 0.2f(5배속) 인상태에서 로딩될 경우 원상복구
        Time.timeScale = 1.0f;

        // 처음에 보여질 검은 이미지를 보여주어 가려지게 함
        m_ImgFadeBlack.gameObject.SetActive(true);

        // 처음 보여지는 이미지를 띄우고
        m_Logo1.SetActive(true);
        m_TouchBtn.SetActive(false);
    }

    void OnEnable()
    {
        // The download and the fade sequence run side by side. The panel can only appear if the
        // image has finished downloading by the time state 4 is reached.
        StartCoroutine(ConnectCrossPromotion());

        // 인 코루틴 시작
        StartCoroutine(Fade_Start());
    }

    // 페이드 인 코루틴
    IEnumerator Fade_Start()
    {
        // 페이드 인 체크
        float end_time = 1.0f;
        // Alpha drops by m_fFadeSpeed every m_fFadeDelay seconds; for example, speed 0.1 with
        // delay 0.05 takes about 11 steps, roughly 0.55 seconds. Alpha is then set to exactly 0.
        while (end_time >= 0.0f)
        {
            m_ImgFadeBlack.color = new Color(255, 255, 255, end_time);
            yield return new WaitForSeconds(m_fFadeDelay);
            end_time -= m_fFadeSpeed;
        }

        // 완전한 페이드 인을 위한 코드
        m_ImgFadeBlack.color = new Color(255, 255, 255, 0.0f);

        // 이미지 보여지는 시간 여유 줌
        yield return new WaitForSeconds(m_fImgShowTime);

        // Each finished fade hands control back to the state machine.
        find_show_flag();
    }

    // 페이드 아웃하는 코루틴
    IEnumerator Fade_End()
    {
        // 페이드 아웃 체크
        float end_time = 0.0f;
        while (end_time <= 1.0f)
        {
            m_ImgFadeBlack.color = new Color(255, 255, 255, end_time);
            yield return new WaitForSeconds(m_fFadeDelay);
            end_time += m_fFadeSpeed;
        }

        // 완전한 페이드 아웃을 위한 코드
        m_ImgFadeBlack.color = new Color(255, 255, 255, 1.0f);
        find_show_flag();
    }

    void find_show_flag()
    {
        switch (show_flag)
        {
            // 로고화면
            case 0:
                // After the first logo, the sequence fades out straight to the title, skipping
                // states 1 and 2.
                show_flag = 3;
                StartCoroutine(Fade_End());
                break;

            // 두번째 로고
            case 1:
                m_Logo1.SetActive(false);
                m_Logo2.SetActive(true);

                show_flag = 2;
                StartCoroutine(Fade_Start());
                break;
            case 2:
                show_flag = 3;
                StartCoroutine(Fade_End());
                break;

            // 타이틀
            case 3:
                // The terms panel is shown only when the system language is Korean and the terms
                // are not yet agreed.
                if (Application.systemLanguage == SystemLanguage.Korean)
                    termOfUseObj.SetActive(PlayerInfo.Instance.m_bTermsOfUseAgreed == false);

                m_Logo1.SetActive(false);
                m_Logo2.SetActive(false);
                m_TitlePush.SetActive(false);

                m_Title.SetActive(true);
                show_flag = 4;
                StartCoroutine(Fade_Start());
                break;
            
            // 그 후엔 터치 시작 되기를 기다림.
            case 4:
                // The promotion panel needs agreed terms, a finished image download and a player
                // who is not ad-free; otherwise it stays hidden.
                if (PlayerInfo.Instance.m_bTermsOfUseAgreed == true)
                {
                    //crossPromotion이 준비 되어있다면
                    if (m_bCrossPromotionIsReady && !PlayerInfo.Instance.isAdFree)
                    {
                        Debug.Log("crossPromotion Ready");
                        m_objCrossPromotion.SetActive(true);
                    }
                }
                else
                    m_objCrossPromotion.SetActive(false);

                show_flag = 5;
                break;
            case 5:
                StopCoroutine("Fade_Start");
                StopCoroutine("Fade_End");
                break;
        }
    }

    public void AgreeRight()
    {
        // The popup text depends on whether this would agree or withdraw, and it includes today's
        // date. The flag flips only when the user confirms.
        string str = string.Empty;
        if (m_bAgreeRight == true)
        {
            str = Locale.Get("~DisagreePush", System.DateTime.Today.ToShortDateString());
        }
        else
        {
            str = Locale.Get("~AgreePush", System.DateTime.Today.ToShortDateString());
        }

        m_popUp.OpenOneBtnPopup(str, (bool isOk) =>
        {
            if (isOk)
            {
                m_bAgreeRight = !m_bAgreeRight;
                Debug.Log("AgreeRight : " + m_bAgreeRight);
            }
        });
    }

    public void AgreeLeft()
    {
        // Flips immediately, without the confirmation popup that AgreeRight uses.
        m_bAgreeLeft = !m_bAgreeLeft;
        Debug.Log("AgreeLeft : " + m_bAgreeLeft);
    }

    public void OnClick()
    {
        // 터치 체크 기능을 넣어 터치시 스테이지 1 의 LoadLevel을 호출
        // 엔드 애니메이션 되고 있지 않고 터치 시 실행됨.
        if (show_flag == 5 && PatchManager.IsDone() == true && m_objCrossPromotion.activeSelf == false)
        {
            // Moving to state 6 makes the check fail from then on, so the login UI is switched on
            // only once.
            m_TitleName.SetActive(false);
            m_LoginUI.SetActive(true);
            m_DownloadProgress.SetActive(false);
            show_flag = 6;
        }
    }

    private string jsonData;
    private string crossPromotionID;

    private IEnumerator ConnectCrossPromotion()
    {
        WWW www = new WWW(velrovoCrossPromotionUrl);
        yield return www;

        // Any request error is only logged, and the promotion stays unready.
        if (www.isDone == true && string.IsNullOrEmpty(www.error))
        {
            jsonData = www.text;
            JsonData getData = JsonMapper.ToObject(jsonData);

            // The response has a count and a list. Only the first entry's id and url are used,
            // with .png appended to the url to fetch its image.
            int notilistcnt = int.Parse(getData["notilistcnt"].ToString());
            Debug.Log("notilist: " + notilistcnt);
            if (notilistcnt > 0)
            {
                crossPromotionID = getData["notilist"][0]["id"].ToString();
                string downloadUrl = getData["notilist"][0]["url"].ToString();
                StringBuilder str = new StringBuilder(downloadUrl);
                str.Append(".png");
                if (str.ToString() != null)
                {
                    WWW image = new WWW(str.ToString());
                    yield return image;

                    if (image.isDone == true && string.IsNullOrEmpty(image.error) == true
                        && image.texture != null)
                    {
                        Debug.Log("crossPromotion image download complete");
                        m_crossTexture.mainTexture = image.texture;
                        // The ready flag is set only after the texture is assigned, so the panel
                        // is never shown without its picture.
                        m_bCrossPromotionIsReady = true;
                    }
                }
            }
        }
        else
        {
            if (www.isDone == false)
                Debug.Log("www is not done");

            if (string.IsNullOrEmpty(www.error) == false)
                Debug.Log(www.error);
        }
    }

    public void OnClickCrossPromotion()
    {
        m_objCrossPromotion.SetActive(false);
        // The promotion id is appended as the app id of the store page address.
        StringBuilder marketUrl = new StringBuilder("http://play.google.com/store/apps/details?id=");
        marketUrl.Append(crossPromotionID);
        try
        {
            AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", marketUrl.ToString());
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.VIEW", uri);
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            // If the store app is found, its launch intent is reused with the store page as data
            // so the page opens there; otherwise the plain view intent is sent. Any exception,
            // such as a failed store lookup, falls back to opening the address through
            // Application.OpenURL.
            AndroidJavaObject market = pm.Call<AndroidJavaObject>("getApplicationInfo", "com.android.vending", 0);

            if (market.Get<string>("packageName").Equals("com.android.vending"))
            {
                intent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", "com.android.vending");
                intent.Call<AndroidJavaObject>("setAction", "android.intent.action.VIEW");
                intent.Call<AndroidJavaObject>("addCategory", "android.intent.category.BROWSABLE");
                intent.Call<AndroidJavaObject>("setData", uri);
            }
            currentActivity.Call("startActivity", intent);
        }
        catch (Exception e)
        {
            Debug.Log(e);
            Application.OpenURL(marketUrl.ToString());
        }
    }

    public void CloseCrossPromotionUI()
    {
        m_objCrossPromotion.SetActive(false);
    }
}
