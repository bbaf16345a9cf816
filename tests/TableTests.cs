/*
 * Checks the data tables and the systems built from them. Load boots the host and loads every
 * sheet from CSV, or from JSON when asked, then restores the CSV default. NewHero builds a new
 * player's default hero on top of those tables. The tests read rows through the table accessors,
 * then drive level-up, evolve, transcend, enchant and promote on that hero and check stats and
 * costs against the rows. Further tests compare the CSV and JSON exports row for row, check that
 * missing or empty sheets leave only their own tables unloaded, and check the zlib layout of
 * ZipCompress output.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Checksum;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xunit;

public class TableTests
{
    /// <summary>
    /// The finally resets the JSON flag even when loading throws, so later loads read CSV unless a
    /// test asks otherwise.
    /// </summary>
    static void Load(bool json = false)
    {
        TestHost.Boot();
        GameDefine.IsTableEncodedAsJson = json;
        try { TableInfoManager.Instance.Load(); }
        finally { GameDefine.IsTableEncodedAsJson = false; }
        Assert.True(TableInfoManager.Instance.IsLoaded);
    }

    /// <summary>
    /// Loads the tables, builds the default unit data and marks the player as deserialized before
    /// AdjustNowUnit. The hero is then read from m_NowCharacter.
    /// </summary>
    static CCharacter NewHero()
    {
        Load();
        PlayerInfo info = PlayerInfo.Instance;
        info.MakeDefaultUnitData();
        info.m_bDidAfterDeserialized = true;
        info.AdjustNowUnit();
        return info.m_NowCharacter;
    }

    // Every table answers from its rows.
    [Fact]
    public void TablesAnswerFromTheirRows()
    {
        Load();
        Assert.Equal(1001f, TableInfoManager.m_ConfigTable.GetConfigData("defaultUnitItemId"));
        // An unknown config key reads as 0, so the loop below requires a positive startItem entry
        // for every store item type.
        Assert.Equal(0f, TableInfoManager.m_ConfigTable.GetConfigData("noSuchKey"));
        foreach (StoreItemManager.eItemType t in Enum.GetValues(typeof(StoreItemManager.eItemType)))
            Assert.True(TableInfoManager.m_ConfigTable.GetConfigData("startItem" + t) > 0);

        // Coupon 1001 yields its items in the order 51 then 50, coupon 1003 yields one row, and an
        // unknown coupon yields null rather than an empty list.
        Assert.Equal(new[] { 51, 50 }, TableInfoManager.m_CouponInfoTable.GetCouponInfo(1001).Select(c => c.itemID));
        Assert.Single(TableInfoManager.m_CouponInfoTable.GetCouponInfo(1003));
        Assert.Null(TableInfoManager.m_CouponInfoTable.GetCouponInfo(9));

        Assert.Equal(400, TableInfoManager.m_LevelInfoTable.GetLevelInfo(3).nextExp);
        Assert.True(TableInfoManager.m_RestrictNameTable.IsRestrictNickName("superadmin1"));
        Assert.False(TableInfoManager.m_RestrictNameTable.IsRestrictNickName("puncher"));
        Assert.Equal(8f, TableInfoManager.m_SkillInfoTable.GetSkillInfo(3001, 2).SE_1_Value);
        // A level past the skill's rows and a skill id of 0 both give null.
        Assert.Null(TableInfoManager.m_SkillInfoTable.GetSkillInfo(3001, 9));
        Assert.Null(TableInfoManager.m_SkillInfoTable.GetSkillInfo(0, 1));

        ShopInfoTable shop = TableInfoManager.m_ShopInfoTable;
        Assert.Equal("gem_100", shop.GetShopInfo(0).productID);
        Assert.Equal(2, shop.FindAllinCondition(s => s.productType == "Money").Length);
        Assert.Equal(7, shop.FindinCondition(s => s.productID == "ofdpm").itemID);
        Assert.True(shop.Isofdpm_Exists);
        // The lookup needs both the product id and the index to match a cash row: index 3 for
        // gem_550 and the product "Cash" find nothing.
        Assert.Equal(2, shop.GetCashShopInfo("gem_550", 2).itemID);
        Assert.Null(shop.GetCashShopInfo("gem_550", 3));
        Assert.Null(shop.GetCashShopInfo("Cash", 2));
        // Loading a second time still leaves four cash rows, so a reload replaces the rows rather
        // than adding to them.
        TableInfoManager.Instance.Load();
        Assert.Equal(4, shop.m_CashShopInfo.Count);

        CharacterPriceInfoTable price = TableInfoManager.m_CharacterPriceInfoTable;
        Assert.Equal(new[] { 1001, 1002 }, price.m_CharacterPriceTable.Keys);
        Assert.Equal(new[] { 1, 2 }, price.m_MystiqueSlotLimitTable.Keys);
        Assert.Equal(3, price.m_ArtifactSlotLimitTable[2].limitValue);
        Assert.Equal(new[] { "3001", "3004" }, price.m_MystiqueLimitTable.Keys);

        Assert.True(Localization.Exists("Tutorial_Survival_0_0") && Localization.Exists("~TutorialSkip"));
        // The key's text is formatted with the argument "x".
        Assert.Equal("You declined notifications. (x)", Locale.Get("~DisagreePush", "x"));
        foreach (DailyMissionInfo m in TableInfoManager.m_DailyMissionInfoTable.m_DailyMissionTable)
            Assert.True(Enum.IsDefined(typeof(MissionManager.eMissionType2), m.missionType2), m.missionType2);
    }

    // Stages for the three modes, the weekday groups and their days.
    [Fact]
    public void StagesForEveryMode()
    {
        Load();
        StageInfoTable stages = TableInfoManager.m_StageInfoTable;
        Assert.Equal(3, stages.GetStageInfoList(GameData.eGameMode.Survival, 0).Count);
        Assert.Equal(2, stages.GetStageInfoList(GameData.eGameMode.Adventure, 2)[0].index);
        Assert.Equal(1, stages.GetStageInfoList(GameData.eGameMode.Adventure, 5)[0].isHard);
        Assert.Equal(6, stages.GetStageInfoList(GameData.eGameMode.Adventure, 99)[0].index);
        Assert.Equal(new[] { 2, 3 }, stages.GetStageInfoList(GameData.eGameMode.DailyDungeon, 2).Select(s => s.index));
        Assert.Null(stages.GetStageInfoList(GameData.eGameMode.DailyDungeon, 99));
        Assert.Equal(2, stages.m_dicMatchEnemyToStage[1].Count);

        Assert.True(stages.CheckDayOfWeek(1, DayOfWeek.Monday));
        Assert.False(stages.CheckDayOfWeek(1, DayOfWeek.Tuesday));
        Assert.True(stages.CheckDayOfWeek(3, DayOfWeek.Sunday));
        Assert.Equal("Gold Dungeon", stages.GetWeekDungeonName(2));
        Assert.Null(stages.GetWeekDungeonName(9));

        // Every weighted drop group can be rolled, the last one included.
        StageInfo_n drop = new StageInfo_n { DropGroup1_ID = 11, Group1_Rate = 1, DropGroup2_ID = 12, Group2_Rate = 1, Drop_repeat = 100 };
        Assert.Contains(12, stages.GetDropGroupIdAfterGatcha(drop));
        Assert.Contains(12, stages.GetDropGroupId(drop));
    }

    // A new player's default hero, its skill and its eight equips, stats from the rows.
    [Fact]
    public void NewPlayerGetsTheDefaultHero()
    {
        CCharacter hero = NewHero();
        Assert.Equal(1001, hero.nItemId);
        Assert.Equal(3001, hero.GetSkill(0).nItemId);
        Assert.Equal(1, hero.nSkillCount);
        Assert.Equal(8, hero.nEquipCount);
        Assert.Equal(8, PlayerInfo.Instance.m_mapEquipment.Count);
        Assert.Equal(0.05f, hero.GetEquip((int)GameData.eEquipSlot.Glove).stStat.criDamage);
        Assert.Equal(new[] { 39, 32, 315 }, new[] { hero.stStat.atk, hero.stStat.def, hero.stStat.hp });
        // Compared to 4 decimal places, because the critical damage is a float sum.
        Assert.Equal(1.65f, hero.stStat.criDamage, 4);
    }

    // Level-up, evolve and transcend, each paid for as the rows say.
    [Fact]
    public void HeroLevelsEvolvesAndTranscends()
    {
        CCharacter hero = NewHero();
        PlayerInfo info = PlayerInfo.Instance;
        // 150 exp takes level 1 to level 2 with 50 left over, so level 1 needs 100 exp.
        info.AddExp(150);
        Assert.Equal(2, hero.nLevel);
        Assert.Equal(50, hero.nExp);
        Assert.Equal(44, hero.stStat.atk);

        List<WhatNeedToEvolve> need = hero.m_Info.GetListWhatNeedToEvolve(2);
        Assert.False(info.CheckMaterialCount(need));
        // Four of material 2001 are not enough and five are, and spending leaves 0, so evolving to
        // grade 2 costs exactly five.
        info.AddMeterialItem(2001, 4);
        Assert.False(info.CheckMaterialCount(need));
        info.AddMeterialItem(2001, 1);
        info.CheckToBeAbleToEnchantEquipOrEvolveCharacter();
        Assert.True(hero.canEvolve);
        info.DecreaseMaterialCount(need);
        Assert.Equal(0, info.GetMaterial(2001).nCount);

        // Transcending before the top grade has no effect: the value stays 0.
        hero.DoTranscend();
        Assert.Equal(0, hero.nTranscendenceValue);
        hero.DoEvolve();
        hero.CalcualteStat();
        Assert.Equal(2, hero.nSkillCount);
        Assert.Equal(new[] { 48, 40 }, new[] { hero.stStat.atk, hero.stStat.def });

        // Evolving to the top grade, then transcending and evolving once more, gives grade 5 with
        // six skills.
        while (!hero.isMaxGraded)
            hero.DoEvolve();
        hero.DoTranscend();
        hero.DoEvolve();
        hero.CalcualteStat();
        Assert.True(hero.isTranscendenced);
        Assert.Equal(5, hero.nGrade);
        Assert.Equal(6, hero.nSkillCount);
        Assert.Equal(99, hero.stStat.atk);

        // A hero with empty equip slots levels up on its own stats.
        CCharacter bare = new CCharacter(new Packet.ServerCharacter(99, 1001));
        bare.DoLevelUp();
        Assert.Equal(25, bare.stStat.atk);
    }

    // Equip enchant to the cap, then promote; skill enchant.
    [Fact]
    public void EquipAndSkillEnchant()
    {
        CCharacter hero = NewHero();
        PlayerInfo info = PlayerInfo.Instance;
        CEquip glove = hero.GetEquip((int)GameData.eEquipSlot.Glove);
        // The glove's skill also gives a money bonus, which counts once however often the glove is rebuilt.
        for (int level = 1; level <= 5; ++level)
        {
            NewSkill row = TableInfoManager.m_SkillInfoTable.GetSkillInfo(3101, level);
            row.SE_2_Kind = 10;
            row.SE_2_Value = 0.1f;
        }
        // The grade 1, level 1 enchant needs one of material 2002, which the player gets only
        // after the first check.
        List<WhatNeedToEnchant> need = glove.m_Info.GetListWhatNeedToEnchant(1, 1);
        Assert.False(info.CheckMaterialCount(need));
        info.AddMeterialItem(2002, 1);
        Assert.True(info.CheckMaterialCount(need));
        glove.DoEnchant();
        Assert.Equal(12, glove.stStat.atk);
        while (!glove.bIsMaxLevel)
            glove.DoEnchant();
        // One more enchant at the cap leaves the level at 10 and the attack at 30.
        glove.DoEnchant();
        Assert.Equal(10, glove.nLevel);
        Assert.Equal(30, glove.stStat.atk);

        Assert.Equal(new[] { 50, 2005 }, glove.m_Info.ListWhatNeedToPromote.FindAll(p => p.grade == 2).Select(p => p.needItemID));
        glove.DoPromote();
        // Promoting pays the grade 2 rows (50 and 2005), raises the grade to 2, resets the level
        // to 0 and sets attack to 20.
        Assert.Equal(new[] { 2, 0, 20 }, new[] { glove.nGrade, glove.nLevel, glove.stStat.atk });
        Assert.Equal(0.1f, glove.stStat.criDamage);
        // The money bonus is 0.1 after all the enchants and the promote, the value set once in the
        // rows above.
        Assert.Equal(0.1f, glove.stOtherStat.moneyBonusPer);

        CSkill skill = hero.GetSkill(0);
        Assert.Equal(500, skill.enchantPrice);
        skill.DoEnchant();
        hero.CalcualteStat();
        Assert.Equal(2, skill.nLevel);
        // The 8 matches SE_1_Value of skill 3001 at level 2, read in TablesAnswerFromTheirRows.
        Assert.Equal(20 + 20 + 5 + 8, hero.stStat.atk);
    }

    // The JSON exports hold the same rows as the CSV ones.
    [Fact]
    public void JsonExportsLoadTheSame()
    {
        Load(true);
        Assert.Equal(6, TableInfoManager.m_StageInfoTable.GetStageInfoList(GameData.eGameMode.Adventure, 99)[0].index);
        // Row types pair by index with the sheet names below; StageInfo_n is listed three times
        // for Stage, Survival and WeekDay.
        Type[] rows = { typeof(AchievementInfo), typeof(AttendRewardInfo), typeof(CharacterPriceInfo), typeof(Config),
            typeof(CouponInfo), typeof(LevelInfo), typeof(MatchEnemyToStageCSV), typeof(NewSkill), typeof(RankRewardInfo),
            typeof(RestrictNameInfo), typeof(ShopInfo), typeof(StageInfo_n), typeof(StageInfo_n), typeof(StageInfo_n),
            typeof(DailyMissionInfo), typeof(ItemInfo), typeof(AbilityInfo), typeof(CharacterSkillInfo),
            typeof(CharacterEquipInfo), typeof(CharacterStatus), typeof(CharacterGradeUpEffect), typeof(NormalAttackInfo),
            typeof(NewEquip), typeof(WhatNeedToEnchant), typeof(WhatNeedToEvolve), typeof(WhatNeedToTranscend), typeof(WhatNeedToPromote) };
        string[] sheets = { "Achievement", "Attend", "CharacterPrice", "Config", "Coupon", "LevelInfo", "MatchEnemyToStage",
            "NewSkill", "Ranking", "RestricName", "Shop", "Stage", "Survival", "WeekDay", "DailyMission", "Item", "Ability",
            "CharacterSkill", "CharacterEquip", "CharacterStatus", "CharacterGradeUpEffect", "NormalAttack", "Equip",
            "WhatNeedToEnchant", "WhatNeedToEvolve", "WhatNeedToTranscend", "WhatNeedToPromote" };
        for (int i = 0; i < sheets.Length; ++i)
        {
            string path = Path.Combine(GameDefine.TableFolder, sheets[i]);
            Type array = rows[i].MakeArrayType();
            // WWWData's generic readers are called by reflection for each row array type.
            // Comparing the two results as serialized JSON checks every field of every row.
            object csv = typeof(WWWData).GetMethod("GetInstance").MakeGenericMethod(array).Invoke(new WWWData(File.ReadAllText(path + ".csv")), null);
            object json = typeof(WWWData).GetMethod("GetInstanceFromJson").MakeGenericMethod(array).Invoke(new WWWData(File.ReadAllText(path + ".json")), null);
            Assert.Equal(JsonConvert.SerializeObject(csv), JsonConvert.SerializeObject(json));
        }
    }

    // A sheet that cannot be read, or an empty export, leaves its table not loaded; the others load.
    [Fact]
    public void MissingOrEmptySheetLeavesItsTableUnloaded()
    {
        TestHost.Boot();
        // A fresh temporary folder holds every table file except Coupon.csv, and the table folder
        // is pointed at it.
        string dir = Path.Combine(Path.GetTempPath(), "tables-" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(GameDefine.TableFolder))
            if (Path.GetFileName(f) != "Coupon.csv")
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        GameDefine.TableFolder = dir;
        TableInfoManager.Instance.Load();
        // The missing sheet makes the whole load report not loaded, yet only Coupon is marked
        // incomplete; Config still loads.
        Assert.False(TableInfoManager.Instance.IsLoaded);
        Assert.False(TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Coupon]);
        Assert.True(TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Config]);

        DataGID.GoogleID[] empty = { DataGID.GoogleID.Config, DataGID.GoogleID.Coupon, DataGID.GoogleID.CharacterPrice,
            DataGID.GoogleID.Shop, DataGID.GoogleID.Stage, DataGID.GoogleID.MatchEnemyToStage, DataGID.GoogleID.RestricName };
        foreach (DataGID.GoogleID sheet in empty)
            File.WriteAllText(Path.Combine(dir, sheet + ".json"), "");
        GameDefine.IsTableEncodedAsJson = true;
        try { TableInfoManager.Instance.Load(); }
        finally { GameDefine.IsTableEncodedAsJson = false; }
        // Each of the first six empty JSON exports leaves its table incomplete, while Survival,
        // which keeps its export, loads.
        Assert.All(empty.Take(6), sheet => Assert.False(TableInfoManager.Instance.m_DicLoadComplete[sheet]));
        Assert.True(TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Survival]);

        // A CSV with a header but no rows also leaves the table incomplete; this load reads CSV
        // again because the flag was reset.
        File.WriteAllText(Path.Combine(dir, "MatchEnemyToStage.csv"), "matchID,enemyID\n");
        TableInfoManager.Instance.Load();
        Assert.False(TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.MatchEnemyToStage]);
        Directory.Delete(dir, true);
    }

    // Compress gives the text's length and its deflated bytes, with nothing after them; Decompress gives the text back.
    [Fact]
    public void CompressedTextEndsWithItsData()
    {
        string text = "punch " + new string('x', 300);
        byte[] packed = ZipCompress.Compress(text);
        // Decompress takes the bytes as Base64 text.
        Assert.Equal(text, ZipCompress.Decompress(Convert.ToBase64String(packed)));
        Adler32 sum = new Adler32();
        sum.Update(Encoding.Default.GetBytes(text));
        // A zlib stream ends with the big-endian Adler-32 of the uncompressed bytes, so matching
        // the last four bytes shows that nothing follows the data.
        Assert.Equal((uint)sum.Value, BinaryPrimitives.ReadUInt32BigEndian(packed.AsSpan(packed.Length - 4)));
    }
}
