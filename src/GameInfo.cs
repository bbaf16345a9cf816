using UnityEngine;
using System.Collections.Generic;

using System;

public class GameInfo
{

#region About Game
    static public bool UseTabjoyOfferwall = false;
    public class LoadingDataDown
    {
        public int id;
        public Texture texture;
        public string comment;
        public bool use;
    }
    public static List<LoadingDataDown> m_LoadingData = new List<LoadingDataDown>();

    static private float _clientVersion = 0;
    public enum EnumPlatform
    {
        iOS,
        Google,
        Naver,
    }
    public static EnumPlatform Platform
    {
        get{
            if(CurrentBundleIdentifier.bundleIdentifier == "com.example.npunch")
                return EnumPlatform.Naver;
            else
                return EnumPlatform.Google;
        }
    }
#endregion About Game


#region GameInfo Defined Variables
    public static bool IsEditor()
    {
        if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            return true;

        return false;
    }


    public static bool IsGameCurrency(int a_nItemId)
    {
        if(a_nItemId == 50
        || a_nItemId == 51
        || a_nItemId == 52
        || a_nItemId == 53)
            return true;

        return false;
    }
    public static int GetItemTypeNum(string strType)
    {
        return (int)GetItemTypeEnum(strType);
    }

    public static GameData.eItemType GetItemTypeEnum(string strType)
    {
        
        try
        {
            return (GameData.eItemType)Enum.Parse( typeof(GameData.eItemType), strType);
        }
        catch
        {
            Debug.LogError("enum parsing error occured");
        }

        return GameData.eItemType.None;
    }

    public enum enumEnchantStanceStar
    {
        GreenStar,
        BlueStar,
        PurpleStar,
    }

    public enum enumTypeEnchantStance
    {
        PieceOfEnchantStance = 2000,
        PieceOfUpgradeStance = 2001,
        SrcollOfEnchantStance1 = 2002,
        SrcollOfEnchantStance2 = 2003,
        SrcollOfEnchantStance3 = 2004,
        SrcollOfUpgradeStance = 2005,
    }



    public static string GetGradeToString(int grade)
    {
        string strReturn = string.Empty;
        switch(grade)
        {
            case 1:
                strReturn = "C";
            break;
            case 2:
                strReturn = "B";
            break;
            case 3:
                strReturn = "A";
            break;
            case 4:
                strReturn = "S";
            break;
            case 5:
                strReturn = "SS";
            break;
        }

        return strReturn;
    }

#endregion


    public static bool m_isLoginPlatform
    {
        set
        {
            int PlatformEnable = 0;
            if(value == true)
            {
                PlatformEnable = 1;
            }
            else
            {
                PlatformEnable = 0;
            }
            Util.PreSetInt("isLoginPlatform", PlatformEnable);
        }

        get
        {
            int PlatformEnable = Util.PreGetInt("isLoginPlatform", 1);
            if(PlatformEnable == 0)
            {
                //인게임 로그인
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    public static float ClientVersion
    {
        set
        {
            _clientVersion = value;
        }
        get
        {
            if(_clientVersion == 0.0f)
            {
                #if UNITY_IOS
                string[] cutVersion = CurrentBundleVersion.version.Split('.');
                string changeVersion_Ios = cutVersion[0]+"." + cutVersion[1];
                _clientVersion = float.Parse(changeVersion_Ios, System.Globalization.CultureInfo.InvariantCulture);
                #else
                string[] cutVersionString_Android = CurrentBundleVersion.version.Split('.');
                string changeVersion_Android = cutVersionString_Android[0]+"." + cutVersionString_Android[1];
                _clientVersion = float.Parse(changeVersion_Android, System.Globalization.CultureInfo.InvariantCulture);
                #endif
            }
            return _clientVersion;
        }
        
    }
}
