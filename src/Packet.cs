using System;
using System.Collections.Generic;

// The data the game server and the client exchange. PlayerInfo also keeps the item records
// (liUnit, liMystique, liEquip, liMaterial) and the local messages in its save, so every field
// here is public and every class has a parameterless constructor for the serializer.
namespace Packet
{
    /// <summary>
    /// An owned character. A new one starts at level 1, grade 1 (C), no exp, not transcended.
    /// </summary>
    [Serializable]
    public class ServerCharacter
    {
        public int nUID;
        public int nItemId;
        public int nLevel;
        public int nExp;
        public int nGrade;
        public int nTranscend;

        public ServerCharacter()
        {
        }

        public ServerCharacter(int a_nUID, int a_nItemId)
        {
            nUID = a_nUID;
            nItemId = a_nItemId;
            nLevel = 1;
            nExp = 0;
            nGrade = 1;
            nTranscend = 0;
        }
    }

    /// <summary>
    /// An owned skill of a character. nEnchantLevel is the skill level, starting at 1.
    /// </summary>
    [Serializable]
    public class ServerSkill
    {
        public int nUID;
        public int nItemId;
        public int nCharacterUID;
        public int nEnchantLevel;

        public ServerSkill()
        {
        }

        public ServerSkill(int a_nUID, int a_nItemId, int a_nCharacterUID)
        {
            nUID = a_nUID;
            nItemId = a_nItemId;
            nCharacterUID = a_nCharacterUID;
            nEnchantLevel = 1;
        }
    }

    /// <summary>
    /// An owned equip of a character. It starts at grade 1, enchant level 0 (a promote resets the
    /// enchant level to 0 as well).
    /// </summary>
    [Serializable]
    public class ServerEquipment
    {
        public int nUID;
        public int nItemId;
        public int nOwnerUID;
        public int nGrade;
        public int nEnchantLevel;

        public ServerEquipment()
        {
        }

        public ServerEquipment(int a_nUID, int a_nItemId, int a_nOwnerUID)
        {
            nUID = a_nUID;
            nItemId = a_nItemId;
            nOwnerUID = a_nOwnerUID;
            nGrade = 1;
            nEnchantLevel = 0;
        }
    }

    /// <summary>
    /// A stack of a material item; materials are keyed by their item id.
    /// </summary>
    [Serializable]
    public class ServerMaterial
    {
        public int nItemId;
        public int nCount;

        public ServerMaterial()
        {
        }

        public ServerMaterial(int a_nItemId, int a_nCount)
        {
            nItemId = a_nItemId;
            nCount = a_nCount;
        }
    }

    /// <summary>
    /// A timed event: type is an eGameEventType value, running from startDate up to endDate.
    /// </summary>
    [Serializable]
    public class GameEventInfo
    {
        public int type;
        public DateTime startDate;
        public DateTime endDate;
    }

    /// <summary>
    /// A message in the mailbox: text is a localization key, itemID/amount the attached reward.
    /// </summary>
    [Serializable]
    public class MessageInfo
    {
        public int messageID;
        public int userID;
        public DateTime sendDate;
        public int itemID;
        public int amount;
        public string text;
    }

    [Serializable]
    public class MESSAGELIST
    {
        public List<MessageInfo> localMessage = new List<MessageInfo>();
    }

    /// <summary>
    /// A daily mission handed out for the day: m is the mission number (the index of its
    /// DailyMission row). The progress is kept in PlayerInfo.m_MissionInfos by that number.
    /// </summary>
    [Serializable]
    public class MissionInfo
    {
        public int m;
    }

    // The notices and the forced image notices of the day: the client only counts them.
    [Serializable]
    public class NoticeInfo
    {
    }

    [Serializable]
    public class ImgNoticeInfo
    {
    }

    [Serializable]
    public class FriendSimpleInfo
    {
        public int m_iScore;
    }

    /// <summary>
    /// The answer to every request: ERROR 0 is success, otherwise LOCALIZED_ERROR_MESSAGE says why.
    /// </summary>
    [Serializable]
    public class PacketResult
    {
        public int ERROR;
        public string LOCALIZED_ERROR_MESSAGE;
    }

    /// <summary>
    /// The answer to a sync: userid is the account when it is known (>= 0); otherwise data holds
    /// the saved accounts found for this device, PLATFORM_ID "0" being the guest account.
    /// </summary>
    [Serializable]
    public class SyncResult : PacketResult
    {
        public int userid;
        public ACCOUNT[] data;

        [Serializable]
        public class ACCOUNT
        {
            public string DATA;
            public string PLATFORM_ID;
            public int USER_ID;
        }
    }
}
