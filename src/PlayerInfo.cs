/*
 * Holds one player's whole profile as a lazily created singleton: account ids, currencies, stamina
 * and ticket timers, stage clears, missions, achievements, settings and the owned characters,
 * skills, equipment and materials. Inventory lives in dictionaries while the game runs, and
 * OnBeforeSerialize and OnAfterDeserialize copy it to and from the flat lists that get saved. Save
 * writes the encrypted record to PlayerPrefs and may flag or start a server sync. Update drives
 * stamina and ticket regeneration and any pending sync. Most changes to currency or progress call
 * Save at once, and several also push new values to the lobby UI.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameData;
using Serialization;
using Packet;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Profile data class; fields marked DoNotSerialize hold session or UI state that is rebuilt at
/// runtime rather than kept in the saved record.
/// </summary>
[Serializable]
public class PlayerInfo
{
	/// <summary>
	/// Number of levels gained by the most recent AddExp call; reset to zero at the start of each
	/// call.
	/// </summary>
	public int m_LevelUpCount;
	/// <summary>
	/// Baseline level for GetLevelUpGrowthAmount, which subtracts it from a later level.
	/// </summary>
	public int m_nowCharacterLevelBeforeStart;

	/// <summary>
	/// Set by ProcessTimeChange to true when the last login was on another calendar day or never
	/// happened.
	/// </summary>
	public bool NeedToHandleAttention;

	/// <summary>
	/// Regeneration cap used by UpdateStamina, ConsumeStamina and GetStaminaFullTime.
	/// </summary>
	public readonly int m_StaminaMax = 100;
	/// <summary>
	/// Regeneration cap used by UpdateSurvivalTicket and ConsumeSurvivalTicket.
	/// </summary>
	public readonly int m_SurvivalTicketMax = 10;

	/// <summary>
	/// int.MinValue marks "no record at all"; -1 (set by MakeDefaultUnitData) marks a local-only
	/// record; zero or more is a server id. HasRecordOnLocal and HasRecordOnServer test these
	/// ranges.
	/// </summary>
	public int m_PlayerID = int.MinValue;
	public string m_LoginID = string.Empty;
	public string m_LoginPW = string.Empty;
	public string FCMID = string.Empty;

	public bool m_bTermsOfUseAgreed;

	[DoNotSerialize]
	public bool m_bIsLogined;

	public bool m_bFBLogin = false;

	/// <summary>
	/// Compared against eLoginType.Guest by IsGuestMode.
	/// </summary>
	public eLoginType m_authType;

	[DoNotSerialize]
	public bool m_bDidAfterDeserialized;

	public int m_Level = 1;
	public int m_Exp = 0;
	public long m_Money = 0;
	public long m_Cash = 0;
	public string m_Nickname = OffLineDefaultValue.NickName;
	public int m_Stamina = OffLineDefaultValue.Stamina;

	public int m_lotteryPoint = 0;
	public int m_lotteryHighCoupon = 0;
	public int m_lotteryCoupon = 0;

	public int m_BuyID;

	/// <summary>
	/// -1 means no stage has been recorded here.
	/// </summary>
	public int m_LastStage = -1;

	// Store
	public int m_MesssageCount = 0;

	public int m_UserCode = 0;




	[DoNotSerialize]
	public bool m_bShowNotice;
	[DoNotSerialize]
	public bool m_bShowSpecial = true;
	[DoNotSerialize]
	public bool m_bShowDailyEvent = true;

	[DoNotSerialize]
	public float m_fDownloadProgressValue;
	[DoNotSerialize]
	public int m_fDownloadTotal;
	[DoNotSerialize]
	public int m_fDownloadNow = 1;

	// rank 
	[DoNotSerialize]
	public List<int> m_LeaderboardScores = new List<int>();
	[DoNotSerialize]
	public List<string> m_LeaderboardRanks = new List<string>();

	//server
	[DoNotSerialize]
	public int m_idevelopment = 0;
	[DoNotSerialize]
	public bool cheat;


	public int m_SurvivalTicket = OffLineDefaultValue.SurvivalTicket;
	public int m_DailyDungeonTicket = OffLineDefaultValue.DailyDungeonTicket;
	public int m_currentDailyDungeonID;

	/// <summary>
	/// Start of the current stamina regeneration interval; elapsed seconds since it, divided by the
	/// configured staminaPerSec, give the units restored.
	/// </summary>
	public DateTime m_StaminaGenTime = DateTime.Now;
	/// <summary>
	/// Start of the current survival-ticket regeneration interval, used the same way with
	/// survivalTicketPerSec.
	/// </summary>
	public DateTime m_survivalTicketGenTime = DateTime.Now;
	/// <summary>
	/// Only its date part matters: UpdateDailyDungeonTicket refills tickets when this date differs
	/// from today's.
	/// </summary>
	public DateTime m_DailyTicketGenTime;

	/// <summary>
	/// Base date for CheckToPassDayFromFirstAccessDayToNowaday.
	/// </summary>
	public DateTime m_firstAccessDay;

	public DateTime m_LastTimeGettingFreeGem;
	public DateTime m_timeTobeAbleToGetFreeGem = DateTime.Now;

	[DoNotSerialize]
	public string m_NoticeText=string.Empty;
	[DoNotSerialize]
	public string m_NoticeLinkUrl = string.Empty;
	[DoNotSerialize]
	public string m_NoticeTexUrl = string.Empty;
	[DoNotSerialize]
	public int m_NoticeTexVer = 0;

	public bool isAdFree;
	/// <summary>
	/// When true, ConsumeStamina and CheckEnterableAndShowStaminaShopIfNeed let stages start
	/// without enough stamina and ConsumeStamina deducts nothing.
	/// </summary>
	[DoNotSerialize]
	public bool isStaminaFree;

	public DateTime m_NotifyTimeForRetensionGold;
	public DateTime m_NotifyTimeForRetensionStomjin;

	public bool retensionGoldNotifyScheduled;
	public bool retensionStomjinNotifyScheduled;

	[DoNotSerialize]
	public int m_PlayCode = 0;
	public int m_howManyTimeGettingFreeGem = 0;
	[DoNotSerialize]
	public int m_DropMaterialCount = 0;
	[DoNotSerialize]
	public int m_LeagueGrade = 10;
	[DoNotSerialize]
	public int m_LeagueRank = 0;

	public string m_SpecialItemRemainTime;
	public string m_DailyEventRemainTime;
	public string m_SkipNoticRemainTime;

	public int m_iVipRemainSeconds;

	public bool m_bUserLanguageSet;
	/// <summary>
	/// Stored language key; GetSelectedLanguage maps it to a display name.
	/// </summary>
	public string m_selectedLanguage = "Korean";

	public bool isBGSoundOn = true;
	public bool isEffectSoundOn = true;
	/// <summary>
	/// Stored as a long with a default of 15; this class only keeps it.
	/// </summary>
	public long m_VibrateValue = 15;
	public bool isStaminaLacalPushOn=true;

	public int m_iMarkedStageIndex_Nomal=0;
	public int m_iMarkedStageIndex_Hard=0;

	public int m_iUnlockStage = 0;

	public int m_AttendCount = 0;
	public int m_AttendRemainDays = 0;
	public bool m_Attend = false;

	[DoNotSerialize]
	public string m_ApplicationOpenURL = string.Empty;

	//	ranking
	public int m_SurvivalScore = 0;

	public bool gotStomjinEvent;
	public bool gotCarolineEvent;

	/// <summary>
	/// Replaced with a fresh set from the daily mission table whenever ProcessTimeChange sees a new
	/// day.
	/// </summary>
	public MissionInfo[] m_arrayLocalDailyMissions;

	[DoNotSerialize]
	public CharacterStatus m_Stat = new CharacterStatus();
	[DoNotSerialize]
	public CharacterStatus m_BackupStat = new CharacterStatus();

	// Message
	[DoNotSerialize]
	public int m_messageCount;
	[DoNotSerialize]
	public int m_friendRequestCount;
	[DoNotSerialize]
	public bool m_DaliyEventActive;
	/// <summary>
	/// Local mailbox; SendLocalMessage appends to it and derives new message ids from its last
	/// entry.
	/// </summary>
	public MESSAGELIST LocalMessageList = new MESSAGELIST();

	// MissionInfo
	public Dictionary<int, int> m_MissionInfos = new Dictionary<int, int>();
	public List<MissionInfo> DailyMissionList = new List<MissionInfo>();

	// Notice
	[DoNotSerialize]
	public List<NoticeInfo> m_NoticeInfos = new List<NoticeInfo>();

	/// <summary>
	/// Persisted per difficulty; stage checks go through CurrentStage.m_ClearedStages, and
	/// AddClearedStage appends new clears here according to CurrentStage.m_bIsHard.
	/// </summary>
	public List<int> m_BuyCashList_FirstBuy = new List<int>();
	public List<ClearedStageInfo> m_ClearedStages_Nomal = new List<ClearedStageInfo>();
	public List<ClearedStageInfo> m_ClearedStages_Hard = new List<ClearedStageInfo>();

	// ForceShowNotice
	[DoNotSerialize]
	public List<ImgNoticeInfo> m_listImgNotice = new List<ImgNoticeInfo>();

	// BoosterItem
	public List<BoosterItemInfo> m_BoosterItemInventory = new List<BoosterItemInfo>();

	// Achievement
	public Dictionary<string, int> m_AchievementInfos = new Dictionary<string, int>();
	/// <summary>
	/// Persisted list of achievement entries whose reward has been taken.
	/// </summary>
	public List<int> m_Achievement_TakeRewardList = new List<int>();

	// Friend
	[DoNotSerialize]
	public FriendSimpleInfo m_PlayFriend = null;

	[DoNotSerialize]
	public List<FriendSimpleInfo> m_FriendInfos = new List<FriendSimpleInfo>();
	[DoNotSerialize]
	public List<FriendSimpleInfo> m_FriendRequestInfos = new List<FriendSimpleInfo>();
	[DoNotSerialize]
	public List<FriendSimpleInfo> m_FriendFindInfos = new List<FriendSimpleInfo>();
	[DoNotSerialize]
	public List<FriendSimpleInfo> m_FBFriendInfos = new List<FriendSimpleInfo>();

	// mission
	[DoNotSerialize]
	public MissionInfo[] m_MissionPackets = null;

	// ranking
	[DoNotSerialize]
	public List<FriendSimpleInfo> m_RankingList = new List<FriendSimpleInfo>();

	// attending
	public bool m_bWroteReview;

	public DateTime m_LastLoginDate;

	// Tutorial
	public Dictionary<int, int> m_TutorialProperties = new Dictionary<int, int>();

	//쿠폰
	public List<int> m_listHasAlreadyReceivedCoupon = new List<int>();

	/// <summary>
	/// True only for guest logins.
	/// </summary>
	public bool IsGuestMode
	{
		get
		{ return m_authType == eLoginType.Guest; }
	}

	/// <summary>
	/// True once m_PlayerID has moved off its int.MinValue start value, including the -1 local-only
	/// state.
	/// </summary>
	public bool HasRecordOnLocal
	{
		get
		{ return m_PlayerID != int.MinValue; }
	}

	/// <summary>
	/// True only for non-negative ids; the -1 local-only state fails this test.
	/// </summary>
	public bool HasRecordOnServer
	{
		get
		{ return m_PlayerID >= 0; }
	}

	/// <summary>
	/// Reads the flags that CheckToBeAbleToEnchantEquipOrEvolveCharacter and
	/// CheckToBeAbleToEnchantSkill set on each character, so it reflects the inventory as of their
	/// last run.
	/// </summary>
	public bool m_bCharacterCanUpgrade
	{
		get
		{
			foreach (CCharacter character in Instance.m_mapCharacter.Values)
			{
				if (character.canEnchantEquip || character.canEnchantSkill || character.canEvolve)
					return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Writes 0 to tutorial keys 1 through 7; each write goes through SetTutorialProperty, so the
	/// record is saved seven times.
	/// </summary>
	void ResetProperties()
	{
		//! mark: 튜토리얼 프로퍼티 키수
		for (int i = 1; i < 8; i++) {
			SetTutorialProperty(i, 0);
		}
	}

	/// <summary>
	/// Overwrites or adds the key and saves at once, so every tutorial step change is persisted.
	/// </summary>
	public void SetTutorialProperty(int i, int p)
	{
		m_TutorialProperties[i] = p;
		Save();
	}

	/// <summary>
	/// TryGetValue leaves result at 0 on a miss, so unknown keys read as 0.
	/// </summary>
	public int GetTutorialProperty(int i)
	{
		int result = 0;
		m_TutorialProperties.TryGetValue(i, out result);
		return result;
	}

	/// <summary>
	/// Adds the given number of days to the singleton's first access date and compares with now, so
	/// day = 7 returns true from exactly seven days after first access onward; fractional days work
	/// since AddDays takes a double.
	/// </summary>
	public bool CheckToPassDayFromFirstAccessDayToNowaday(double day)
	{
		DateTime calcDay = Instance.m_firstAccessDay.AddDays(day);

		if (DateTime.Now >= calcDay)
			return true;

		return false;
	}

	#region language

	/// <summary>
	/// Maps the stored key to the native name shown in the UI; any key other than the three listed,
	/// including an empty one, falls back to English.
	/// </summary>
	public string GetSelectedLanguage()
	{
		string lang = string.Empty;
		switch (m_selectedLanguage) {
		case "Korean":
			lang = "한국어";
			break;
		case "Japanese":
			lang = "日本語";
			break;
		case "Chinese":
			lang = "中文";
			break;
		default:
			lang = "English";
			break;
		}

		return lang;
	}

	#endregion


	#region singleton
	static PlayerInfo _instance = null;
	#endregion

	#region singleton
	/// <summary>
	/// First access creates the object and loads the saved record into it, so every later access
	/// shares that loaded state.
	/// </summary>
	public static PlayerInfo Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PlayerInfo();
				_instance.Load();
			}
			return _instance;
		}
	}
	#endregion

	#region reset

	/// <summary>
	/// Dropping the reference makes the next Instance access build and load a fresh object from
	/// storage.
	/// </summary>
	public static void ClearPlayerInfo()
	{
		_instance = null;
	}
	#endregion

	/// <summary>
	/// Persisted selection; AdjustNowUnit resolves it to m_NowCharacter after loading or syncing.
	/// </summary>
	public int m_nNowSelCharacterUID = 0;
	[DoNotSerialize]
	public Dictionary<int, CCharacter> m_mapCharacter = new Dictionary<int, CCharacter>();
	[DoNotSerialize]
	public Dictionary<int, CSkill> m_mapSkill = new Dictionary<int, CSkill>();
	[DoNotSerialize]
	public Dictionary<int, CEquip> m_mapEquipment = new Dictionary<int, CEquip>();
	[DoNotSerialize]
	public Dictionary<int, CMaterial> m_mapMaterial = new Dictionary<int, CMaterial>();

	/// <summary>
	/// Next-id counters for new characters, skills and equipment; persisted so ids stay unique
	/// across sessions.
	/// </summary>
	public int m_nCharacterUID = OffLineDefaultValue.nCharacterUID;
	public int m_nSkillUID = OffLineDefaultValue.nSkillUID;
	public int m_nEquipUID = OffLineDefaultValue.nEquipUID;

	[DoNotSerialize]
	public Dictionary<int, Item> m_mapCharacterClientOnly = new Dictionary<int, Item>();
	[DoNotSerialize]
	public Dictionary<int, Item> m_mapSkillClientOnly = new Dictionary<int, Item>();
	[DoNotSerialize]
	public Dictionary<int, Item> m_mapEquipmentClientOnly = new Dictionary<int, Item>();
	[DoNotSerialize]
	public Dictionary<int, Item> m_mapMaterialClientOnly = new Dictionary<int, Item>();

	[DoNotSerialize]
	public CCharacter m_NowCharacter = null;

	/// <summary>
	/// Serialized mirrors of the four dictionaries; filled by OnBeforeSerialize before saving and
	/// emptied by OnAfterDeserialize after loading.
	/// </summary>
	public List<ServerCharacter> liUnit = new List<ServerCharacter>();
	public List<ServerSkill> liMystique = new List<ServerSkill>();
	public List<ServerEquipment> liEquip = new List<ServerEquipment>();
	public List<ServerMaterial> liMaterial = new List<ServerMaterial>();

	/// <summary>
	/// Set by a NormalServerSync save and consumed by the next Update, which batches several saves
	/// into one sync.
	/// </summary>
	bool syncNeed;

	/// <summary>
	/// Equipment array of the selected character, or null while none is selected.
	/// </summary>
	public CEquip[] m_nowEquips
	{
		get
		{
			if (null != m_NowCharacter)
				return m_NowCharacter.arrEquip;
			return null;
		}
	}

	/// <summary>
	/// Skill array of the selected character, or null while none is selected.
	/// </summary>
	public CSkill[] m_nowSkills
	{
		get
		{
			if (null != m_NowCharacter)
				return m_NowCharacter.arrSkill;
			return null;
		}
	}

	/// <summary>
	/// Probes upward from the stored counter until it finds an id not in m_mapCharacter; with the
	/// counter at 3 and ids 3 and 4 taken it returns 5. The counter is left on that id, so two
	/// calls without adding a character return the same value.
	/// </summary>
	public int GetNewCharacterUID()
	{
		while (true)
		{
			if (m_mapCharacter.ContainsKey(m_nCharacterUID))
				++m_nCharacterUID;
			else
				break;
		}
		return m_nCharacterUID;
	}

	/// <summary>
	/// Hands out the counter and then increments it, with no check against existing skills.
	/// </summary>
	public int GetNewSkillUID()
	{
		return m_nSkillUID++;
	}

	/// <summary>
	/// Hands out the counter and then increments it, with no check against existing equipment.
	/// </summary>
	public int GetNewEquipUID()
	{
		return m_nEquipUID++;
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException if a character with the same nUID is already
	/// present; AddSkill and AddEquip behave the same way.
	/// </summary>
	public void AddCharacter(CCharacter a_cCharacter)
	{
		m_mapCharacter.Add(a_cCharacter.nUID, a_cCharacter);
	}

	public void AddSkill(CSkill a_cSkill)
	{
		m_mapSkill.Add(a_cSkill.nUID, a_cSkill);
	}

	public void AddEquip(CEquip a_cEquip)
	{
		m_mapEquipment.Add(a_cEquip.nUID, a_cEquip);
	}

	/// <summary>
	/// Returns the first character with that item id in dictionary enumeration order, or null if
	/// none matches.
	/// </summary>
	public CCharacter FindCharacter_withItemID(int a_nItemId)
	{
		foreach (CCharacter charactor in m_mapCharacter.Values)
		{
			if (charactor.nItemId == a_nItemId)
				return charactor;
		}

		return null;
	}

	/// <summary>
	/// Returns every character with the item id; the list is empty, never null, when none match.
	/// </summary>
	public List<CCharacter> FindCharacters_withItemID(int a_nItemId)
	{
		List<CCharacter> ret = new List<CCharacter>();

		foreach (CCharacter charactor in m_mapCharacter.Values)
		{
			if (charactor.nItemId == a_nItemId)
				ret.Add(charactor);
		}

		return ret;
	}

	/// <summary>
	/// Looks the id up as a key in the dictionary for the given type, so for characters, skills and
	/// equipment it must be a unique id and for materials an item id. Unknown types log an error
	/// and return null.
	/// </summary>
	public Item GetServereItem(int a_nItemId, eItemType a_eType)
	{
		Item ret = null;

		switch (a_eType)
		{
		case GameData.eItemType.Character:
			{
				CCharacter charactor;
				if (m_mapCharacter.TryGetValue(a_nItemId, out charactor))
					ret = charactor;
			}
			break;
		case GameData.eItemType.Skill:
			{
				CSkill skill;
				if (m_mapSkill.TryGetValue(a_nItemId, out skill))
					ret = skill;
			}
			break;
		case GameData.eItemType.Equipment:
			{
				CEquip equip;
				if (m_mapEquipment.TryGetValue(a_nItemId, out equip))
					ret = equip;
			}
			break;
		case GameData.eItemType.Material:
			{
				CMaterial material;
				if (m_mapMaterial.TryGetValue(a_nItemId, out material))
					ret = material;
			}
			break;
		default:
			Debug.LogError("error");
			break;
		}

		return ret;
	}

	/// <summary>
	/// On a miss this builds a new Item from the id rather than returning null, and the new Item is
	/// not stored in the cache; only an unknown type returns null.
	/// </summary>
	public Item GetClientCacheItem(int a_nItemId, eItemType a_eType)
	{

		switch (a_eType)
		{
		case GameData.eItemType.Character:
			Item charactor;
			if (!(m_mapCharacterClientOnly.TryGetValue(a_nItemId, out charactor)))
				charactor = new Item(a_nItemId, true);
			return charactor;
		case GameData.eItemType.Skill:
			Item skill;
			if (!m_mapSkillClientOnly.TryGetValue(a_nItemId, out skill))
				skill = new Item(a_nItemId, true);
			return skill;
		case GameData.eItemType.Equipment:
			Item equip;
			if (!m_mapEquipmentClientOnly.TryGetValue(a_nItemId, out equip))
				equip = new Item(a_nItemId, true);
			return equip;
		case GameData.eItemType.Material:
			Item material;
			if (!m_mapMaterialClientOnly.TryGetValue(a_nItemId, out material))
				material = new Item(a_nItemId, true);
			return material;
		default:
			Debug.LogError("error");
			break;
		}
		return null;
	}

	/// <summary>
	/// A zero UID returns false at once. Because GetClientCacheItem builds an Item on a miss, any
	/// nonzero UID of one of its four handled types yields true.
	/// </summary>
	public bool IsHaveItem(Item item)
	{
		int itemUID = item.nUID;

		if (0 == itemUID)
			return false;

		if (null != GetClientCacheItem(itemUID, item.type))
			return true;

		return false;
	}

	/// <summary>
	/// Goes by item id rather than unique id, so any owned copy of that character counts.
	/// </summary>
	public bool IsHaveCharacter(int itemId)
	{
		var item = FindCharacter_withItemID(itemId);
		if (null != item)
			return true;
		return false;
	}

	/// <summary>
	/// Returns null when the unique id is not present; GetSkill, GetEquip and GetMaterial do the
	/// same for their dictionaries.
	/// </summary>
	public CCharacter GetCharacter(int a_nUID)
	{
		CCharacter ret = null;

		m_mapCharacter.TryGetValue(a_nUID, out ret);

		return ret;
	}

	public CSkill GetSkill(int a_nUID)
	{
		CSkill ret = null;

		m_mapSkill.TryGetValue(a_nUID, out ret);

		return ret;
	}

	public CEquip GetEquip(int a_nUID)
	{
		CEquip ret = null;

		m_mapEquipment.TryGetValue(a_nUID, out ret);

		return ret;
	}

	public CMaterial GetMaterial(int a_nItemId)
	{
		CMaterial ret = null;

		m_mapMaterial.TryGetValue(a_nItemId, out ret);

		return ret;
	}

	/// <summary>
	/// Each entry names an item id and a required count. Game currency ids are skipped, since money
	/// and cash are checked elsewhere. A material that is missing or short makes the whole check
	/// fail, and an empty list passes. The three overloads below apply the same rule to the other
	/// requirement types.
	/// </summary>
	public bool CheckMaterialCount(List<WhatNeedToEvolve> a_liMaterail)
	{
		int cnt = a_liMaterail.Count;
		int itemId = 0;
		for (int i = 0; cnt > i; ++i)
		{
			itemId = a_liMaterail[i].needItemID;
			if (GameInfo.IsGameCurrency(itemId))
				continue;

			CMaterial material = GetMaterial(itemId);
			if(null == material)
				return false;

			if (material.nCount < a_liMaterail[i].countValue)
				return false;
		}

		return true;
	}
	public bool CheckMaterialCount(List<WhatNeedToTranscend> a_liMaterail)
	{
		int cnt = a_liMaterail.Count;
		int itemId = 0;
		for (int i = 0; cnt > i; ++i)
		{
			itemId = a_liMaterail[i].needItemID;
			if (GameInfo.IsGameCurrency(itemId))
				continue;

			CMaterial material = GetMaterial(itemId);
			if(null == material)
				return false;

			if (material.nCount < a_liMaterail[i].countValue)
				return false;
		}

		return true;
	}

	public bool CheckMaterialCount(List<WhatNeedToEnchant> a_liMaterail)
	{
		int cnt = a_liMaterail.Count;
		int itemId = 0;
		for (int i = 0; cnt > i; ++i)
		{
			itemId = a_liMaterail[i].needItemID;
			if (GameInfo.IsGameCurrency(itemId))
				continue;

			CMaterial material = GetMaterial(itemId);
			if (null == material)
				return false;

			if (material.nCount < a_liMaterail[i].countValue)
				return false;
		}

		return true;
	}

	public bool CheckMaterialCount(List<WhatNeedToPromote> a_liMaterail)
	{
		int cnt = a_liMaterail.Count;
		int itemId = 0;
		for (int i = 0; cnt > i; ++i)
		{
			itemId = a_liMaterail[i].needItemID;
			if (GameInfo.IsGameCurrency(itemId))
				continue;

			CMaterial material = GetMaterial(itemId);
			if (null == material)
				return false;

			if (material.nCount < a_liMaterail[i].countValue)
				return false;
		}

		return true;
	}

	/// <summary>
	/// Takes nothing and returns false if the material is missing or has fewer than the amount
	/// asked for, so a stack never goes below zero here.
	/// </summary>
	public bool DecreaseMaterialCount(int a_nItemId, int a_nCount)
	{
		CMaterial material = GetMaterial(a_nItemId);

		if (null == material)
			return false;

		if (material.nCount < a_nCount)
			return false;

		material.nCount -= a_nCount;

		return true;
	}

	/// <summary>
	/// Empty input is logged but not treated as fatal. Each material is reduced on its own and a
	/// failed reduction is not reported, so callers should run the matching CheckMaterialCount
	/// first; otherwise earlier entries stay deducted while later ones are not. The overloads below
	/// follow the same steps.
	/// </summary>
	public void DecreaseMaterialCount(List<WhatNeedToEvolve> a_liMaterail)
	{
		int cnt = a_liMaterail.Count;
		if (0 == cnt)
			Debug.LogError("arg error");

		int itemId = 0;
		int itemCnt = 0;
		for (int i = 0; cnt > i; ++i)
		{
			itemId = a_liMaterail[i].needItemID;
			itemCnt = a_liMaterail[i].countValue;

			if (GameInfo.IsGameCurrency(itemId))
				continue;

			PlayerInfo.Instance.DecreaseMaterialCount(itemId, itemCnt);
		}

	}
	public void DecreaseMaterialCount(List<WhatNeedToTranscend> a_liMaterail)
	{
		int cnt = a_liMaterail.Count;
		if (0 == cnt)
			Debug.LogError("arg error");

		int itemId = 0;
		int itemCnt = 0;
		for (int i = 0; cnt > i; ++i)
		{
			itemId = a_liMaterail[i].needItemID;
			itemCnt = a_liMaterail[i].countValue;

			if (GameInfo.IsGameCurrency(itemId))
				continue;

			PlayerInfo.Instance.DecreaseMaterialCount(itemId, itemCnt);
		}

	}
	public void DecreaseMaterialCount(List<WhatNeedToEnchant> a_liMaterail)
	{
		int cnt = a_liMaterail.Count;
		if (0 == cnt)
			Debug.LogError("arg error");

		int itemId = 0;
		int itemCnt = 0;
		for (int i = 0; cnt > i; ++i)
		{
			itemId = a_liMaterail[i].needItemID;
			itemCnt = a_liMaterail[i].countValue;

			if (GameInfo.IsGameCurrency(itemId))
				continue;

			PlayerInfo.Instance.DecreaseMaterialCount(itemId, itemCnt);
		}

	}
	public void DecreaseMaterialCount(List<WhatNeedToPromote> a_liMaterail)
	{
		int cnt = a_liMaterail.Count;
		if (0 == cnt)
			Debug.LogError("arg error");

		int itemId = 0;
		int itemCnt = 0;
		for (int i = 0; cnt > i; ++i)
		{
			itemId = a_liMaterail[i].needItemID;
			itemCnt = a_liMaterail[i].countValue;

			if (GameInfo.IsGameCurrency(itemId))
				continue;

			PlayerInfo.Instance.DecreaseMaterialCount(itemId, itemCnt);
		}

	}

	/// <summary>
	/// Replaces local characters, skills and equipment with the server's arrays; materials are left
	/// as they are. Every object is added first, then linked by owner id, and finally the selection
	/// is set to nCharacterUID.
	/// </summary>
	public void SyncCharacterData(ServerCharacter[] serverCharacters, ServerSkill[] serverSkills, ServerEquipment[] serverEquips, int nCharacterUID)
	{
		m_mapCharacter.Clear();
		m_mapEquipment.Clear();
		m_mapSkill.Clear();

		int cnt = serverCharacters.Length;
		for (int i = 0; cnt > i; ++i)
		{
			CCharacter characterData = new CCharacter(serverCharacters[i]);
			AddCharacter(characterData);
		}
		cnt = serverSkills.Length;
		for (int i = 0; cnt > i; ++i)
		{
			CSkill SkillData = new CSkill(serverSkills[i], null);
			AddSkill(SkillData);
		}
		cnt = serverEquips.Length;
		for (int i = 0; cnt > i; ++i)
		{
			CEquip EquipData = new CEquip(serverEquips[i]);
			AddEquip(EquipData);
		}
		LinkAllCharacters_EquipsAndSkills();
		AdjustNowUnit(nCharacterUID);
	}

	/// <summary>
	/// Builds a character with a fresh unique id, its first skill slot and eight equipment pieces
	/// owned by it, then links them. An item id missing from the item table logs an error and
	/// returns null without creating anything.
	/// </summary>
	public CCharacter CreateNewCharacter(int a_nItemId)
	{
		ItemInfo itemInfo;
		if (!TableInfoManager.m_ItemInfoTable.TryGetValue(a_nItemId, out itemInfo))
		{
			Debug.LogError("arg value error");
			return null;
		}

		int nUID = GetNewCharacterUID();
		ServerCharacter serverCharacter = new ServerCharacter(nUID, a_nItemId);
		CCharacter characterData = new CCharacter(serverCharacter);
		AddCharacter(characterData);

		// Only slot 0 of the character's skill item ids is created here.
		CreateNewSkill(characterData.arrSkillItemId[0], characterData.nUID);

		// Linking later requires exactly eight owned equipment pieces, so all eight slots must be
		// created; a slot whose item id is missing from the table yields no piece and the link
		// then fails.
		for (int i = 0; 8 > i; ++i)
		{
			CreateNewEquip(characterData.arrEquipItemId[i], characterData.nUID);
		}

		LinkCharacterEquipAndSkill(characterData);
		return characterData;
	}

	/// <summary>
	/// An item id missing from the table logs an error and returns null; the skill is added to
	/// m_mapSkill but not attached to its owner until a link pass runs.
	/// </summary>
	public CSkill CreateNewSkill(int a_nItemId, int a_nOwnerUID)
	{
		ItemInfo itemInfo;
		if (!TableInfoManager.m_ItemInfoTable.TryGetValue(a_nItemId, out itemInfo))
		{
			Debug.LogError("arg value error");
			return null;
		}

		int nUID = GetNewSkillUID();
		ServerSkill serverSkill = new ServerSkill(nUID, a_nItemId, a_nOwnerUID);
		CSkill skillData = new CSkill(serverSkill, null);
		AddSkill(skillData);

		return skillData;
	}

	/// <summary>
	/// Same flow as CreateNewSkill, adding the piece to m_mapEquipment without attaching it to its
	/// owner.
	/// </summary>
	public CEquip CreateNewEquip(int a_nItemId, int a_nOwnerUID)
	{
		ItemInfo itemInfo;
		if (!TableInfoManager.m_ItemInfoTable.TryGetValue(a_nItemId, out itemInfo))
		{
			Debug.LogError("arg value error");
			return null;
		}

		int nUID = GetNewEquipUID();
		ServerEquipment serverEquip = new ServerEquipment(nUID, a_nItemId, a_nOwnerUID);
		CEquip equipData = new CEquip(serverEquip);
		AddEquip(equipData);

		return equipData;
	}

	/// <summary>
	/// Adds to an existing stack or starts a new one for the item id. A negative a_nNum is accepted
	/// and subtracts; if the count drops below zero an error is logged and the stack is kept.
	/// </summary>
	public CMaterial AddMeterialItem(int a_nItemId, int a_nNum)
	{
		CMaterial material;
		if (m_mapMaterial.TryGetValue(a_nItemId, out material))
			material.nCount += a_nNum;
		else
		{
			ServerMaterial serverMaterial = new ServerMaterial(a_nItemId, a_nNum);
			material = new CMaterial(serverMaterial);
			m_mapMaterial.Add(a_nItemId, material);
		}

		if (0 > material.nCount)
			Debug.LogError("fatal error!!! check logic");

		return material;
	}

	/// <summary>
	/// Only money and cash are valid price types; any other type logs an error and returns false. A
	/// price equal to the balance passes.
	/// </summary>
	public bool CheckCanBuy(eItemType priceType, int itemPrice)
	{
		switch (priceType)
		{
		case GameData.eItemType.Money:
			if (itemPrice > m_Money)
				return false;
			break;
		case GameData.eItemType.Cash:
			if (itemPrice > m_Cash)
				return false;
			break;
		default:
			Debug.LogError("arg value check");
			return false;
		}

		return true;
	}

	/// <summary>
	/// Relinks every character; run after bulk loading so each one gets its skills and equipment
	/// and recomputes its stats.
	/// </summary>
	public void LinkAllCharacters_EquipsAndSkills()
	{
		foreach (CCharacter character in m_mapCharacter.Values)
		{
			LinkCharacterEquipAndSkill(character);
		}
	}

	/// <summary>
	/// Unique id 0 is logged as bad input but still looked up; returns false only when no such
	/// character exists.
	/// </summary>
	public bool LinkCharacterEquipAndSkill(int a_nUID)
	{
		if (a_nUID == 0)
			Debug.LogError("arg error");

		CCharacter charactor;

		if (m_mapCharacter.TryGetValue(a_nUID, out charactor))
		{
			LinkCharacterEquipAndSkill(charactor);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Collects the skills and equipment whose owner id matches and attaches them. Exactly eight
	/// pieces are required, otherwise an error is logged and nothing is attached. A null argument
	/// is logged and then dereferenced, which throws NullReferenceException.
	/// </summary>
	public bool LinkCharacterEquipAndSkill(CCharacter a_refCharacter)
	{
		if (null == a_refCharacter)
			Debug.LogError("arg error");

		List<CSkill> Skills = new List<CSkill>();
		List<CEquip> Equips = new List<CEquip>();

		int ownerUID = a_refCharacter.nUID;

		foreach (CSkill skill in m_mapSkill.Values)
		{
			if (skill.nOwnerCharacterUID == ownerUID)
				Skills.Add(skill);
		}
		foreach (CEquip equip in m_mapEquipment.Values)
		{
			if (equip.nOwnerCharacterUID == ownerUID)
				Equips.Add(equip);
		}

		if (8 != Equips.Count)
		{
			Debug.LogError("fatal error!!!! - logic error");
			return false;
		}

		int cnt = Skills.Count;
		for (int i = 0; cnt > i; ++i)
		{
			a_refCharacter.AddSkill(Skills[i]);
		}
		cnt = Equips.Count;
		for (int i = 0; cnt > i; ++i)
		{
			a_refCharacter.AddEquip(Equips[i]);
		}

		// Stats depend on the attached pieces, so they are recalculated only after everything is
		// added.
		a_refCharacter.CalcualteStat();
		return true;
	}

	public void Init()
	{
	}

	/// <summary>
	/// Clears and refills the four saved lists from the runtime dictionaries so the serializer
	/// writes current inventory; OnAfterDeserialize reverses this.
	/// </summary>
	public void OnBeforeSerialize()
	{
		liUnit.Clear();
		liMystique.Clear();
		liEquip.Clear();
		liMaterial.Clear();

		foreach (CCharacter charactor in m_mapCharacter.Values)
		{
			liUnit.Add(charactor.GetServerValue());
		}

		foreach (CSkill skill in m_mapSkill.Values)
		{
			liMystique.Add(skill.GetServerValue());
		}

		foreach (CEquip equip in m_mapEquipment.Values)
		{
			liEquip.Add(equip.GetServerValue());
		}

		foreach (CMaterial material in m_mapMaterial.Values)
		{
			liMaterial.Add(material.GetServerValue());
		}
	}

	/// <summary>
	/// Rebuilds the saved lists only after a deserialize has filled the dictionaries; before that
	/// they are empty, and rebuilding would wipe the loaded lists. The record is written to storage
	/// every time, and the sync type then decides what else happens: clear the pending flag, defer
	/// to Update, or sync at once when online.
	/// </summary>
	public void Save(eSaveType serverSync = eSaveType.notServerSync)
	{
		if (m_bDidAfterDeserialized)
			OnBeforeSerialize();

		// An empty unit list opens an error popup, but the save still goes ahead.
		if (0 >= liUnit.Count)
			UIManager.Instance.m_Popup.OpenOneBtnPopup("LiUnit error", null);


		PlayerPrefsUtil.SaveWithEncrypt(this, "__PlayerInfo__");

		switch (serverSync)
		{
		case eSaveType.notServerSync:
			syncNeed = false;
			break;
		case eSaveType.NormalServerSync:
			#region server process
			syncNeed = true;
			#endregion
			break;
		case eSaveType.ForceServerSync:
			#region server process
			// ForceServerSync does nothing with the server when the device has no connection, and
			// it does not set syncNeed, so no retry happens on a later Update.
			if (Application.internetReachability != NetworkReachability.NotReachable)
				SyncWithServer();
			#endregion
			break;

		default:
			break;
		}
	}

	#region p
	/// <summary>
	/// Refreshes stamina, survival and daily tickets, then performs at most one deferred sync. The
	/// flag is cleared even when offline, so a deferred sync made without a connection is dropped.
	/// </summary>
	public void Update()
	{
		UpdateStamina();
		UpdateSurvivalTicket();

		UpdateDailyDungeonTicket();

		if (true == syncNeed)
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
				SyncWithServer();
			syncNeed = false;
		}
	}

	/// <summary>
	/// Serializes the whole object to JSON and sends it. On a clean reply with a non-negative user
	/// id only m_PlayerID is updated. Otherwise the reply lists accounts: when the platform user is
	/// signed in, the entry with its platform id is loaded, falling back to entries with
	/// PLATFORM_ID "0"; when not signed in, the "0" entries are loaded. Each load overwrites the
	/// singleton and asks the user to restart from the splash scene.
	/// </summary>
	void SyncWithServer()
	{
		string strInfo = UnitySerializer.JSONSerialize(this);
		ServerManager.Network.Sync(strInfo, (p) =>
		{
			// Any nonzero error code ends the callback without changes.
			if (p.ERROR == 0)
			{
				SyncResult result = p as SyncResult;
				if (result == null)
				{
					Debug.LogError("packet error");
					return;
				}

				if (result.userid >= 0)
				{
					// Normal Auth - Load Account
					m_PlayerID = result.userid;
				}
				else
				{
					if (Social.localUser.authenticated)
					{
						// Platform Auth - Load Platform Account
						bool c = false;
						foreach(SyncResult.ACCOUNT a in result.data)
						{
							if(a.PLATFORM_ID == Social.localUser.id)
							{
								c = true;
								// JSONDeserializeInto overwrites the live singleton's fields with
								// the server copy, replacing the local profile.
								UnitySerializer.JSONDeserializeInto(a.DATA, Instance);
								Instance.m_PlayerID = a.USER_ID;
								// Clearing this keeps the next Save from rebuilding the saved
								// lists from dictionaries that no longer match the loaded data.
								m_bDidAfterDeserialized = false;
								AchieveManager.Reset();
								Debug.Log("Platform Account Load:" + a.USER_ID);

								// Reloading the splash scene restarts the client on top of the
								// loaded account.
								UIManager.Instance.m_Popup.OpenOneBtnPopup(Locale.Get("~ReLogin"), (isOk) => {
									if(isOk == true)
									{
										Application.LoadLevel("SplashScene01");
									}
								});
							}
						}
						// Guest Account - Upgrade To Platform Account
						if(!c)
						{
							foreach(SyncResult.ACCOUNT a in result.data)
							{
								if(a.PLATFORM_ID == "0")
								{
									UnitySerializer.JSONDeserializeInto(a.DATA, Instance);
									Instance.m_PlayerID = a.USER_ID;
									m_bDidAfterDeserialized = false;
									AchieveManager.Reset();
									Debug.Log("Guest Account=>Platform Account changed");

									UIManager.Instance.m_Popup.OpenOneBtnPopup(Locale.Get("~ReLogin"), (isOk) => {
										if(isOk == true)
										{
											Application.LoadLevel("SplashScene01");
										}
									});
								}
							}
						}
					}
					else
					{
						// Guest Account Load
						foreach(SyncResult.ACCOUNT a in result.data)
						{
							if(a.PLATFORM_ID == "0")
							{
								UnitySerializer.JSONDeserializeInto(a.DATA, Instance);
								Instance.m_PlayerID = a.USER_ID;
								m_bDidAfterDeserialized = false;
								AchieveManager.Reset();
								Debug.Log("Guest Account Loaded");

								UIManager.Instance.m_Popup.OpenOneBtnPopup(Locale.Get("~ReLogin"), (isOk) => {
									if(isOk == true)
									{
										Application.LoadLevel("SplashScene01");
									}
								});
							}
						}
					}
				}
			}
		});
	}

	/// <summary>
	/// Decrypts the stored record into this object; the runtime dictionaries are rebuilt only when
	/// OnAfterDeserialize runs afterwards.
	/// </summary>
	public void Load()
	{
		PlayerPrefsUtil.LoadWithDecrypt<PlayerInfo>("__PlayerInfo__", this);
	}

	/// <summary>
	/// Rebuilds the dictionaries from the loaded lists, keying characters, skills and equipment by
	/// unique id and materials by item id; a duplicate key makes Dictionary.Add throw
	/// ArgumentException. The lists are emptied afterwards and only refilled by OnBeforeSerialize.
	/// </summary>
	public void OnAfterDeserialize()
	{
		m_mapCharacter.Clear();
		m_mapSkill.Clear();
		m_mapEquipment.Clear();
		m_mapMaterial.Clear();

		int i = liUnit.Count;
		for (int j = 0; i > j; ++j)
		{
			m_mapCharacter.Add(liUnit[j].nUID, new CCharacter(liUnit[j]));
		}

		i = liMystique.Count;
		for (int j = 0; i > j; ++j)
		{
			m_mapSkill.Add(liMystique[j].nUID, new CSkill(liMystique[j], null));
		}

		i = liEquip.Count;
		for (int j = 0; i > j; ++j)
		{
			m_mapEquipment.Add(liEquip[j].nUID, new CEquip(liEquip[j]));
		}

		i = liMaterial.Count;
		for (int j = 0; i > j; ++j)
		{
			m_mapMaterial.Add(liMaterial[j].nItemId, new CMaterial(liMaterial[j]));
		}

		liUnit.Clear();
		liMystique.Clear();
		liEquip.Clear();
		liMaterial.Clear();


		// Links must be made after all four dictionaries are filled, because each character looks
		// up its pieces by owner id.
		AdjustServerData();

		// Marks the dictionaries as authoritative so later saves flatten them back into the lists.
		m_bDidAfterDeserialized = true;
	}
	#endregion

	/// <summary>
	/// Creates the starting profile: a local-only player id of -1, so HasRecordOnLocal is true and
	/// HasRecordOnServer is false, plus the configured default character with its first skill and
	/// eight equipment pieces, all selected and linked. Materials are not cleared.
	/// </summary>
	public void MakeDefaultUnitData()
	{
		m_PlayerID = -1;
		m_Level = 1;

		m_mapCharacter.Clear();
		m_mapEquipment.Clear();
		m_mapSkill.Clear();

		int nUID = GetNewCharacterUID();
		// The config value is cast to int before being used as the item id.
		int Itemid = (int)TableInfoManager.m_ConfigTable.GetConfigData("defaultUnitItemId");
		ServerCharacter serverCharacter = new ServerCharacter(nUID, Itemid);
		CCharacter characterData = new CCharacter(serverCharacter);
		AddCharacter(characterData);

		nUID = GetNewSkillUID();
		Itemid = characterData.arrSkillItemId[0];
		int ownerUID = serverCharacter.nUID;
		ServerSkill serverSkill = new ServerSkill(nUID, Itemid, ownerUID);
		CSkill skillData = new CSkill(serverSkill, null);
		AddSkill(skillData);

		for (int i = 0; 8 > i; ++i)
		{
			nUID = GetNewEquipUID();
			Itemid = characterData.arrEquipItemId[i];
			ownerUID = serverCharacter.nUID;

			ServerEquipment serverEquip = new ServerEquipment(nUID, Itemid, ownerUID);
			CEquip equipData = new CEquip(serverEquip);
			AddEquip(equipData);
		}

		m_nNowSelCharacterUID = characterData.nUID;

		AdjustServerData();

	}

	public void AdjustServerData()
	{
		LinkAllCharacters_EquipsAndSkills();
	}

	/// <summary>
	/// int.MaxValue means keep the stored selection. If the selected id is not found, an error is
	/// logged and the first character in dictionary enumeration order is picked; with no characters
	/// at all, m_NowCharacter stays null.
	/// </summary>
	public void AdjustNowUnit(int a_nUID = int.MaxValue)
	{
		if (int.MaxValue != a_nUID)
			m_nNowSelCharacterUID = a_nUID;

		m_NowCharacter = GetCharacter(m_nNowSelCharacterUID);

		if (null == m_NowCharacter)
		{
			//not pick character!!!
			Debug.LogError("error! check value setting");
			foreach (CCharacter characterData in m_mapCharacter.Values)
			{
				m_NowCharacter = characterData;
				m_nNowSelCharacterUID = m_NowCharacter.nUID;
				break;
			}

			return;
		}
	}

	/// <summary>
	/// Deletes every PlayerPrefs key, not only this class's record, then returns login, stage
	/// marker, achievement and mission fields to their start values. Inventory dictionaries are not
	/// cleared.
	/// </summary>
	public void Reset()
	{
		PlayerPrefs.DeleteAll();

		m_PlayerID = int.MinValue;
		m_LoginID = string.Empty;
		m_LoginPW = string.Empty;

		m_bIsLogined = false;
		m_bFBLogin = false;

		m_iMarkedStageIndex_Nomal = 0;
		m_iMarkedStageIndex_Hard = 0;
		m_iUnlockStage = 0;

		m_AchievementInfos.Clear();
		m_MissionInfos.Clear();
	}

	/// <summary>
	/// Adds experience to the selected character and levels up while it covers the next threshold,
	/// re-reading the threshold each level. Example: level threshold 100, exp 90, gain 50 gives
	/// 140, one level up and 40 carried over if the next threshold is above 40. It returns m_Exp,
	/// which this method does not change.
	/// </summary>
	public int AddExp(int exp)
	{
		m_NowCharacter.nExp += exp;
		m_LevelUpCount = 0;

		int next = TableInfoManager.m_LevelInfoTable.GetLevelInfo(m_NowCharacter.nLevel).nextExp;
		while (m_NowCharacter.nExp >= next)
		{
			m_NowCharacter.nExp -= next;
			m_NowCharacter.DoLevelUp();
			m_LevelUpCount++;
			// Each new level can raise the cap on skill levels, so skill upgrade flags are
			// refreshed inside the loop.
			CheckToBeAbleToEnchantSkill();
			next = TableInfoManager.m_LevelInfoTable.GetLevelInfo(m_NowCharacter.nLevel).nextExp;
		}

		Save();

		return m_Exp;
	}

	/// <summary>
	/// Tops a resource up to the target amount instead of adding it: with money at 300 and amount
	/// 1000 it adds 700, and with money at or above 1000 it adds nothing. Item ids 50, 51 and 52
	/// map to money, cash and stamina; any other id is treated as a material, counting a missing
	/// stack as zero.
	/// </summary>
	public void RefillItem(int itemID, long amount)
	{
		if(itemID == 50)
		{
			amount -= m_Money;
			if(amount > 0)
				AddMoney(amount);
		}
		else if(itemID == 51)
		{
			amount -= m_Cash;
			if(amount > 0)
				AddCash(amount);
		}
		else if(itemID == 52)
		{
			amount -= m_Stamina;
			if(amount > 0)
				AddStamina((int)amount);
		}
		else
		{
			CMaterial material = GetMaterial(itemID);
			amount -= ((null == material) ? 0 : material.nCount);
			if(amount > 0)
				AddMeterialItem(itemID, (int)amount);
		}
	}

	/// <summary>
	/// Routes a reward by item id: 50 money, 51 cash, 52 stamina, 59 lottery points, character
	/// items create the character once only, 60 adds the amount to every material in the material
	/// list, and anything else becomes a material stack.
	/// </summary>
	public void AddItem(int itemID, int amount)
	{
		if(itemID == 50)
		{
			AddMoney(amount);
		}
		else if(itemID == 51)
		{
			AddCash(amount);
		}
		else if(itemID == 52)
		{
			AddStamina(amount);
		}
		else if(itemID == 59)
		{
			AddLotteryPoint(amount);
		}
		else if (TableInfoManager.m_ItemInfoTable.IsCharacter(itemID))
        {
            if (!IsHaveCharacter(itemID))
            {
                CreateNewCharacter(itemID);
            }
        }
        else if (itemID == 60)
        {
            foreach (int materialID in TableInfoManager.m_ItemInfoTable.m_MaterialList)
            {
                AddMeterialItem(materialID, amount);
            }
        }
        else
        {
            AddMeterialItem(itemID, amount);
        }
	}

	/// <summary>
	/// Updates the lobby label and saves locally without a server sync.
	/// </summary>
	public long AddMoney(long m)
	{
		m_Money += m;
		UIMainLobbyBG.Instance.UpdateMoney(m_Money.ToString());
		Save();

		return m_Money;
	}
	
	/// <summary>
	/// Cash changes use ForceServerSync, so they reach the server at once when online.
	/// </summary>
	public long AddCash(long m)
	{
		m_Cash += m;

		UIMainLobbyBG.Instance.UpdateCash(m_Cash.ToString());
		
		Save(eSaveType.ForceServerSync);
		
		return m_Cash;
	}

	/// <summary>
	/// No cap is applied here, so stamina can go above m_StaminaMax.
	/// </summary>
	public int AddStamina(int cnt)
	{
		m_Stamina += cnt;
		UIMainLobbyBG.Instance.UpdateStaminaLabel(Util.StaminaLabelToString(0));
		Save();

		return m_Stamina;
	}

	public int AddLotteryPoint(int point)
	{
		m_lotteryPoint += point;
		Save();

		return m_lotteryPoint;
	}

	/// <summary>
	/// Deducts only when the balance covers the price, then forces a server sync; returns false
	/// without changes otherwise.
	/// </summary>
	public bool PayCash(long m)
	{
		if (m <= m_Cash)
		{
			m_Cash -= m;
			UIMainLobbyBG.Instance.UpdateCash(m_Cash.ToString());
				
			Save(eSaveType.ForceServerSync);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Deducts only when the balance covers the price and saves locally; returns false without
	/// changes otherwise.
	/// </summary>
	public bool PayMoney(int m)
	{
		if (m <= m_Money)
		{
			m_Money -= m;
			UIMainLobbyBG.Instance.UpdateMoney(m_Money.ToString());
			Save();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Catch-up run for time spent away: restores stamina in whole intervals up to the offline
	/// default, and on a new calendar day (or a first login) flags attendance, reloads daily
	/// missions, clears mission progress and resets the free gem count. Ends with a save.
	/// </summary>
	public void ProcessTimeChange()
	{
		#region 스태미너 관련
		if (OffLineDefaultValue.Stamina > m_Stamina)
		{
			long distTicks = DateTime.Now.Ticks - m_StaminaGenTime.Ticks;
			TimeSpan tmpSpan = new TimeSpan(distTicks);
			// Integer division gives whole intervals only; a zero staminaPerSec config would throw
			// DivideByZeroException.
			int dec = (int)tmpSpan.TotalSeconds / (int)TableInfoManager.m_ConfigTable.GetConfigData("staminaPerSec");
			if ((dec + m_Stamina) > OffLineDefaultValue.Stamina)
			{
				m_Stamina = OffLineDefaultValue.Stamina;
				m_StaminaGenTime = DateTime.Now;
			}
			else
			{
				m_Stamina = dec + m_Stamina;
				// The clock moves forward only by the time used, so partial progress carries over.
				// Example: staminaPerSec 300, 1000 s elapsed, stamina 10 and a higher cap give dec
				// 3, stamina 13, and the clock advances 900 s, leaving 100 s toward the next
				// point.
				m_StaminaGenTime = m_StaminaGenTime.AddSeconds(dec * (int)TableInfoManager.m_ConfigTable.GetConfigData("staminaPerSec"));
			}
		}
		else
			m_StaminaGenTime = DateTime.Now;
		#endregion

		#region Attend Check
		bool isFirstLogin = false;
		// DateTime.MinValue is the default for a profile that has never recorded a login.
		if (m_LastLoginDate == DateTime.MinValue)
			isFirstLogin = true;

		if (isFirstLogin || (m_LastLoginDate.Date != DateTime.Now.Date))
		{
			NeedToHandleAttention = true;

			Instance.m_arrayLocalDailyMissions = TableInfoManager.m_DailyMissionInfoTable.GetDailyMissionLocalPacket();
			Instance.m_MissionInfos.Clear();

			Instance.m_howManyTimeGettingFreeGem = 0;
		}
		else
		{
			NeedToHandleAttention = false;
		}
		#endregion

		Save();
	}

	/// <summary>
	/// Money reward tiers from the survival score: above 10000000 gives 10000, above 1000000 gives
	/// 5000, above 10000 gives 1000, and anything else, including exactly 10000, gives 100.
	/// </summary>
	public void offlineSurvivalBounsReward()
	{
		int score = RewardManager.Instance.RewardScore;
		if (score > 10000000)
			AddMoney(10000);
		else if (score > 1000000)
			AddMoney(5000);
		else if (score > 10000)
			AddMoney(1000);
		else
			AddMoney(100);
	}

	#region 

	/// <summary>
	/// Does nothing until the game tables are loaded. Below the cap it restores whole intervals,
	/// clamps to m_StaminaMax and restarts the clock at now, so seconds past the last whole
	/// interval are not carried over. It then pushes the countdown text to every stamina display
	/// that exists.
	/// </summary>
	public void UpdateStamina()
	{
		if (IsDataLoaded())
		{
			string timeStr = Util.StaminaLabelToString(0);

			if (m_Stamina < m_StaminaMax)
			{
				int diffSec = (int)DateTime.Now.Subtract(m_StaminaGenTime).TotalSeconds;
				int staCharTimeSec = (int)TableInfoManager.m_ConfigTable.GetConfigData("staminaPerSec");
				int restoreStamina = diffSec / staCharTimeSec;
				if (0 < restoreStamina)
				{
					m_Stamina = Mathf.Min(m_StaminaMax, m_Stamina + restoreStamina);
					m_StaminaGenTime = DateTime.Now;
					UIMainLobbyBG.Instance.UpdateStaminaCount();
					Save();
				}

				// Remaining seconds in the interval; with 300 s per point and 120 s elapsed the
				// label shows 180 s.
				timeStr = Util.StaminaLabelToString(staCharTimeSec - diffSec);
			}

			if (UIMainLobbyBG.Instance)
			{
				UIMainLobbyBG.Instance.UpdateStaminaLabel(timeStr);
			}

			if (StoreItem.Instance != null)
			{
				StoreItem.Instance.SetStaminaInfo(timeStr);
			}

			if (UIWorldMap.Instance != null)
			{
				UIWorldMap.Instance.SetStaminaInfo(timeStr);
			}

			if (UIManager.Instance && UIManager.Instance.m_CashStore != null)
				UIManager.Instance.m_CashStore.SetStaminaInfo(timeStr);
		}
	}

    /// <summary>
    /// Same flow as UpdateStamina for survival tickets with m_SurvivalTicketMax and the
    /// survivalTicketPerSec config; the store label is only updated while the survival store is
    /// open.
    /// </summary>
    public void UpdateSurvivalTicket()
    {
		if (IsDataLoaded())
		{
			string timeStr = Util.SurvivalTicketLabelToString (0);
			
			if (m_SurvivalTicket < m_SurvivalTicketMax)
			{
				int diffSec = (int)DateTime.Now.Subtract(m_survivalTicketGenTime).TotalSeconds;
				int ticketCharTimeSec = (int)TableInfoManager.m_ConfigTable.GetConfigData("survivalTicketPerSec");
				int restoreTicket = diffSec / ticketCharTimeSec;
				if (0 < restoreTicket)
				{
					m_SurvivalTicket = Mathf.Min(m_SurvivalTicketMax, m_SurvivalTicket + restoreTicket);
					m_survivalTicketGenTime = DateTime.Now;
					UIMainLobbyBG.Instance.UpdateSurvivalTicketCount();
					Save();
				}
				
				timeStr = Util.SurvivalTicketLabelToString(ticketCharTimeSec - diffSec);
			}
			
			if (UIMainLobbyBG.Instance)
			{
				UIMainLobbyBG.Instance.UpdateSurvivalTicketLabel(timeStr);
			}
			
			if (StoreItem.Instance != null && UIManager.Instance.m_StoreType == UIManager.eStoreType.Survival)
			{
				StoreItem.Instance.SetStaminaInfo(timeStr);
			}
        }
    }

	/// <summary>
	/// Refills daily dungeon tickets to the offline default on the first check of a new calendar
	/// day; tickets do not regenerate in between.
	/// </summary>
	public void UpdateDailyDungeonTicket()
	{
		if (IsDataLoaded ())
		{
			//If Day changed, generate Ticket
			if(m_DailyTicketGenTime.Date != DateTime.Now.Date)
			{
				m_DailyDungeonTicket = OffLineDefaultValue.DailyDungeonTicket;
				m_DailyTicketGenTime = DateTime.Now;
			}
		}
	}

	/// <summary>
	/// Time at which stamina reaches the cap: the interval start plus missing points times seconds
	/// per point. Example: cap 100, stamina 95 and 300 s per point give 1500 s after
	/// m_StaminaGenTime.
	/// </summary>
	public DateTime GetStaminaFullTime()
	{
		int staminaPerSec = (int)TableInfoManager.m_ConfigTable.GetConfigData("staminaPerSec");
		return m_StaminaGenTime.AddSeconds((m_StaminaMax - m_Stamina) * staminaPerSec);
	}

	/// <summary>
	/// Always reads the adventure table, hard or normal according to CurrentStage.
	/// </summary>
	public int GetStaminaNeed(int stageid)
	{
		return GetStageInfo(eGameMode.Adventure,stageid).stamina;
	}

	/// <summary>
	/// Adventure ids index the hard or normal stage table according to CurrentStage.m_bIsHard;
	/// survival and daily dungeon use their own tables. Any other mode returns null.
	/// </summary>
	public StageInfo_n GetStageInfo(eGameMode mode, int stageid)
	{
		
		if (mode == eGameMode.Adventure)
		{
			if (CurrentStage.m_bIsHard)
				return TableInfoManager.m_StageInfoTable.m_HardStages[stageid];
			else
				return TableInfoManager.m_StageInfoTable.m_Stages[stageid];
		}
		else if (mode == GameData.eGameMode.Survival)
		{
			return TableInfoManager.m_StageInfoTable.m_Waves[stageid];
		}
		else if (mode == GameData.eGameMode.DailyDungeon)
		{
			return TableInfoManager.m_StageInfoTable.m_WeekDayStageTable[stageid];
		}

		return null;
	}

	/// <summary>
	/// When stamina is full no regeneration is running, so the clock restarts now before the
	/// deduction. With isStaminaFree the stage starts and nothing is taken. The caller has to save.
	/// </summary>
	public bool ConsumeStamina(int stageid)
	{
		int staminaNeed = GetStaminaNeed(stageid);
		
		if (m_Stamina >= staminaNeed || isStaminaFree)
		{
			if (m_Stamina >= m_StaminaMax)
				m_StaminaGenTime = DateTime.Now;
			m_Stamina = m_Stamina - ((isStaminaFree) ? 0 : staminaNeed);
			UIMainLobbyBG.Instance.UpdateStaminaCount();
			MissionManager.Instance.CheckOutGameMission(MissionManager.eMissionType2.Try, null);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Spends one ticket when any are left; the caller has to save.
	/// </summary>
	public bool ConsumeDailyDungeonTicket()
	{
		if(m_DailyDungeonTicket > 0)
		{
			m_DailyDungeonTicket--;
			UIMainLobbyBG.Instance.UpdateDailyDungeonCount();
			return true;
		}
		
		return false;
	}

    /// <summary>
    /// As with stamina, spending from a full count restarts the regeneration clock; the caller has
    /// to save.
    /// </summary>
    public bool ConsumeSurvivalTicket()
    {
        if (m_SurvivalTicket > 0)
        {
            if (m_SurvivalTicket >= m_SurvivalTicketMax)
                m_survivalTicketGenTime = DateTime.Now;
            m_SurvivalTicket--;
            UIMainLobbyBG.Instance.UpdateSurvivalTicketCount();
            return true;
        }

		return false;
	}

	/// <summary>
	/// Short on stamina without the free flag shows a popup that opens the stamina shop on OK and
	/// returns false; otherwise entry depends on IsEnterable.
	/// </summary>
	public bool CheckEnterableAndShowStaminaShopIfNeed(int stageid)
	{
		int staminaNeed = GetStaminaNeed(stageid);
		if (m_Stamina < staminaNeed && isStaminaFree != true)
		{
			string str = Locale.Get("LackOfStamina");

            UIManager.PopupDialog.OpenOneBtnPopup(str, (bool isOk) =>
                                                  {
                                                      if(isOk){
                                                          UIManager.Instance.OpenCashShop_Noodles();
                                                          UIManager.Instance.SetUIStart();
                                                      }
                                                  });
            return false;
		}

		return IsEnterable(stageid);
	}

	/// <summary>
	/// A stage can be entered if it was cleared before or is the next one in order.
	/// </summary>
	public bool IsEnterable(int stageid)
	{
		return IsClearedStage(stageid) || IsChallengeableStage(stageid);
	}

	/// <summary>
	/// A replay updates the existing record: stars are overwritten, best score kept as the higher,
	/// a perfect flag only set and never cleared, and the clear count increases. A first clear adds
	/// a record to the current difficulty's list and moves that difficulty's marker to the next
	/// stage index, capped at maxStageIndex.
	/// </summary>
	public void AddClearedStage(int stageid, int starStatus, int iScore, int iPerfect)
	{
		bool isAlreadyCleared = false;
		
		foreach (ClearedStageInfo info in CurrentStage.m_ClearedStages)
		{
			if (info.stageID == stageid)
			{
				isAlreadyCleared = true;
				info.starStatus = starStatus;
				if (iScore > info.bestScore) { info.bestScore = iScore; }
				if (iPerfect > 0) { info.isPerfect = iPerfect; }
				info.clearCount++;
				break;
			}
		}
		
		if (!isAlreadyCleared)
		{
			int stageNumber = stageid + 1;
			// Example: clearing stage 9 sets the marker to 10, or to maxStageIndex if that is
			// lower.
			int newStageIndex = Mathf.Min(stageNumber, CurrentStage.maxStageIndex);
			
			ClearedStageInfo info = new ClearedStageInfo();
			info.starStatus = starStatus;
            info.bestScore = iScore;
            info.clearCount = 1;
            if (iPerfect > 0) { info.isPerfect = iPerfect; }
			
			if( CurrentStage.m_bIsHard == true )
			{
				m_iMarkedStageIndex_Hard = newStageIndex;
				info.stageID = stageid;
				m_ClearedStages_Hard.Add(info);
			}
			else
			{
				m_iMarkedStageIndex_Nomal = newStageIndex;
				info.stageID = stageid;
				m_ClearedStages_Nomal.Add(info);
				
				// Every tenth normal-mode first clear (10, 20, 30...) shows the popup that
				// announces hard mode for the world named by dividing the cleared count by ten.
				int iMod = m_ClearedStages_Nomal.Count % 10;
				if(iMod == 0 && m_ClearedStages_Nomal.Count >= 10)
				{
					string worldName = Locale.Get("WorldMapName" + (CurrentStage.m_ClearedStages.Count / 10).ToString());
					if (UIManager.Instance != null)
					{
                        UIManager.Instance.OpenCompletePopUp(Locale.Get("~HardModeOpenInfo", worldName),
                                                             true);
					}
				}
			}

			// Achievements are only checked on first clears, so replays never count toward them.
			AchieveManager.CheckAchievements(AchieveManager.eType.Clear);
		}
		
		Save();
	}
	
	/// <summary>
	/// With the cheat flag every stage counts as cleared; otherwise the current difficulty's clear
	/// list is searched by stage id.
	/// </summary>
	public bool IsClearedStage(int stageid)
	{
		if(cheat == false)
		{
			bool isCleared = false;

			foreach (ClearedStageInfo info in CurrentStage.m_ClearedStages)
			{
				if (info.stageID == stageid)
				{
					isCleared = true;
					break;
				}
			}
			return isCleared;
		}
		else
			return true;
	}

	/// <summary>
	/// Stage ids are zero-based and unlocked in order, so with three clears stage 3 is the one open
	/// to challenge.
	/// </summary>
	public bool IsChallengeableStage(int stageid)
	{
		return CurrentStage.m_ClearedStages.Count == stageid;
	}

	/// <summary>
	/// Copies the selected character's stats into m_Stat and, in adventure mode only, adds the
	/// store item bonuses for hp, defense and attack.
	/// </summary>
	public void SettingCharacterData()
	{
		CCharacter nowCharacter = m_NowCharacter;
		m_Stat.Copy(nowCharacter.stStat);
		if (GameManager.Instance.m_eGameMode == eGameMode.Adventure)
		{
			m_Stat.hp += (int)StoreItemManager.Instance.GetItemValue(StoreItemManager.eItemType.HPUp);
			m_Stat.def += (int)StoreItemManager.Instance.GetItemValue(StoreItemManager.eItemType.ArmorUp);
			m_Stat.atk += (int)StoreItemManager.Instance.GetItemValue(StoreItemManager.eItemType.AtkUP);
		}
	}

	

	/// <summary>
	/// Match by item id, so any copy of that character counts.
	/// </summary>
	public bool IsOwnedCharacter(int itemId)
	{
		foreach (CCharacter c in m_mapCharacter.Values)
		{
			if (itemId == c.nItemId)
				return true;
		}

		return false;
	}

	#endregion


	/// <summary>
	/// Volume is only switched between full and zero, and the choice is saved.
	/// </summary>
	public void SetBGSound(bool on)
	{
		isBGSoundOn = on;
		if (isBGSoundOn)
		{
			BGMManager.Instance.SetVolume(1.0f);
		}
		else
		{
			BGMManager.Instance.SetVolume(0);
		}

		Save();
	}

	/// <summary>
	/// Same full-or-zero switch for effect sounds, saved immediately.
	/// </summary>
	public void SetEffectSoundOn(bool on)
	{
		isEffectSoundOn = on;
		if (isEffectSoundOn)
		{
			SoundManager.Instance.SetVolume(1.0f);
		}
		else
		{
			SoundManager.Instance.SetVolume(0);
		}

		Save();
	}

	string SerializeKey = "SERIALIZE_KEY_PLACEHOLDER_000000";
	string SerializeIV = "SERIALIZE_IV_PLACEHOLDER_0000000";
	
	/// <summary>
	/// RC4 variant using the same key as the AES helpers below.
	/// </summary>
	public string SerializeWithPlayCodeRC4(string t)
	{
		return RC4Crypt.EncryptRC4(SerializeKey, t);
	}

	string SerializeWithPlayCode(string t)
	{
		return AES.EncryptRJ256(SerializeKey, SerializeIV, t);
	}
	string DeserializeWithPlayCode(string t)
	{
		return AES.DecryptRJ256(SerializeKey, SerializeIV, t);
	}

	/// <summary>
	/// Empty or null input reads as 0; otherwise the text is decrypted with AES and parsed, and
	/// int.Parse throws FormatException if the result is not a number.
	/// </summary>
	public int GetEncryptionValue(string value)
	{
		return string.IsNullOrEmpty(value) ? 0 : int.Parse(DeserializeWithPlayCode(value));
	}

	public string SetEncryptionValue(int iValue)
	{
		return SerializeWithPlayCode(iValue.ToString());
	}

	/// <summary>
	/// Decrypts, adds and re-encrypts, so the plain value is never stored; an empty input starts
	/// from 0.
	/// </summary>
	public string AddEncryptionValue(string value, int iAdd)
	{
		int iResult = GetEncryptionValue(value);
		iResult += iAdd;
		
		return SetEncryptionValue(iResult);
	}


	/// <summary>
	/// Replaces the whole event table with the server list; two entries with the same type make
	/// Dictionary.Add throw ArgumentException.
	/// </summary>
	public void SyncGameEventInfo(Packet.GameEventInfo[] Info)
	{
		TableInfoManager.m_GameEventInfoTable.m_dicGameEvent.Clear();
		foreach(Packet.GameEventInfo pkt in Info)
		{
			GameEventInfo ptr = new GameEventInfo(pkt);
			TableInfoManager.m_GameEventInfoTable.m_dicGameEvent.Add((eGameEventType)pkt.type, ptr);
		}
	}

	/// <summary>
	/// Passes the missions to the mission manager, then drops progress entries whose key is not
	/// among the new missions' m values, so stale progress does not survive a mission change.
	/// </summary>
	public void SyncMissionInfo(MissionInfo[] mission)
	{
		MissionManager.Instance.SetMissionNum(mission);
		if (m_MissionInfos != null)
		{
			List<int> newList = new List<int>();
			foreach (MissionInfo mi in mission)
				newList.Add(mi.m);

			List<int> deleteList = new List<int>();
			foreach (int key in m_MissionInfos.Keys)
			{
				if (!newList.Contains(key))
					deleteList.Add(key);
			}
			foreach (int key in deleteList)
				m_MissionInfos.Remove(key);
		}
	}


	/// <summary>
	/// Adds to an existing stack with the same item id, or appends a new entry; the caller has to
	/// save.
	/// </summary>
	public void AddBoosterItem(int id, int iCount)
	{
		foreach(BoosterItemInfo info in m_BoosterItemInventory)
		{
			if(info.instantItemID == id)
			{
				info.amount += iCount;
				return;
			}
		}
		
		m_BoosterItemInventory.Add(new BoosterItemInfo(id, iCount));
	}

	/// <summary>
	/// Accumulates onto the key's count, starting a new entry on first use.
	/// </summary>
	public void AddAchievementInfo(string key, int iCount)
	{
		if(m_AchievementInfos.ContainsKey(key) == true)
		{
			m_AchievementInfos[key] += iCount;
		}
		else
		{
			m_AchievementInfos.Add(key, iCount);
		}
	}

	/// <summary>
	/// Keeps the highest value for the key. Returns true for a new key or a raise, false when
	/// iCount is not above the stored value.
	/// </summary>
	public bool SetAchievementInfo(string key, int iCount)
	{
		bool isIncreased = true;
		if(m_AchievementInfos.ContainsKey(key) == true)
		{
			if(m_AchievementInfos[key] < iCount)
			{
				m_AchievementInfos[key] = iCount;
			}
			else
			{
				isIncreased = false;
			}
		}
		else
		{
			m_AchievementInfos.Add(key, iCount);
		}
		
		return isIncreased;
	}

	/// <summary>
	/// Records the stage clear for adventure wins, adds kill counts to achievements, sets the
	/// survival score or the star total depending on mode, counts an all-perfect run, then sends
	/// achievement progress.
	/// </summary>
	public void ProcessGameResult()
	{
		int iPerfect = 0;
		if(RewardManager.Instance.IsAllPerfect == true)
		{
			iPerfect = 1;
		}

		if(GameManager.Instance.m_bGameWin == true && GameManager.Instance.IsAdventure)
		{
			AddClearedStage(CurrentStage.wave, RewardManager.Instance.CurrentStarStatus, RewardManager.Instance.RewardScore, iPerfect);
		}

		AchieveManager.AddAchievementStep(AchieveManager.eType.Kill, AchieveManager.KillCount);
		AchieveManager.AddAchievementStep(AchieveManager.eType.KillNormal, AchieveManager.KillNormal);
		AchieveManager.AddAchievementStep(AchieveManager.eType.KillColour, AchieveManager.KillColour);
		AchieveManager.AddAchievementStep(AchieveManager.eType.KillBrawler, AchieveManager.KillBrawler);

		if (GameManager.Instance.IsSurvival)
		{
			AchieveManager.SetAchievementStep(AchieveManager.eType.SurvivalScore, RewardManager.Instance.RewardScore);
		}
		else
		{
			int iStarCount = CurrentStage.GetStarCount();
			AchieveManager.SetAchievementStep(AchieveManager.eType.Star, iStarCount);
		}
		
		if(RewardManager.Instance.IsAllPerfect == true)
		{
			AchieveManager.AddAchievementStep(AchieveManager.eType.Perfect, 1);
		}

		AchieveManager.SendAchieveProgress();
	}

	public bool IsShowClearReward()
	{
		int iClearCount = GetCurrentClearStageInfo().clearCount;
		return true;
	}

	/// <summary>
	/// List.Find returns null when the current difficulty has no record for that stage id.
	/// </summary>
	public GameData.ClearedStageInfo GetClearStageInfo(int iNum)
	{
		return CurrentStage.m_ClearedStages.Find(
			delegate(GameData.ClearedStageInfo item)
			{
				return item.stageID == iNum;
			}
		);
	}

	/// <summary>
	/// Uses the running game mode's current round index as the stage id.
	/// </summary>
	public GameData.ClearedStageInfo GetCurrentClearStageInfo()
	{
		int iNum = GameManager.Instance.m_cGameMode.m_CurRound.index;
		return GetClearStageInfo(iNum);
	}

	/// <summary>
	/// Higher score first, for use with List.Sort; equal scores compare as 0, so their order is not
	/// fixed.
	/// </summary>
	public int RankingScoreCompare(FriendSimpleInfo v1, FriendSimpleInfo v2)
	{
		if(v1.m_iScore > v2.m_iScore)
		{
			return -1;
		}
		else if(v1.m_iScore < v2.m_iScore)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Plain accessor for m_BuyID.
	/// </summary>
	public int BuyID
	{
		get
		{
			return m_BuyID;
		}

		set
		{
			m_BuyID = value;
		}
	}

	/// <summary>
	/// Regeneration methods wait for this, since they read intervals from the config table.
	/// </summary>
	public bool IsDataLoaded()
	{
		return TableInfoManager.Instance.IsLoaded;
	}

	/// <summary>
	/// Builds a 3-bit mask, one bit per star condition in slot order; meeting conditions 0 and 2
	/// gives 1 + 4 = 5.
	/// </summary>
	public int GetStarRewardStatus(StageInfo_n StageInfo) {
		int state = 0;
		
		for (int i = 0; i < 3; ++i) {
			state += ((CheckStarRewardMission (StageInfo.StarRewardType [i], StageInfo.StarRewardValue [i])) ? 1 << i : 0);
		}
		
		return state;
	}


	/// <summary>
	/// Unknown reward types return false. DamageLimit passes when the hero's life is at least
	/// rewardValue percent of the character's max hp: hp 1000 and value 50 need 500 or more.
	/// TimeLimit passes when elapsed time is strictly under rewardValue.
	/// </summary>
	private bool CheckStarRewardMission(string rewardType, int rewardValue)
	{
		bool result = false;

		switch (rewardType) 
		{
			case "StageClear":
				if(GameManager.Instance.m_bGameWin) result = true;
				break;
				
			case "PerfectClear":
				if (RewardManager.Instance.NoHit) result = true;
				break;

			case "DamageLimit":
				CCharacter charcter = PlayerInfo.Instance.m_NowCharacter;
				CharacterStatus charStatus = charcter.stStat;
				if ((charStatus.hp * (rewardValue / 100f)) <= GameManager.Instance.m_Hero.Life) result = true;
				break;
			
			case "TimeLimit":
				if (GameManager.Instance.inGameElapsTime < rewardValue) result = true;
				break;
				
			default:
				break;
		}

		return result;
	}

	/// <summary>
	/// Localized text for each star condition, with the value filled in where used; unknown types
	/// give an empty string.
	/// </summary>
	public string GetStarRewardDescription(string rewardType, int rewardValue)
	{
		string result = string.Empty;

		switch (rewardType) 
		{
		case "StageClear":
			result = Locale.Get("~STAR_stageClear");
			break;
			
		case "PerfectClear":
			result = Locale.Get("~STAR_PerfectClear");
			break;
			
		case "DamageLimit":
			result = Locale.Get("~STAR_DamageLimit", rewardValue);
			break;
			
		case "TimeLimit":
			result = Locale.Get("~STAR_TimeLimit", rewardValue);
			break;
			
		default:
			break;
		}

		return result;
	}

	/// <summary>
	/// Levels gained since the baseline recorded in m_nowCharacterLevelBeforeStart.
	/// </summary>
	public int GetLevelUpGrowthAmount(int currentLevel) {

		return currentLevel - m_nowCharacterLevelBeforeStart;
	}

	/// <summary>
	/// Recomputes upgrade flags for every character. Below grade 5 evolve needs the next grade's
	/// materials; grade 5 not yet transcended needs the transcend list; transcended characters
	/// cannot evolve. Each equipment piece below max level checks the next level's enchant list, at
	/// max level the next grade's promote list, and any affordable piece marks the character.
	/// </summary>
	public void CheckToBeAbleToEnchantEquipOrEvolveCharacter()
	{
		foreach (CCharacter character in Instance.m_mapCharacter.Values)
		{
			character.canEnchantEquip = false;

			character.canEvolve = false;
			if (character.nGrade < 5)
			{
				List<WhatNeedToEvolve> Material = character.m_Info.GetListWhatNeedToEvolve(character.nGrade+1);
				if (Instance.CheckMaterialCount(Material))
					character.canEvolve = true;
			}
			else if(5 == character.nGrade && false == character.isTranscendenced)
			{
				List<WhatNeedToTranscend> Material = character.m_Info.ListWhatNeedToTranscend;
				if (Instance.CheckMaterialCount(Material))
					character.canEvolve = true;
			}
			else if(character.isTranscendenced)
			{
				character.canEvolve = false;
			}
            // Every slot is dereferenced, so each equipment slot must hold a linked piece.
            foreach (CEquip equip in character.arrEquip)
            {
                if (false == equip.bIsMaxLevel)
                 {
                     List<WhatNeedToEnchant> Materials = equip.m_Info.GetListWhatNeedToEnchant(equip.nLevel + 1, equip.nGrade);

                    if (Instance.CheckMaterialCount(Materials))
                    {
                        equip.bCanEnchantOrPromote = true;
                        character.canEnchantEquip = true;
                    }
                    else
                        equip.bCanEnchantOrPromote = false;
                 }
                else
                {
                    List<WhatNeedToPromote> Materials = equip.m_Info.ListWhatNeedToPromote
                        .FindAll(enchant => enchant.grade == equip.nGrade + 1);
                    if (Instance.CheckMaterialCount(Materials))
                    {
                        equip.bCanEnchantOrPromote = true;
                        character.canEnchantEquip = true;
                    }
                    else
                        equip.bCanEnchantOrPromote = false;
                }
            }
		}
	}

	/// <summary>
	/// A character can enchant a skill when some non-null skill is unlocked by its grade or by
	/// transcendence and has a level below the character's level; the first such skill is enough.
	/// </summary>
	public void CheckToBeAbleToEnchantSkill()
	{
		foreach (CCharacter character in Instance.m_mapCharacter.Values)
		{
			character.canEnchantSkill = false;
			
			foreach (CSkill skill in character.arrSkill)
			{
				if (skill != null)
				{
					if (skill.m_Info.limitedGrade <= character.nGrade || character.isTranscendenced == true)
					{
						if (skill.nLevel < character.nLevel)
						{
							character.canEnchantSkill = true;
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs 1000 flatten, save and load round trips and stops at the first point where the unit
	/// list comes up empty, logging at which step it happened.
	/// </summary>
	public void SaveTest()
	{
		int saveTestLoopNum = 1000;
		for (int i = 0; saveTestLoopNum > i; ++i)
		{
			OnBeforeSerialize();
			if (0 >= liUnit.Count)
			{
				Debug.LogError("Save error");
				break;
			}

			
			PlayerPrefsUtil.SaveWithEncrypt(this, "__PlayerInfo__");
			if (0 >= liUnit.Count)
			{
				Debug.LogError("Save error after");
				break;
			}

			
			PlayerPrefsUtil.LoadWithDecrypt<PlayerInfo>("__PlayerInfo__", this);
			if (0 >= liUnit.Count)
			{
				Debug.LogError("load error after");
				break;
			}
		}
	}

	/// <summary>
	/// Appends a message whose id is the last message's id plus one, or 0 for an empty mailbox, so
	/// ids stay unique only while the list stays ordered by id. Types not listed leave the text
	/// unset. Updates the count and saves.
	/// </summary>
	public void SendLocalMessage(eLocalMessageType messageType, int itemID, int amount)
	{
		Packet.MessageInfo ptr = new Packet.MessageInfo();
		ptr.messageID = (PlayerInfo.Instance.LocalMessageList.localMessage.Count > 0) ? 
			PlayerInfo.Instance.LocalMessageList.localMessage[PlayerInfo.Instance.LocalMessageList.localMessage.Count - 1].messageID + 1 : 0;
		ptr.userID = 0;
		ptr.sendDate = DateTime.Now;
		ptr.itemID = itemID;
		ptr.amount = amount;
		
		switch(messageType)
		{
		case GameData.eLocalMessageType.DailyMission:
			ptr.text = "~dailyMissionReward";
			break;
		case GameData.eLocalMessageType.AttendReward:
			ptr.text = "~AttendEvent";
			break;
		case GameData.eLocalMessageType.RetensionReward:
			ptr.text = "~Message_RetensionReward";
			break;
		case GameData.eLocalMessageType.Achievement:
			ptr.text = "~Message_AchievementReward";
			break;
		case GameData.eLocalMessageType.couponReward:
			ptr.text = "~CouponRewardMessage";
			break;
		case GameData.eLocalMessageType.CustomerService:
			ptr.text = "~CustomerServiceMail";
			break;
		}
		PlayerInfo.Instance.LocalMessageList.localMessage.Add(ptr);
		PlayerInfo.Instance.m_messageCount = PlayerInfo.Instance.LocalMessageList.localMessage.Count;
		PlayerInfo.Instance.Save();
	}

	/// <summary>
	/// The coupon counts as one reward set identified by its first entry's index; an empty list
	/// throws ArgumentOutOfRangeException. Already redeemed coupons show an error popup, otherwise
	/// each entry becomes a mailbox message and the index is recorded.
	/// </summary>
	public void ExcuteCouponReward(List<CouponInfo> infos)
	{
		if(m_listHasAlreadyReceivedCoupon.Contains(infos[0].couponIndex) == true)
		{
			UIManager.Instance.m_Popup.OpenOneBtnPopup(Locale.Get("-221"), null);
			return;
		}

		foreach(CouponInfo info in infos)
		{
			SendLocalMessage(GameData.eLocalMessageType.couponReward, info.itemID, info.amount);
		}
		
		m_listHasAlreadyReceivedCoupon.Add(infos[0].couponIndex);
		UIManager.Instance.m_Popup.OpenOneBtnPopup(Locale.Get("MsgGetCouponItem"), null);
	}

	/// <summary>
	/// Mini-game counters kept only as encrypted strings through the singleton's AES helpers; each
	/// property decrypts on read and re-encrypts on write, so an unset counter reads as 0.
	/// </summary>
	public class MiniGameInfo
	{
		public int rewardType = 1;
		
		string NowTouchCount;
		public int nowTouchCount
		{
			get
			{
				return PlayerInfo.Instance.GetEncryptionValue(NowTouchCount);
			}
			set
			{
				NowTouchCount = PlayerInfo.Instance.SetEncryptionValue(value);
			}
		}
		
		string TodayCumulativeTouchCount;
		public int todayCumulativeTouchCount
		{
			get
			{
				return PlayerInfo.Instance.GetEncryptionValue(TodayCumulativeTouchCount);
			}
			set
			{
				TodayCumulativeTouchCount = PlayerInfo.Instance.SetEncryptionValue(value);
			}
		}
		
		string CumulativeTouchCount;
		public int cumulativeTouchCount
		{
			get
			{
				return PlayerInfo.Instance.GetEncryptionValue(CumulativeTouchCount);
			}
			set
			{
				CumulativeTouchCount = PlayerInfo.Instance.SetEncryptionValue(value);
			}
		}
		
		public int AdState;
	}

}
