/*
 * Keeps the logged-in player's state in static fields and derives prices, remaining daily uses and
 * combat figures from it. Server messages fill that state: RcvMsg_002_001 and SetBaseInfo load a
 * full snapshot, and RcvMsg_001_100 replaces one part at a time, picked by a leading kind byte.
 * Most getters combine that state with static configuration rows such as Base_Main and Vip_Main
 * and with the server-kept counters and bit flags in Flag. Purchase helpers only send a request
 * through NetManage, and the new state arrives later as another message. The nested Record_*
 * classes hold before/after values captured during updates, and their show methods print the
 * differences as coloured log lines.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using CGEngine.Memory;
using DataType;

using Color = UnityEngine.Color;

/// <summary>
/// The instance side, reached through Init, carries account, connection, serial and clock-offset
/// values. The static side is read directly as PlayerData.X by the rest of the game.
/// </summary>
public class PlayerData: IMobileNetInfo {
    /// <summary>
    /// Shared instance, created lazily by Init. RcvMsg_002_001 dereferences it to log ServerTime,
    /// so Init must have been called before that message is handled.
    /// </summary>
    private static PlayerData s_Instance = null;

    /// <summary>
    /// 向服务器请求一个账号的标识数据
    /// </summary>
    private int _GUID = 0;
    private int _ProtoSerial = 0;
    private double _ServerTime = 0;

    /// <summary>
    /// Copied from SystemFile once, when the shared instance is built. Setting PassWord later
    /// changes only this field, while Account reads and writes SystemFile directly.
    /// </summary>
    private string _PassWord = SystemFile.Password;
    private string _Token = string.Empty;
    private string _ip = "203.0.113.10";
    private int _port = 6060;

    /// <summary>
    /// Lazy singleton accessor. The first call constructs the instance, and later calls return that
    /// same object, so any field changes made through it persist.
    /// </summary>
    public static PlayerData Init() {
        if(s_Instance == null) { s_Instance = new PlayerData(); }
        return s_Instance;
    }

    /// <summary>
    /// Passes through to SystemFile on both get and set, so the stored account and this property
    /// cannot drift apart.
    /// </summary>
    public string Account {
        get { return SystemFile.Account; }
        set { SystemFile.Account = value; }
    }
    public string PassWord {
        get { return _PassWord; }
        set { _PassWord = value; }
    }

    public int GUID {
        get { return _GUID; }
        set { _GUID = value; }
    }
    public string Token {
        get { return _Token; }
        set { _Token = value; }
    }
    public int ProtoSerial {
        get { return _ProtoSerial; }
        set { _ProtoSerial = value; }
    }

    public string IP {
        get { return _ip; }
        set { _ip = value; }
    }
    public int PORT {
        get { return _port; }
        set { _port = value; }
    }

    /// <summary>
    /// 此处时间应被用于计算游戏规则相关的游胜时间
    /// 讲游戏内对时间的一些修改量添加到系统当前时间中
    /// </summary>
    public DateTime ServerTime {
        // Local clock plus the stored offset, so the result follows the server's clock without a
        // round trip on every read.
        get {
            // Clamped at zero because DateTime rejects negative tick counts. A very large negative
            // offset therefore gives DateTime.MinValue instead of an exception.
            long tempTicks = System.Math.Max((DateTime.Now.Ticks + _timeDiff), 0);
            return new DateTime(tempTicks);
        }
        set {
            // Stores only the difference from the local clock. Example: if the server is 10
            // seconds ahead, _timeDiff becomes 100,000,000 ticks at 100 ns each, and later reads
            // return local time plus 10 s. _timeDiff is static, so every instance shares it.
            _timeDiff = value.Ticks - DateTime.Now.Ticks;
        }
    }
    /// <summary>
    /// The public static fields from here on are overwritten wholesale by SetBaseInfo and by the
    /// matching kind in RcvMsg_001_100. Readers always see the last value pushed by the server.
    /// </summary>
    public static ushort DB_id;    // 角色ID
    public static ushort Lv;       // 角色等级
    public static int Exp;         // 角色经验
    public static byte Gender;     // 角色性别
    public static byte VIP;        // VIP等级
    public static byte Occupation; // 角色职业
    public static int GameGold;
    public static int Cash;
    public static int TRealCash;
    public static int Material;
    public static ushort Honor;
    public static ushort Reputation;
    public static int Lucky;
    public static RFlag Flag;
    public static RTimeBufAddS TimeBufAddS;
    public static DateTime MonthCardTime;
    public static DateTime WeekCardTime;
    public static int[] FashionChip;
    /// <summary>
    /// Per-id star levels, filled by SetBaseInfo or by kind 21 of RcvMsg_001_100, which reads
    /// exactly 300 bytes.
    /// </summary>
    private static byte[] _FashionStar = null;
    /// <summary>
    /// The id is 1-based. Id 1 reads element 0, and id 0 gives index -1, which falls into the range
    /// check. Both id 0 and ids past the array return 0.
    /// </summary>
    public static byte FashionStar(byte id) {
        int tInd = id - 1;
        if(tInd < 0 || tInd >= _FashionStar.Length) { return 0; }
        return _FashionStar[tInd];
    }
    public static byte FashionEQ;
    public static DateTime CreateTime;
    public static DateTime TreasureBowlTime;

    public static RTroopS TroopS;

    public static RItemData ItemData;
    public static REquipS EquipS;
    public static RMercenaryS MercenaryS;
    public static DateTime NextFightTime;

    #region 公会相关信息
    public static DateTime JoinBrigadeLimitTime;
    public static int BrigadeID;
    public static int Contribution;
    public static RNet_BrigadeInfoB BrigadeInfo;
    /// <summary>
    /// Row 308 of Base_Main holds both brigade creation cost (N2) and the nickname edit cost (N1,
    /// used by EditNickNeedCash).
    /// </summary>
    public static int CreateBrigadeNeedCash {
        get { return Base_Main.Data(308).N2; }
    }
    /// <summary>
    /// Price falls with the brigade shop discount and rises 20% of the discounted base per earlier
    /// purchase. Example: DiscPer 20 gives buy_ratio 0.8, and with BuyCount 3 the price is 500*0.8
    /// + 500*0.8*3*0.2 = 400 + 240 = 640. With no brigade info it returns 0.
    /// </summary>
    public static int BuyBrigadeShopItemNeed(byte ind) {
        if(BrigadeInfo == null) { return 0; }
        RNetBrigadeShopItem item = BrigadeInfo.Shop.ItemS[ind];
        // The discount percent is looked up in BrigadeShop_Main by the level of the building at
        // index 1 of BuildS.
        byte DiscPer = BrigadeShop_Main.Data(BrigadeInfo.BuildS[1].Lv).N1;
        float buy_ratio = (100 - DiscPer)/100.0f;
        return Mathf.FloorToInt(500*buy_ratio + 500 * buy_ratio * item.BuyCount * 0.2f);
    }
    /// <summary>
    /// Reads daily bit flag 7 from the DayFlagS_Infinity array. That array is separate from
    /// FlagS_Infinity, so the same number means something different there.
    /// </summary>
    public static bool IsBrigadeDonate {
        get { return PlayerData.DayFlagS_Infinity(7); }
    }
    /// <summary>
    /// Linear search of the brigade's skill list by ID. With no brigade, or no match, a freshly
    /// constructed RNetBrigadeSkill is returned instead of null, and BrigadeSkillEffect treats its
    /// ID of 0 as "not found".
    /// </summary>
    public static RNetBrigadeSkill BrigadeSkill(int skill_id) {
        if(BrigadeInfo == null) { return new RNetBrigadeSkill(); }
        for(int i = 0; i < BrigadeInfo.SkillS.Length; ++i) {
            if(BrigadeInfo.SkillS[i].ID == skill_id) { return BrigadeInfo.SkillS[i]; }
        }
        return new RNetBrigadeSkill();
    }
    /// <summary>
    /// Chains two lookups: the brigade's own skill level, then the buff table row for the same
    /// skill id. The level indexes ItemS, so level n reads entry n. A missing skill or a missing
    /// table row yields 0.
    /// </summary>
    public static int BrigadeSkillEffect(int skill_id) {
        RNetBrigadeSkill skill_data = BrigadeSkill(skill_id);
        if(skill_data.ID == 0) { return 0; }
        BrigadeSkill_Buff.RData skill_effect_data = BrigadeSkill_Buff.Data(skill_id);
        if(skill_effect_data.Skill_ID == 0) { return 0; }
        return skill_effect_data.ItemS[skill_data.Lv].N1;
    }
    #endregion
    public static int CreateDay;

    public static string Nick;
    public static DateTime NextEditNickTime;
    public static int EditNickNeedCash { get { return Base_Main.Data(308).N1; } }
    public static string Signature;
    public static byte TitleNo;
    /// <summary>
    /// A title counts as unlocked only if its table row exists (ID not 0) and the permanent bit
    /// flag named by its Flag_I is set.
    /// </summary>
    public static bool TitleIsUnLock(byte no) {
        PlayersTitle_Main.RData tData = PlayersTitle_Main.Data(no);
        if(tData.ID == 0) { return false; }
        return PlayerData.FlagS_Infinity(tData.Flag_I);
    }

    //商业区数据
    public static RShop_Honor Shop_Honor;
    public static RShop_Daily Shop_Daily;
    public static ushort StoreLuck;
    public static RShop_Store Shop_Store;
    /// <summary>
    /// Complete when the mission's daily counter flag (D_Flag_T) has reached the target N1.
    /// Example: target 5 with the counter at 5 returns true, and at 4 returns false.
    /// </summary>
    public static bool DailyMissionIsComp(int mission_id) {
        DailyMission_Main.RData lf_data = DailyMission_Main.Data(mission_id);
        if(PlayerData.DayFlagS_Temporary(lf_data.D_Flag_T) >= lf_data.N1) { return true; }
        return false;
    }

    /// <summary>
    /// Current progress toward the mission target, read from the same daily counter that
    /// DailyMissionIsComp compares.
    /// </summary>
    public static int DailyMissionNowN1(int mission_id) {
        DailyMission_Main.RData lf_data = DailyMission_Main.Data(mission_id);
        return PlayerData.DayFlagS_Temporary(lf_data.D_Flag_T);
    }

    /// <summary>
    /// Reads daily counter 30015 directly, not through a mission row.
    /// </summary>
    public static int DailyMissionCompValue {
        get {
            return PlayerData.DayFlagS_Temporary((ushort)(30000 + 15));
        }

    }

    /// <summary>
    /// Only sends the request with argument 0. No local state changes here, and the result shows up
    /// once the server pushes updated flags.
    /// </summary>
    public static void DailyMission_Sign() {
        NetManage.Init().SendMsg_005_001(null, 0);
    }

    /// <summary>
    /// Same request as DailyMission_Sign, with argument 1.
    /// </summary>
    public static void DailyMission_BrigadeSign() {
        NetManage.Init().SendMsg_005_001(null, 1);
    }

    /// <summary>
    /// True once the mission's daily bit flag D_Flag_I is set. A row with D_Flag_I of 0 returns
    /// false before any bit is read.
    /// </summary>
    public static bool DailyMission_getReward(int id) {
        ushort flagid = DailyMission_Main.Set(id).D_Flag_I;
        if(flagid == 0) { return false; }
        return PlayerData.DayFlagS_Infinity(flagid);
    }

    public static int DailyMission_RewardID(int id) {
        return DailyMission_Main.Set(id).RewardID;
    }

    //成就数据
    public static int[] Achievement_List() {
        // Returns one entry per achievement kind, with kind k stored at index k-1. An entry stays
        // 0 when every reachable achievement of that kind is already flagged.
        int[] id = new int[Achievement_Main.MaxKind];
        for(int kind = 1;kind <= Achievement_Main.MaxKind;++kind) {
            List<Achievement_Main.RData> dic = Achievement_Main.Kind(kind);
            for(int i = 0;i < dic.Count;++i) {
                // Entries within a kind are scanned in list order, and the scan stops at the first
                // entry whose level requirement is above the player's. Example: with Lv 10, a row
                // needing Lv 12 ends the scan even if later rows need less.
                if(dic[i].Lv > 0 && dic[i].Lv > PlayerData.Lv) { break; }
                // The first row whose permanent flag is not yet set becomes the current
                // achievement for this kind.
                if(!PlayerData.FlagS_Infinity(dic[i].Flag_I)) {
                    id[kind - 1] = dic[i].ID;
                    break;
                }
            }
        }
        return id;
    }

    public static int Achievement_RewardID(int id) {
        return Achievement_Main.Data(id).Reward_ID;
    }

    /// <summary>
    /// Claimable when the achievement's temporary counter has reached N1. A row without a counter
    /// flag (Flag_T 0) is never claimable.
    /// </summary>
    public static bool Achievement_CanGetReward(int id) {
        Achievement_Main.RData data = Achievement_Main.Data(id);
        if(data.Flag_T == 0) { return false; }
        int count = PlayerData.FlagS_Temporary(data.Flag_T);
        if(count >= data.N1) { return true; }
        return false;
    }

    /// <summary>
    /// True when the permanent flag marking the reward as taken is set. A row with Flag_I of 0
    /// reports false.
    /// </summary>
    public static bool Achievement_getReward(int id) {
        Achievement_Main.RData data = Achievement_Main.Data(id);
        if(data.Flag_I == 0) { return false; }
        return PlayerData.FlagS_Infinity(data.Flag_I);
    }

    //闪购商城数据
    public static int FlashShop_HonorNeedHonor {
        // Price tier chosen from today's purchase count in daily counter 30014. Count 0 uses N1 of
        // row 306, 1 to 2 uses N2, 3 to 5 uses N3, and anything higher uses N4. Example: a count
        // of 4 selects N3.
        get {
            int count = PlayerData.DayFlagS_Temporary((ushort)(30000 + 14));
            switch(count) {
                case 0: {
                        return Base_Main.Data(306).N1;
                    }
                case 1:
                case 2: {
                        return Base_Main.Data(306).N2;
                    }
                case 3:
                case 4:
                case 5: {
                        return Base_Main.Data(306).N3;
                    }
                default: {
                        return Base_Main.Data(306).N4;
                    }
            }
        }
    }
    /// <summary>
    /// Sends request 100_001 with code 13. The sibling buy helpers below use the same message with
    /// codes 16, 17, 18, 3 and 4.
    /// </summary>
    public static void UseCashBuyGameGold() {
        NetManage.Init().SendMsg_100_001(null, 13);
    }
    /// <summary>
    /// VIP allowance minus today's uses in daily counter 30009 (the DAY_FLAG.CASH_2_GOLD value).
    /// The result is not clamped, so it goes below zero once usage passes the allowance.
    /// </summary>
    public static int FreeUseCashBuyGameGold {
        get {
            return Vip_Main.Data(PlayerData.VIP).BuyGameGold - PlayerData.DayFlagS_Temporary((ushort)(30000 + 9));
        }
    }
    public static int FlashShop_StoreNeedCash {
        get {
            // Daily counter 30010 picks a fixed price step. Example: a count of 7 falls past the
            // "<= 5" step and returns 175, and a count of 21 or more returns 400.
            int count = PlayerData.DayFlagS_Temporary((ushort)(30000 + 10));
            if(count == 0) { return 25; }
            if(count <= 2) { return 50; }
            if(count <= 5) { return 100; }
            if(count <= 9) { return 175; }
            if(count <= 14) { return 250; }
            if(count <= 20) { return 325; }
            return 400;
        }
    }

    //精力值
    public static int ChallengeTime() {
        // Stored bought uses (counter 10003) plus what is left of today's free allowance (row 305
        // N1 minus daily counter 30013), floored at 0. Example: 2 bought, an allowance of 5 and 6
        // used gives 2 + (5 - 6) = 1.
        return Mathf.Max(0, PlayerData.FlagS_Temporary((ushort)(10000 + 3))
                         + (Base_Main.Data(305).N1 - PlayerData.DayFlagS_Temporary((ushort)(30000 + 13))));
    }
    public static void BuyOneChallengeTime() {
        NetManage.Init().SendMsg_100_001(null, 16);
    }
    public static void BuyFiveChallengeTime() {
        NetManage.Init().SendMsg_100_001(null, 17);
    }
    /// <summary>
    /// The only buy helper here that passes a caller-supplied callback; the others pass null.
    /// </summary>
    public static void BuyClearChallengeCoolTime(NetManage.on_message cb) {
        NetManage.Init().SendMsg_100_001(cb, 18);
    }
    public static int BuyOneChallengeTimeNeedCash {
        get {
            return Base_Main.Data(305).N2;
        }
    }
    public static int BuyFiveChallengeTimeNeedCash {
        get {
            return Base_Main.Data(305).N3;
        }
    }
    public static int BuyClearChallengeCoolTimeNeedCash {
        get {
            return Base_Main.Data(305).N4;
        }
    }
    /// <summary>
    /// Maps a reward row onto a reward: N1 becomes Cash, N2 Honor and N3 Reputation.
    /// </summary>
    public static Reward_Challenge SetRewardForChallenge(Base_Main.RData data) {
        return new Reward_Challenge() {
            Cash = data.N1,
            Honor = data.N2,
            Reputation = data.N3,
        };
    }
    /// <summary>
    /// Rank brackets map to Base_Main rows 500 to 521, checked in rising order. Example: rank 15
    /// fails "&lt;= 10" and matches "&lt;= 20", so row 504 is used. Rank 0 or negative gives an
    /// empty reward, and ranks above 300000 use row 521.
    /// </summary>
    public static Reward_Challenge GetRewardForChallenge(int rank) {
        if(rank <= 0) { return new Reward_Challenge(); }
        if(rank == 1) { return SetRewardForChallenge(Base_Main.Data(500)); }
        if(rank == 2) { return SetRewardForChallenge(Base_Main.Data(501)); }
        if(rank == 3) { return SetRewardForChallenge(Base_Main.Data(502)); }
        if(rank <= 10) { return SetRewardForChallenge(Base_Main.Data(503)); }
        if(rank <= 20) { return SetRewardForChallenge(Base_Main.Data(504)); }
        if(rank <= 30) { return SetRewardForChallenge(Base_Main.Data(505)); }
        if(rank <= 40) { return SetRewardForChallenge(Base_Main.Data(506)); }
        if(rank <= 50) { return SetRewardForChallenge(Base_Main.Data(507)); }
        if(rank <= 70) { return SetRewardForChallenge(Base_Main.Data(508)); }
        if(rank <= 100) { return SetRewardForChallenge(Base_Main.Data(509)); }
        if(rank <= 200) { return SetRewardForChallenge(Base_Main.Data(510)); }
        if(rank <= 300) { return SetRewardForChallenge(Base_Main.Data(511)); }
        if(rank <= 400) { return SetRewardForChallenge(Base_Main.Data(512)); }
        if(rank <= 500) { return SetRewardForChallenge(Base_Main.Data(513)); }
        if(rank <= 700) { return SetRewardForChallenge(Base_Main.Data(514)); }
        if(rank <= 1000) { return SetRewardForChallenge(Base_Main.Data(515)); }
        if(rank <= 2000) { return SetRewardForChallenge(Base_Main.Data(516)); }
        if(rank <= 2500) { return SetRewardForChallenge(Base_Main.Data(517)); }
        if(rank <= 3500) { return SetRewardForChallenge(Base_Main.Data(518)); }
        if(rank <= 20000) { return SetRewardForChallenge(Base_Main.Data(519)); }
        if(rank <= 300000) { return SetRewardForChallenge(Base_Main.Data(520)); }
        return SetRewardForChallenge(Base_Main.Data(521));
    }

    //多人副本
    public static RNet_MultiPvpInfo MultiPvpInfo = new RNet_MultiPvpInfo();
    public static int SignUpMultiPvpNeedCash {
        get { return Base_Main.Data(307).N1; }
    }
    public static int KickMultiPvpmemberNeedCash {
        // The price grows linearly with kicks already made. Example: with N2 of 10 and KickCount
        // 2, the next kick costs 10 * 3 = 30.
        get { return Base_Main.Data(307).N2 * (MultiPvpInfo.KickCount + 1); }
    }

    //好友
    public static RNet_FriendS FriendInfo = new RNet_FriendS();
    /// <summary>
    /// Default friend capacity. Nothing in this class changes it.
    /// </summary>
    public static byte FriendMax = 30;

    //系统邮件
    public static List<RNet_Talk> TalkMsg = new List<RNet_Talk>();
    public static List<RNet_SystemMail> MailS = new List<RNet_SystemMail>();

    #region 角色创建时间相关
    /// <summary>
    /// Permanent flag 8. swap_fight prints no stat-change logs until it is set.
    /// </summary>
    public static bool CompCraeteRole { get { return FlagS_Infinity(8); } }
    #endregion

    #region 确认购买限制材料数量
    public static int Enchent_M {
        // Count of inventory item 2010001 held.
        get { return ItemData.HaveItemNum(2010001); }
    }

    #endregion

    //精英英雄训练系统相关
    public static void SetSpirit(RNet_Spirit spirit) {
        Fire_Spi = spirit.Fire_Spi;
        Earth_Spi = spirit.Earth_Spi;
        Wind_Spi = spirit.Wind_Spi;
        Water_Spi = spirit.Water_Spi;

        Fire_Exp = spirit.Fire_Exp;
        Earth_Exp = spirit.Earth_Exp;
        Wind_Exp = spirit.Wind_Exp;
        Water_Exp = spirit.Water_Exp;
    }
    public static byte Fire_Spi;
    public static byte Earth_Spi;
    public static byte Wind_Spi;
    public static byte Water_Spi;

    public static int Fire_Exp;
    public static int Earth_Exp;
    public static int Wind_Exp;
    public static int Water_Exp;

    /// <summary>
    /// The per-day free training allowance for the current VIP level.
    /// </summary>
    public static int MaxFreeSpiritTrainTime() {
        return Vip_Main.Data(PlayerData.VIP).Spirit;
    }
    public static int FreeFreeSpiritTrainTime() {
        // Allowance minus today's uses in daily counter 30007, floored at 0.
        return Mathf.Max(0, MaxFreeSpiritTrainTime() - DayFlagS_Temporary(30007));
    }
    public static int UseCashToSpiritTrainTime() {
        return DayFlagS_Temporary(30008);
    }
    /// <summary>
    /// Price tier from today's paid training count in daily counter 30008. 0 to 2 uses N1 of row
    /// 233, 3 to 6 N2, 7 to 15 N3, and anything else N4. Example: a count of 4 selects N2.
    /// </summary>
    public static int HowMuchCashToSpiritTrain() {
        int c = UseCashToSpiritTrainTime();
        if(c >= 0 && c <= 2) { return Base_Main.Data(233).N1; }
        if(c >= 3 && c <= 6) { return Base_Main.Data(233).N2; }
        if(c >= 7 && c <= 15) { return Base_Main.Data(233).N3; }
        return Base_Main.Data(233).N4;
    }
    public static int SpiritTransformElement1 {
        get {
            return Base_Main.Data(234).N1;
        }
    }
    public static int SpiritTransformElement2 {
        get {
            return Base_Main.Data(234).N2;
        }
    }

    /// <summary>
    /// Base combat record, replaced by SetBaseInfo and by swap_fight(RFight). Every stat property
    /// below reads whichever record is current.
    /// </summary>
    private static RFight Fight;

    public static ushort Str { get { return Fight.Str; } }
    public static ushort Dex { get { return Fight.Dex; } }
    public static ushort Tac { get { return Fight.Tac; } }
    public static ushort Def { get { return Fight.Def; } }
    /// <summary>
    /// These properties scale a base stat by its percent buff: base * (100 + buff) / 100. Example:
    /// MAX_HP 1000 with Buf_AddMax_Hp_P 20 gives 1200.
    /// </summary>
    public static int MAX_HP { get { return Mathf.FloorToInt(Fight.MAX_HP * (100 + Fight.Buf_AddMax_Hp_P) / 100); } }
    public static int MAX_SP { get { return Mathf.FloorToInt(Fight.MAX_SP * (100 + Fight.Buf_AddMax_Sp_P) / 100); } }
    public static int Max_DMG { get { return Mathf.FloorToInt(Fight.Max_DMG * (100 + Fight.Buf_AddDMG_P) / 100); } }
    public static int Mini_DMG { get { return Mathf.FloorToInt(Fight.Mini_DMG * (100 + Fight.Buf_AddDMG_P) / 100); } }
    public static int Armo { get { return Mathf.FloorToInt(Fight.Armo * (100 + Fight.Buf_AddArmo_P) / 100); } }
    public static int Shell_Proof { get { return Mathf.FloorToInt(Fight.Shell_Proof * (100 + Fight.Buf_AddShell_Proof_P) / 100); } }
    public static int Explo_Proof { get { return Mathf.FloorToInt(Fight.Explo_Proof * (100 + Fight.Buf_AddExplo_Proof_P) / 100); } }
    public static int Criticle { get { return Mathf.FloorToInt(Fight.Criticle * (100 + Fight.Buf_AddCriticle_P) / 100); } }
    public static int Hitablity { get { return Mathf.FloorToInt(Fight.Hitablity * (100 + Fight.Buf_AddHitablity_P) / 100); } }
    public static int Dodg { get { return Mathf.FloorToInt(Fight.Dodg * (100 + Fight.Buf_AddDodg_P) / 100); } }
    public static int Tou { get { return Mathf.FloorToInt(Fight.Tou * (100 + Fight.Buf_AddTou_P) / 100); } }
    /// <summary>
    /// Returned as stored, with no buff scaling.
    /// </summary>
    public static int Power { get { return Fight.Power; } }
    ////////////////////////////////////////////技能相关////////////////////////////////////////////
    public static byte SkillNum;
    public static RSkillS SkillS;
    public static REqSkillS[] EqSkillS;
    /// <summary>
    /// Two-step lookup. Position ind in the first equipped skill set gives an index into
    /// SkillS.Skill, and that entry supplies the skill ID.
    /// </summary>
    public static ushort Skill(byte ind) {
        byte a = EqSkillS[0].Ind[ind];
        return SkillS.Skill[a].ID;
    }

    /// <summary>
    /// Free single draws left today: row 223 N1 minus daily counter 30004. Not clamped.
    /// </summary>
    public static int FreeBuyOnSkilBoxTime {
        get {
            return Base_Main.Data(223).N1 - PlayerData.DayFlagS_Temporary((ushort)(30000 + 4));
        }
    }
    /// <summary>
    /// True until permanent flag 7 is set, which lets the UI offer the first-purchase price
    /// FristBuyTenSkillBoxNeedCash (N3) instead of N4.
    /// </summary>
    public static bool IsFristBuyTenSkillBox {
        get {
            return !FlagS_Infinity((ushort)7);
        }
    }
    public static int BuyOneSkillBoxNeedCash {
        get {
            return Base_Main.Data(223).N2;
        }
    }
    public static int BuyTenSkillBoxNeedCash {
        get {
            return Base_Main.Data(223).N4;
        }
    }
    public static int FristBuyTenSkillBoxNeedCash {
        get {
            return Base_Main.Data(223).N3;
        }
    }
    /// <summary>
    /// Book count 5 is a fixed 100. Counts 1 to 4 read N1 to N4 of row 224, and any other count
    /// returns -1 as an invalid marker.
    /// </summary>
    public static int SkillBookLvUPChances(byte booknum) {
        switch(booknum) {
            case 5: { return 100; }
            case 4: { return Base_Main.Data(224).N4; }
            case 3: { return Base_Main.Data(224).N3; }
            case 2: { return Base_Main.Data(224).N2; }
            case 1: { return Base_Main.Data(224).N1; }
            default: { return -1; }
        }
    }
    /// <summary>
    /// Count of inventory item 2024000 held.
    /// </summary>
    public static int SkillSheel {
        get { return PlayerData.ItemData.HaveItemNum(2024000); }
    }
    /// <summary>
    /// Book levels 2 to 5 map to N1 to N4 of row 227. Any other level returns -1.
    /// </summary>
    public static int HowMuchSkillSheelToBook(byte lv) {
        switch(lv) {
            case 2: {
                    return Base_Main.Data(227).N1;
                }
            case 3: {
                    return Base_Main.Data(227).N2;
                }
            case 4: {
                    return Base_Main.Data(227).N3;
                }
            case 5: {
                    return Base_Main.Data(227).N4;
                }
            default: { return -1; }
        }
    }
    /// <summary>
    /// For each skill of the player's occupation, returns the equipment id of that skill's book at
    /// level lv, which is 1-based, so lv 1 reads DataS[0]. An occupation with no skills gives null
    /// rather than an empty array.
    /// </summary>
    public static int[] GetAllOccupationSkillBook(byte lv) {
        List<Skill_Main.RData> tList = Skill_Main.OcupToData(PlayerData.Occupation);
        if(tList.Count == 0) { return null; }
        int[] tRes = new int[tList.Count];
        for(int i = 0; i < tList.Count; ++i) {
            ushort skill_id = tList[i].Id;
            Equip_Main.RSkillIdEQ tIdEQ = Equip_Main.SkillIdToData(skill_id);
            tRes[i] = tIdEQ.DataS[lv - 1].Equip_Id;
        }
        return tRes;
    }
    public static void BuyOneSkillBook() {
        NetManage.Init().SendMsg_100_001(null, 3);
    }
    public static void BuyTenSkillBook() {
        NetManage.Init().SendMsg_100_001(null, 4);
    }
    ////////////////////////////////////////////落石头相关////////////////////////////////////////////
    public static int SpecPve_BuyAttackBossTimeForDay {
        get {
            // Purchases made today (daily counter 30023). Only the price tier uses it.
            return DayFlagS_Temporary((ushort)(30000 + 23));
        }
    }
    public static int SpecPve_BuyAttackBossTime {
        get {
            // Bought attempts still stored (counter 10012), separate from the daily free ones.
            return FlagS_Temporary((ushort)(10000 + 12));
        }
    }
    public static int SpecPve_FreeAttackBossTime {
        get {
            // Fixed three free attempts per day minus today's uses (daily counter 30022). Not
            // clamped here; SpecPve_CanAttackBossTime floors the total.
            return 3 - DayFlagS_Temporary((ushort)(30000 + 22));
        }
    }
    public static int SpecPve_CanAttackBossTime() {
        // Example: 1 bought and 4 free uses today gives 1 + (3 - 4) = 0.
        return Mathf.Max(0, SpecPve_BuyAttackBossTime + SpecPve_FreeAttackBossTime);
    }
    public static int SpecPve_BuyAttackBossTimeNeedCash() {
        // Price step from today's purchase count: 0 costs 30, 1 costs 80, 2 costs 150, 3 costs
        // 250, and 4 or more costs 400.
        int buyTimeBox = SpecPve_BuyAttackBossTimeForDay;
        switch(buyTimeBox) {
            case 0: { return 30; }
            case 1: { return 80; }
            case 2: { return 150; }
            case 3: { return 250; }
            default: { return 400; }
        }
    }
    ////////////////////////////////////////////野外相关////////////////////////////////////////////
    public static byte Area;
    public static byte Mission;
    public static byte NextArea;
    public static byte NextMission;
    /// <summary>
    /// Also raises NeedReflshMap. Kind 14 of RcvMsg_001_100 routes here, but SetBaseInfo sets the
    /// same four fields without raising it.
    /// </summary>
    public static void SetMap(RNet_Map map) {
        Area = map.Area;
        Mission = map.Mission;
        NextArea = map.NextArea;
        NextMission = map.NextMission;
        NeedReflshMap = true;
    }
    public static bool NeedReflshMap;

    public static bool InLastMission() {
        // True when the current position equals the target position, which means there is no
        // further mission to advance to.
        return Area == NextArea && Mission == NextMission;
    }

    public static ushort Location() {
        // Both lookups index the area's mission list by the stored byte. Location uses the current
        // position and Dungeon uses the next one.
        return Map_Mission.Data(Area).Misssion[Mission].ID;
    }
    public static ushort Dungeon() {
        return Map_Mission.Data(NextArea).Misssion[NextMission].ID;
    }
    ////////////////////////////////////////////boss战斗相关////////////////////////////////////////////
    public static int BuyAttackBossTimeForDay {
        get {
            // Purchases today (daily counter 30016). Only BuyAttackBossTimeNeedCash uses it.
            return DayFlagS_Temporary((ushort)(30000 + 16));
        }
    }
    public static int BuyAttackBossTime {
        get {
            return FlagS_Temporary((ushort)(10000 + 2));
        }
    }
    public static int FreeAttackBossTime {
        get {
            // Daily allowance (row 303 N1) minus today's uses (daily counter 30002). Not clamped.
            return Base_Main.Data(303).N1 - PlayerData.DayFlagS_Temporary((ushort)(30000 + 2));
        }
    }
    public static int CanAttackBossTime() {
        // Stored bought attempts (counter 10002) plus free ones, floored at 0.
        return Mathf.Max(0, BuyAttackBossTime + FreeAttackBossTime);
    }
    public static int BuyAttackBossTimeNeedCash() {
        // Stepped price from today's purchases: 0 costs 50, 1 to 2 cost 100, 3 to 5 cost 200, 6 to
        // 9 cost 400, and anything more costs 800. Example: a 4th purchase (count 3) costs 200.
        int buyTimeBox = BuyAttackBossTimeForDay;
        if(buyTimeBox == 0) { return 50; }
        if(buyTimeBox <= 2) { return 100; }
        if(buyTimeBox <= 5) { return 200; }
        if(buyTimeBox <= 9) { return 400; }
        return 800;
    }
    ////////////////////////////////////////////公会副本////////////////////////////////////////////
    public static int BuyBrigadePveTimeForDay {
        get {
            return DayFlagS_Temporary(30000 + 19);
        }
    }
    public static int BuyBrigadePveTime {
        get {
            return FlagS_Temporary(10000 + 9);
        }
    }
    public static int FreeBrigadePveTime {
        get {
            // Fixed three free brigade attempts per day minus today's uses in daily counter 30020.
            return 3 - DayFlagS_Temporary(30000 + 20);
        }
    }
    public static int CanBrigadePveTime() {
        return Mathf.Max(0, BuyBrigadePveTime + FreeBrigadePveTime);
    }
    public static int BuyBrigadePveTimeNeedCash() {
        // Fixed steps up to four purchases, then +200 for each purchase past four. Example: a
        // count of 6 gives 400 + (6 - 4) * 200 = 800.
        int buyTimeBox = BuyBrigadePveTimeForDay;
        if(buyTimeBox == 0) { return 30; }
        if(buyTimeBox <= 1) { return 80; }
        if(buyTimeBox <= 2) { return 150; }
        if(buyTimeBox <= 3) { return 250; }
        if(buyTimeBox <= 4) { return 400; }
        return 400 + (buyTimeBox - 4) * 200;
    }
    public static int UseDoubleBrigadePveAtkNeedCash() {
        // Price from today's double-attack count in daily counter 30021: 0 costs 25, 1 to 2 cost
        // 50, 3 to 5 cost 100, 6 to 9 cost 175, and more costs 250.
        int tmp = DayFlagS_Temporary(30000 + 21);
        if(tmp == 0) { return 25; }
        if(tmp <= 2) { return 50; }
        if(tmp <= 5) { return 100; }
        if(tmp <= 9) { return 175; }
        return 250;
    }
    ////////////////////////////////////////////VIP相关////////////////////////////////////////////
    public static byte AvgFtTime;
    public static byte VictoryRatio;
    public static int AvgExp;
    public static int AvgGameGold;
    /// <summary>
    /// 快速战斗
    /// </summary>
    public static int FastFightTime() {
        // Quick fights used today (daily counter 30001).
        return DayFlagS_Temporary((ushort)(30000 + 1));
    }
    public static int CanFastFightTime() {
        // VIP allowance minus the same counter FastFightTime reads. Not clamped.
        return Vip_Main.Data(PlayerData.VIP).FastFight - PlayerData.DayFlagS_Temporary((ushort)(30000 + 1));
    }
    public static ushort FtTimePerHour {
        get {
            // Whole fights per hour by integer division, with a zero average fight time guarded so
            // no division by zero occurs. Example: AvgFtTime 45 gives 3600 / 45 = 80.
            if(AvgFtTime != 0) return (ushort)(3600 / AvgFtTime);
            else return 0;
        }
    }
    public static byte RewardRatio {
        get {
            // Sum of the time- and event-boosted drop buff and the current map's reward ratio,
            // cast down to a byte.
            float tBufAdd = Buf_AddDropItem_P;
            float tMapAdd = Map_Main.Data(Location()).RewardRatio;
            return (byte)(tBufAdd + tMapAdd);
        }
    }
    public static int ExpPerHour {
        get {
            // Rate = fights/hour * average exp * win percent / 100, scaled by (100 + exp buff) /
            // 100. Example: 80 fights, AvgExp 50, VictoryRatio 90 and a 20% buff give 80*50*90/100
            // = 3600, times 1.2 = 4320.
            float tt = (100 + Buf_AddExp_P) / 100.0f;
            float tt2 = FtTimePerHour * AvgExp * VictoryRatio / 100.0f;
            return (int)(tt2 * tt);
        }
    }
    public static int GameGoldPerHour {
        get {
            // Same formula as ExpPerHour, using average gold and the gold buff.
            float tt = (100 + Buf_AddGameGlod_P) / 100.0f;
            float tt2 = FtTimePerHour * AvgGameGold * VictoryRatio / 100.0f;
            return (int)(tt2 * tt);
        }
    }
    public static int OccupationToMaxDMG {
        get {
            // Each occupation scales a different primary stat by its own row N1 percent: Str with
            // row 100, Dex with 101 and Tac with 102. Example: Str 200 with N1 150 gives 300.
            // Other occupations give 0.
            switch(Occupation) {
                case (byte)game_protocol.I_Occupation.WarChariot:
                    return Mathf.FloorToInt(Fight.Str * Base_Main.Data(100).N1 / 100);
                case (byte)game_protocol.I_Occupation.TankDestroyer:
                    return Mathf.FloorToInt(Fight.Dex * Base_Main.Data(101).N1 / 100);
                case (byte)game_protocol.I_Occupation.SelfPropelledGuns:
                    return Mathf.FloorToInt(Fight.Tac * Base_Main.Data(102).N1 / 100);
                default:
                    return 0;
            }
        }
    }
    public static int OccupationToMiniDMG {
        get {
            // Same mapping as OccupationToMaxDMG, using each row's N2 percent.
            switch(Occupation) {
                case (byte)game_protocol.I_Occupation.WarChariot:
                    return Mathf.FloorToInt(Fight.Str * Base_Main.Data(100).N2 / 100);
                case (byte)game_protocol.I_Occupation.TankDestroyer:
                    return Mathf.FloorToInt(Fight.Dex * Base_Main.Data(101).N2 / 100);
                case (byte)game_protocol.I_Occupation.SelfPropelledGuns:
                    return Mathf.FloorToInt(Fight.Tac * Base_Main.Data(102).N2 / 100);
                default:
                    return 0;
            }
        }
    }
    public static int StrToShell_Proof {
        get {
            // These conversions scale a primary stat by a percent taken from rows 125 and 126.
            // Example: Str 300 with N3 20 gives 60 shell proof.
            return Mathf.FloorToInt(Fight.Str * Base_Main.Data(125).N3 / 100);
        }
    }
    public static int StrToHitablity {
        get {
            return Mathf.FloorToInt(Fight.Str * Base_Main.Data(126).N2 / 100);
        }
    }
    public static int DexToCriticle {
        get {
            return Mathf.FloorToInt(Fight.Dex * Base_Main.Data(126).N1 / 100);
        }
    }
    public static int DexToDodg {
        get {
            return Mathf.FloorToInt(Fight.Dex * Base_Main.Data(126).N3 / 100);
        }
    }
    public static int TacToExplo_Proof {
        get {
            return Mathf.FloorToInt(Fight.Tac * Base_Main.Data(125).N4 / 100);
        }
    }
    public static int TacToAddSPPerRound {
        get {
            // Square root truncated to an integer. Example: Tac 50 gives 7.
            return (int)Mathf.Sqrt(Fight.Tac);
        }
    }
    public static int DefToMaxHP {
        get {
            return Mathf.FloorToInt(Fight.Def * Base_Main.Data(125).N1 / 100);
        }
    }
    public static int DefToTou {
        get {
            return Mathf.FloorToInt(Fight.Def * Base_Main.Data(126).N4 / 100);
        }
    }
    public static double ArmoToDmgPer100 {
        get {
            // Reduction percent = defence / (defence + the level's target attack) * 100. Example:
            // Armo 300 against TarAtk 700 gives 30. Uses the unbuffed Fight value.
            double tKey1 = Fight.Armo;
            double tKey2 = (Fight.Armo + Char_Grow.Data(Lv).TarAtk);
            return tKey1 / tKey2 * 100;
        }
    }
    public static double Shell_ProofToAtkDmgPer100 {
        get {
            double tKey1 = Fight.Shell_Proof;
            double tKey2 = (Fight.Shell_Proof + Char_Grow.Data(Lv).TarAtk);
            return tKey1 / tKey2 * 100;
        }
    }
    public static double Explo_ProofToSkillDmgPer100 {
        get {
            double tKey1 = Fight.Explo_Proof;
            double tKey2 = (Fight.Explo_Proof + Char_Grow.Data(Lv).TarAtk);
            return tKey1 / tKey2 * 100;
        }
    }
    public static double CriToAtkCriPer100 {
        get {
            double tKey1 = Fight.Criticle;
            // The denominator grows with level times the level's TarTou. Example: Criticle 200, Lv
            // 10 and TarTou 30 give 200 / 500 * 100 = 40.
            double tKey2 = (Fight.Criticle + Lv * Char_Grow.Data(Lv).TarTou);
            return tKey1 / tKey2 * 100;
        }
    }
    public static double CriToSkillCriPer100 {
        get {
            // Skill crit chance is defined as half of the attack crit chance.
            return (CriToAtkCriPer100 * 0.5);
        }
    }
    public static double CriToDmgPer100 {
        get {
            // Base crit damage percent from row 105 N2 plus the crit damage buff.
            return (Base_Main.Data(105).N2
                     + Fight.Buf_AddCriDMG_P);
        }
    }

    public static int Buf_AddExp_P {
        get {
            // Starts from the combat record's buff and adds two boosts on top: timed buffs of kind
            // 1 that are currently active, and server events with ID 1.
            int result = Fight.Buf_AddExp_P;
            for(int i = 0; i < TimeBufAddS.DataS.Length; ++i) {
                if(TimeBufAddS.DataS[i].Kind != 1) { continue; }
                // The active window is half-open: start inclusive, expiry exclusive. It is
                // measured against the local clock, not ServerTime.
                if(DateTime.Now < TimeBufAddS.DataS[i].StartDate
                    || DateTime.Now >= TimeBufAddS.DataS[i].ExpireDate) {
                    continue;
                }
                result += TimeBufAddS.DataS[i].Value;
            }
            // Event list held by NetManage. It may be null before any event data arrives, in which
            // case only the timed buffs count.
            var activeS = NetManage.Init()._001_103_d;
            if(activeS != null) {
                for(int i = 0; i < activeS.Length; ++i) {
                    if(activeS[i].ID == 1) {
                        // An event discount factor becomes a percent bonus. Example: Discount 1.5
                        // adds floor(0.5 * 100) = 50.
                        result += Mathf.FloorToInt((float)(activeS[i].Discount - 1) * 100);
                    }
                }
            }
            return result;
        }
    }
    public static int Buf_AddGameGlod_P {
        get {
            // Same accumulation as Buf_AddExp_P, using timed buff kind 2 and event ID 2.
            int result = Fight.Buf_AddGameGlod_P;
            for(int i = 0; i < TimeBufAddS.DataS.Length; ++i) {
                if(TimeBufAddS.DataS[i].Kind != 2) { continue; }
                if(DateTime.Now < TimeBufAddS.DataS[i].StartDate
                    || DateTime.Now >= TimeBufAddS.DataS[i].ExpireDate) {
                    continue;
                }
                result += TimeBufAddS.DataS[i].Value;
            }
            var activeS = NetManage.Init()._001_103_d;
            if(activeS != null) {
                for(int i = 0; i < activeS.Length; ++i) {
                    if(activeS[i].ID == 2) {
                        result += Mathf.FloorToInt((float)(activeS[i].Discount - 1) * 100);
                    }
                }
            }
            return result;
        }
    }
    public static int Buf_AddDropItem_P {
        get {
            // Same accumulation as Buf_AddExp_P, using timed buff kind 3 and event ID 3.
            int result = Fight.Buf_AddDropItem_P;
            for(int i = 0; i < TimeBufAddS.DataS.Length; ++i) {
                if(TimeBufAddS.DataS[i].Kind != 3) { continue; }
                if(DateTime.Now < TimeBufAddS.DataS[i].StartDate
                    || DateTime.Now >= TimeBufAddS.DataS[i].ExpireDate) {
                    continue;
                }
                result += TimeBufAddS.DataS[i].Value;
            }
            var activeS = NetManage.Init()._001_103_d;
            if(activeS != null) {
                for(int i = 0; i < activeS.Length; ++i) {
                    if(activeS[i].ID == 3) {
                        result += Mathf.FloorToInt((float)(activeS[i].Discount - 1) * 100);
                    }
                }
            }
            return result;
        }
    }

    /// <summary>
    /// 升级需要经验值
    /// </summary>
    public static int LvUpNeedExp {
        get {
            // Exp threshold of the current level minus current exp, floored at 0. Example: a
            // threshold of 5000 with 1200 held gives 3800.
            return Math.Max(Char_Grow.Data(PlayerData.Lv).Exp - PlayerData.Exp, 0);
        }
    }
    /// <summary>
    /// 升级需要几小时
    /// </summary>
    public static float LvUpNeedHour {
        get {
            // The ternary yields a float, so the division is fractional, and a zero rate is
            // replaced by 1 to avoid dividing by zero. Example: 8640 exp needed at 4320 per hour
            // gives 2.0.
            return LvUpNeedExp / (ExpPerHour == 0 ? 1.0f : ExpPerHour);
        }
    }

    public static int FreeReflashMercSkillTime {
        get {
            // Row 401 N1 free refreshes minus today's count in daily counter 30005, the same
            // counter ReflashMercSkillNeedCash reads.
            return Base_Main.Data(401).N1 - PlayerData.DayFlagS_Temporary((ushort)(30000 + 5));
        }
    }

    public static bool MercenaryIsOpen(byte slotInd) {
        // Slot indexes are 0-based, while table keys are 1-based. Example: slot 0 checks row 1's
        // level requirement.
        return PlayerData.Lv >= Mercenary_Main.Data((ushort)(slotInd + 1)).Lv;
    }
    public static bool MercenarySkillIsOpen(byte skillInd) {
        // Unlock levels sit in the columns of row 400, indexed by 1-based column: skill 0 reads
        // N(1).
        return PlayerData.Lv >= Base_Main.Data(400).N((byte)(skillInd + 1));
    }
    public static int ReflashMercSkillNeedCash(byte lockCount) {
        // Uses 1 to 2 are free. After that the price steps by tier and is multiplied by locked
        // skills plus one. Example: count 7 with 2 locks gives 20 * 3 = 60.
        int count = PlayerData.DayFlagS_Temporary((ushort)(30000 + 5));
        if(count <= 2) { return 0; }
        if(count <= 5) { return 10 * (lockCount + 1); }
        if(count <= 10) { return 20 * (lockCount + 1); }
        if(count <= 17) { return 30 * (lockCount + 1); }
        return 40 * (lockCount + 1);
    }
    //机密情报资料
    public static DateTime ConfidentialTime;
    public static Confidential_Main.RData[] GradeDataS(byte grade) {
        return Confidential_Main.GradeDataS(grade);
    }
    public static Dictionary<ushort, RConfi_FristCloseMan> Dict_Confi_FristCloseMan;
    public static int ConfidentialCanUseTime(ushort stage_id) {
        // Each stage has its own daily counter at 30100 + row ID - 1. Example: row ID 5 uses flag
        // 30104.
        ushort tFlagID = (ushort)(30100 + Confidential_Main.Data(stage_id).ID - 1);
        int tUsedTime = PlayerData.DayFlagS_Temporary(tFlagID);
        // VIP allowance minus today's uses for that stage, floored at 0.
        return Mathf.Max(Vip_Main.Data(PlayerData.VIP).Confidential - tUsedTime, 0);
    }
    public static int UseCashForConfidentialTime {
        get {
            return Base_Main.Data(235).N2;
        }
    }
    public static ushort Confidential_LastStage;
    /// <summary>
    /// Walks backward from the last cleared stage along PreStage_ID, counting stages that still
    /// have uses left today. The walk stops at a stage that is not cleared, at a row with no
    /// predecessor, or at a missing row.
    /// </summary>
    public static int StageCanRunConfidentialFastNum() {
        int num = 0;
        Confidential_Main.RData lData = Confidential_Main.Data(PlayerData.Confidential_LastStage);
        if(lData.ID == 0) { return 0; }
        // The cap of 100 steps bounds the walk even if predecessor links form a cycle.
        for(int i = 0; i < 100; ++i) {
            if(!PlayerData.IsCloseConfidential(lData.Stage_ID)) { break; }
            if(PlayerData.ConfidentialCanUseTime(lData.Stage_ID) > 0) { num++; }
            if(lData.PreStage_ID == 0) { break; }
            lData = Confidential_Main.Data(lData.PreStage_ID);
            if(lData.ID == 0) { break; }
        }
        return num;
    }
    public static int UseCashForConfidentialFast {
        get {
            // Price scales with the stage count from StageCanRunConfidentialFastNum. Example: 4
            // stages at N2 30 gives 120.
            return PlayerData.StageCanRunConfidentialFastNum() * Base_Main.Data(236).N2;
        }
    }
    /// <summary>
    /// A stage counts as cleared when its table row ID is at most the last cleared stage's row ID.
    /// Missing rows on either side give false.
    /// </summary>
    public static bool IsCloseConfidential(ushort stage_id) {
        Confidential_Main.RData lData = Confidential_Main.Data(PlayerData.Confidential_LastStage);
        if(lData.ID == 0) { return false; }
        Confidential_Main.RData tData = Confidential_Main.Data(stage_id);
        if(tData.ID == 0) { return false; }
        if(tData.ID > lData.ID) { return false; }
        return true;
    }

    /// <summary>
    /// Four settings indexed by equipment colour, replaced wholesale by SetBaseInfo.
    /// </summary>
    public static RAutoSellEQ[] AutoSellEQ = new RAutoSellEQ[4];
    public static bool IsAutoSellEQ(int itemID, byte color) {
        // Colours past the array end are rejected before indexing, so unknown colours are never
        // auto-sold.
        if(color > AutoSellEQ.Length - 1) { return false; }
        Equip_para.RData tData = Equip_para.Data(itemID);
        if(tData.GID == 0) { return false; }
        // Selected only when that colour's switch is on and the item's level is strictly below the
        // limit. Example: LimitLv 30 sells level 29 but not level 30.
        if(AutoSellEQ[color].Switch && tData.LV < AutoSellEQ[color].LimitLv) {
            return true;
        }
        return false;
    }

    #region 装备相关
    public static int MaxEquipBoxNum {
        get {
            Base_Main.RData lData = Base_Main.Data(300);
            // Base slots plus N2 per purchased expansion (counter 10001), capped at the N4
            // ceiling. Example: N1 50, N2 10 and 3 purchases give 80 when N4 is 100.
            int num = lData.N1 + lData.N2 * FlagS_Temporary((ushort)10001);
            return Math.Min(num, MaxBuyEquipBoxNum);
        }
    }
    public static int MaxBuyEquipBoxNum {
        get {
            Base_Main.RData lData = Base_Main.Data(300);
            return lData.N4;
        }
    }
    public static int EqBoxNum() {
        int num = 0;
        // Counts occupied slots, those with a non-zero Item_ID, in the current equipment box.
        for(int i = 0; i < ItemData.EquipBox.Length; ++i) {
            if(ItemData.EquipBox[i].Item_ID > 0) {
                num++;
            }
        }
        return num;
    }
    public static int EmtyEqBox() {
        // Clamped because the box can hold more items than the computed maximum, for example if
        // the config row changes.
        int num = MaxEquipBoxNum - EqBoxNum();
        return Mathf.Max(num, 0);
    }

    public static int BuyEqBoxNeedCah {
        get {
            Base_Main.RData lData = Base_Main.Data(300);
            return lData.N3;
        }
    }
    public static int BuyEqBoxNumPer {
        get {
            Base_Main.RData lData = Base_Main.Data(300);
            return lData.N2;
        }
    }
    #endregion

    public static RItemOrEQ[] CustomItemS;
    public static int[] BlackMarketItemS;

    public static int MakeCustomItemNeedMaterial(byte kind) {
        // Base cost is column kind+1 of row 210. The two checks below replace it for equipment
        // entries (Kind 2) of special quality.
        int result = Base_Main.Data(210).N((byte)(kind + 1));
        if(CustomItemS[kind].Kind == 2) {
            if(kind == 0 && CustomItemS[kind].EQ.Color == (byte)game_protocol.I_Color.purple) {
                result = Base_Main.Data(211).N1;
            }
            // In slot 1, elite equipment uses row 211 N2 instead.
            if(kind == 1 && CustomItemS[kind].EQ.Elit_Kind > 0) {
                result = Base_Main.Data(211).N2;
            }
        }
        // A cost of 0 means unconfigured and is reported as -1.
        return (result != 0) ? result : -1;
    }
    public static int FreeReflashCustomItemTime {
        get {
            // Row 212 N2 free refreshes minus today's count in daily counter 30003, floored at 0.
            return Mathf.Max(0, Base_Main.Data(212).N2 - PlayerData.DayFlagS_Temporary((ushort)(30000 + 3)));
        }
    }
    public static int ReflashCustomItemNeedCash {
        get {
            // Grows with paid refreshes today (daily counter 30006). Example: N3 20 after 2
            // refreshes gives 20 * 3 = 60.
            return Base_Main.Data(212).N3 * (PlayerData.DayFlagS_Temporary((ushort)(30000 + 6)) + 1);
        }
    }
    public static int BlackMarketNeedReputation(byte kind) {
        // Kind 0 uses N1 (reputation) and N2 (material) of row 214, and kind 1 uses N3 and N4.
        // Other kinds give -1.
        switch(kind) {
            case 0: { return Base_Main.Data(214).N1; }
            case 1: { return Base_Main.Data(214).N3; }
            default: { return -1; }
        }
    }
    public static int BlackMarketNeedMaterial(byte kind) {
        switch(kind) {
            case 0: { return Base_Main.Data(214).N2; }
            case 1: { return Base_Main.Data(214).N4; }
            default: { return -1; }
        }
    }

    #region 装备强化相关
    public static int Enchent_NeedGameGold(REquip eq) {
        // Gold for the next level is the material count times the per-unit price in row 201 N1. A
        // -1 material result carries through as a negative price.
        return Enchent_NeedEnchent_M(eq) * Base_Main.Data(201).N1;
    }
    public static int Enchent_NeedEnchent_M(REquip eq) {
        // Targets the level after the current one.
        return Enchent_NeedEnchent_M(eq.Item_ID, (byte)(eq.Enchent + 1), eq.Color);
    }
    public static int Enchent_NeedEnchent_M(int eqid, byte enchentLv, byte color) {
        Enchent_Grow.RData Enchent_GrowData = Enchent_Grow.Data(enchentLv);
        Enchent_Cost.RData Enchent_CostData = Enchent_Cost.Data(eqid);
        if(Enchent_GrowData.Enchent_LV == 0) { return -1; }
        if(Enchent_CostData.GID == 0) { return -1; }
        // Level cost times the colour's class factor, times 0.1, rounded up. Example: ELV_cost 12
        // with class 15 gives ceil(18.0) = 18. A missing level row or cost row gives -1.
        return Mathf.CeilToInt((float)(Enchent_GrowData.ELV_cost
                                       * Enchent_CostData.Class_[color]
                                       * 0.1));
    }
    /// <summary>
    /// Total material spent so far, summed level by level. Example: Enchent 3 adds the costs of
    /// levels 1, 2 and 3.
    /// </summary>
    public static int Enchent_UsedEnchent_M(REquip eq) {
        int result = 0;
        for(byte i = 1; i <= eq.Enchent; ++i) {
            result += Enchent_NeedEnchent_M(eq.Item_ID, i, eq.Color);
        }
        return result;
    }
    /// <summary>
    /// Main attribute percent gained at the next enchant level. Past the last table level it
    /// returns -1.
    /// </summary>
    public static int NextEnchent_MainAttrPer100(REquip eq) {
        Enchent_Grow.RData enchentData = Enchent_Grow.Data((byte)(eq.Enchent + 1));
        if(enchentData.Enchent_LV == 0) { return -1; }
        return enchentData.Class_[eq.Color];
    }
    #endregion

    /// <summary>
    /// Exchanges the two entries, then swaps Ind back so each position keeps its own index while
    /// the contents trade places.
    /// </summary>
    public static void SwapEquip(ref REquip src, ref REquip dest) {
        REquip ttt = src;
        src = dest;
        dest = ttt;

        ushort ttt2 = src.Ind;
        src.Ind = dest.Ind;
        dest.Ind = ttt2;
    }
    public static int EqAdjustNeedGameGold(REquip eq) {
        Equip_para.RData p_data = Equip_para.Data(eq.Item_ID);
        if(p_data.GID == 0) { return -1; }
        // Level is grouped in steps of five by integer division. Example: level 23 gives (1 + 4) *
        // 2500 = 12500.
        return (1 + p_data.LV / 5) * 2500;
    }
    public static bool SpecEqAdjustNeedAsk = true;
    public static int SpecEqAdjustNeedCash(REquip eq, int lockind) {
        Base_Main.RData lData = Base_Main.Data(204);
        if(lData.ID == 0) { return -1; }
        // Base plus a step per previous adjustment, capped at N4. Example: N2 10, N3 5 and 4
        // adjustments give 30, unless N4 is lower. A missing row or a zero result gives -1.
        int needCash = lData.N2 + eq.AdjustTime * lData.N3;
        needCash = Mathf.Min(needCash, lData.N4);
        return (needCash != 0) ? needCash : -1;
    }
    public static int ElitChangeNeedGameGold(REquip srcEq, REquip destEq) {
        byte srcEqLv = Equip_para.Data(srcEq.Item_ID).LV;
        byte destEqLv = Equip_para.Data(destEq.Item_ID).LV;
        int srcEqElit_Star = srcEq.Elit_Star;

        // Unknown equipment on either side costs 0, and moving to a lower-level item costs a flat
        // 10000.
        if(srcEqLv == 0 || destEqLv == 0) { return 0; }
        if(destEqLv < srcEqLv) { return 10000; }
        int tdestpower = destEqLv * 10 * (destEqLv * 10);
        int tsrcpower = srcEqLv * 10 * (srcEqLv * 10);
        int sp333 = srcEqElit_Star * srcEqElit_Star;
        // The squared level difference is weighted by the star count squared. Example: level 2 to
        // 3 with 2 stars gives 10000 + (900 - 400) * 4 = 12000.
        return 10000 + (tdestpower - tsrcpower) * sp333;
    }
    public static int ElitStarUpNeedGameGoldPer(int recv_lv, REquip eq) {
        recv_lv *= 10;
        // (10 * level) squared times (stars squared - 1), with that factor floored at 1. Example:
        // level 3 with 2 stars gives 900 * 3 = 2700, and 1 star gives 900 * 1 = 900.
        return recv_lv * recv_lv * Math.Max(((eq.Elit_Star * eq.Elit_Star) - 1), 1);
    }
    /// <summary>
    /// Linear search of the counter list. Id 0 returns -1, and an id that is not listed reads as 0,
    /// so absent counters behave as unused.
    /// </summary>
    public static int FlagS_Temporary(ushort flagid) {
        if(flagid <= 0) { return -1; }
        for(int i = 0; i < PlayerData.Flag.FlagS_Temporary.Length; ++i) {
            if(PlayerData.Flag.FlagS_Temporary[i].EvntID == flagid) {
                return PlayerData.Flag.FlagS_Temporary[i].EvntStatus;
            }
        }
        return 0;
    }
    /// <summary>
    /// Names daily counter 30009, the one FreeUseCashBuyGameGold reads.
    /// </summary>
    public enum DAY_FLAG { CASH_2_GOLD = 30000 + 9 }   // 每日旗標 (同 FreeUseCashBuyGameGold)
    /// <summary>
    /// Same lookup as FlagS_Temporary, over the per-day counter list.
    /// </summary>
    public static int DayFlagS_Temporary(ushort flagid) {
        if(flagid <= 0) { return -1; }
        for(int i = 0; i < PlayerData.Flag.DayFlagS_Temporary.Length; ++i) {
            if(PlayerData.Flag.DayFlagS_Temporary[i].EvntID == flagid) {
                return PlayerData.Flag.DayFlagS_Temporary[i].EvntStatus;
            }
        }
        return 0;
    }
    public static bool DayFlagS_Infinity(ushort flagid) {
        if(flagid <= 0) { return false; }
        // One bit per flag, packed eight to a byte. Example: flag 13 reads byte 1, bit position 5.
        int tInd = (flagid) / 8, tPos = (flagid) % 8;
        return GlobalFunction.GetBitsBoolean(PlayerData.Flag.DayFlagS_Infinity[tInd], (byte)tPos);
    }
    public static bool FlagS_Infinity(ushort flagid) {
        if(flagid <= 0) { return false; }
        // Same packing as DayFlagS_Infinity, over the permanent bit array.
        int tInd = (flagid) / 8, tPos = (flagid) % 8;
        return GlobalFunction.GetBitsBoolean(PlayerData.Flag.FlagS_Infinity[tInd], (byte)tPos);
    }

    public static int Open1stSlotNeedGameGold(REquip Eq) {
        byte eqkind = Equip_Main.Data(Eq.Item_ID).Kind;
        byte eqlv = Equip_para.Data(Eq.Item_ID).LV;
        int kindprices = 0;
        // Equipment kinds 1 to 10 pick their price percent from rows 217 to 219. Unknown kinds
        // keep 0, so the result is 0.
        switch(eqkind) {
            case 1: { kindprices = Base_Main.Data(217).N2; } break;
            case 2: { kindprices = Base_Main.Data(217).N3; } break;
            case 3: { kindprices = Base_Main.Data(217).N4; } break;
            case 4: { kindprices = Base_Main.Data(218).N1; } break;
            case 5: { kindprices = Base_Main.Data(218).N2; } break;
            case 6: { kindprices = Base_Main.Data(218).N3; } break;
            case 7: { kindprices = Base_Main.Data(218).N4; } break;
            case 8: { kindprices = Base_Main.Data(219).N1; } break;
            case 9: { kindprices = Base_Main.Data(219).N2; } break;
            case 10: { kindprices = Base_Main.Data(219).N3; } break;
        }
        // Level times kind percent, divided by 100, times the unit price in row 217 N1. Example:
        // level 20, percent 50 and N1 100 give 10 * 100 = 1000.
        return Mathf.FloorToInt(eqlv * kindprices / 100 * Base_Main.Data(217).N1);
    }
    public static bool IsSlotItem(int ItemID) {
        // An item counts as socketable when its slot table entry has a non-zero level.
        return (Eqslot_Main.IdToData(ItemID).Data.LV == 0) ? (false) : (true);
    }
    /// <summary>
    /// All four conditions must hold: the index is within the opened slots, that slot is empty, the
    /// item is socketable, and no other socket holds a gem of the same Kind.
    /// </summary>
    public static bool CanInsertSlot(REquip Eq, byte SlotInd, int ItemID) {
        //打孔数不足
        if(SlotInd >= Eq.Slot_open) { return false; }
        //有镶嵌
        if(Eq.Slot[SlotInd] != 0) { return false; }
        if(!IsSlotItem(ItemID)) { return false; }
        Eqslot_Main.RIdToData srcidtodata = Eqslot_Main.IdToData(ItemID);
        //检查栏内有无类型相同宝
        for(int i = 0; i < Eq.Slot.Length; ++i) {
            if(Eq.Slot[i] == 0) { continue; }
            Eqslot_Main.RIdToData destidtodata = Eqslot_Main.IdToData(Eq.Slot[i]);
            if(destidtodata.Kind == srcidtodata.Kind) { return false; }
        }
        return true;
    }
    public static int SlotMaxLv {
        get { return Eqslot_Main.MaxLV; }
    }
    /// <summary>
    /// Rejects items that are not socketable, items already at the maximum level, and cases where
    /// gold is short.
    /// </summary>
    public static bool CanSlotLvUp(int Itemid) {
        if(!IsSlotItem(Itemid)) { return false; }
        Eqslot_Main.RIdToData idtodata = Eqslot_Main.IdToData(Itemid);
        if(idtodata.Data.LV == 0) { return false; }
        if(idtodata.Data.LV == SlotMaxLv) { return false; }
        if(GameGold < idtodata.Data.NeedGold) { return false; }
        // Extra materials are checked only when both NeedLv and NeedNum are non-zero. The material
        // id is chosen by the gem's Kind.
        if(idtodata.Data.NeedLv != 0 && idtodata.Data.NeedNum != 0) {
            int idd = idtodata.Data.ItemIdS[idtodata.Kind];
            if(!PlayerData.ItemData.HaveItem(idd, idtodata.Data.NeedNum)) { return false; }
        }
        return true;
    }
    /// <summary>
    /// The leading byte selects which part of the state to replace. Unknown kinds change nothing,
    /// but they still reach the notify call at the end.
    /// </summary>
    public static void RcvMsg_001_100(ByteArrayBuffer msg) {
        byte tKind = msg.ReadByte();
        switch(tKind) {
            case 1: {
                    RNet_Backpack m = new RNet_Backpack();
                    m.Deserialize(msg);
                    ItemData = m.ItemData;
                    break;
                }
            case 2: {
                    RNet_Resources m = new RNet_Resources();
                    m.Deserialize(msg);
                    // Each Record array keeps [0] = before and [1] = after, so a later show call
                    // can print the difference.
                    Record_Resources.GameGold[0] = GameGold;
                    Record_Resources.GameGold[1] = m.GameGold;
                    GameGold = m.GameGold;

                    Record_Resources.Material[0] = Material;
                    Record_Resources.Material[1] = m.Material;
                    Material = m.Material;

                    Record_Resources.Honor[0] = Honor;
                    Record_Resources.Honor[1] = m.Honor;
                    Honor = m.Honor;

                    Record_Resources.Reputation[0] = Reputation;
                    Record_Resources.Reputation[1] = m.Reputation;
                    Reputation = m.Reputation;

                    Record_Resources.Lucky[0] = Lucky;
                    Record_Resources.Lucky[1] = m.Lucky;
                    Lucky = m.Lucky;

                    Record_Resources.Contribution[0] = Contribution;
                    Record_Resources.Contribution[1] = m.Contribution;
                    Contribution = m.Contribution;

                    // Keeps the old and new array references; no copy is made.
                    Record_Resources.Fash_0 = FashionChip;
                    Record_Resources.Fash_1 = m.FashionChip;
                    FashionChip = m.FashionChip;

                    break;
                }
            case 3: {
                    // The old level and exp are captured before the read. A changed level triggers
                    // a message formatted with the new level and a sound.
                    Record_Exp.Lv[0] = Lv;
                    Record_Exp.Exp[0] = Exp;

                    ushort tt = msg.ReadUShort();
                    if(Lv != tt) {
                        Lv = tt;
                        game_global.fast_log(String.Format(
                                game_global._string.UiString("326"),
                                tt), 0f, 1f, 0f);
                        game_global.SoundPlayOneXml("lv_up");
                    }
                    Exp = msg.ReadInt();
                    SkillNum = msg.ReadByte();
                    Record_Exp.Lv[1] = Lv;
                    Record_Exp.Exp[1] = Exp;
                    // Refreshes the tip display if one exists.
                    if(game_global._tip != null) {
                        game_global._tip.update();
                    }

                    break;
                }
            case 4: {
                    RNet_FightStatistics m = new RNet_FightStatistics();
                    m.Deserialize(msg);
                    AvgFtTime = m.AvgFtTime;
                    VictoryRatio = m.VictoryRatio;
                    AvgExp = m.AvgExp;
                    AvgGameGold = m.AvgGameGold;
                    break;
                }
            case 5: {
                    Record_Cash.Cash[0] = Cash;
                    Record_Cash.VIP[0] = VIP;
                    Cash = msg.ReadInt();
                    VIP = msg.ReadByte();
                    TRealCash = msg.ReadInt();
                    MonthCardTime = msg.ReadDateTime();
                    WeekCardTime = msg.ReadDateTime();

                    TreasureBowlTime = msg.ReadDateTime();

                    Record_Cash.Cash[1] = Cash;
                    Record_Cash.VIP[1] = VIP;
                    break;
                }
            case 6: {
                    // Deserialises into the existing Flag object, so Flag must already have been
                    // set, for example by SetBaseInfo.
                    Flag.Deserialize(msg);
                    break;
                }
            case 7: {
                    RNet_CustomItem e = new RNet_CustomItem();
                    e.Deserialize(msg);
                    CustomItemS = e.CustomItemS;
                    break;
                }
            case 8: {
                    RNet_BlackMarkItem e = new RNet_BlackMarkItem();
                    e.Deserialize(msg);
                    BlackMarketItemS = e.BlackMarketItemS;
                    break;
                }
            case 9: {
                    RNet_FightAttr e = new RNet_FightAttr();
                    e.Deserialize(msg);
                    // Prints stat changes against the current record before replacing it.
                    swap_fight(e.Fight);
                    break;
                }
            case 10: {
                    REquipBox m = new REquipBox();
                    m.Deserialize(msg);

                    //新提示数据刷新
                    Record_EquipBox.NewAddList.Clear();
                    for(int i = 0; i < m.EQ.Length; ++i) {
                        // A slot that went from empty to filled is an addition.
                        if(m.EQ[i].Item_ID != 0 && ItemData.EquipBox[i].Item_ID == 0) {
                            Record_EquipBox.NewAddList.Add(m.EQ[i].Clone());
                        }
                    }
                    Record_EquipBox.NewDelList.Clear();
                    for(int i = 0; i < m.EQ.Length; ++i) {
                        // A slot that went from filled to empty is a removal. The old item is
                        // cloned before the box is replaced below.
                        if(m.EQ[i].Item_ID == 0 && ItemData.EquipBox[i].Item_ID != 0) {
                            Record_EquipBox.NewDelList.Add(ItemData.EquipBox[i].Clone());
                        }
                    }

                    ItemData.EquipBox = m.EQ;
                    break;
                }
            case 11: {
                    RItemBox m = new RItemBox();
                    m.Deserialize(msg);

                    //新提示数据刷新
                    Record_ItemBox.NewAddList.Clear();
                    // Like the equipment diff, but stack growth in an occupied slot also counts as
                    // an addition of the difference. Example: Capacity 3 to 5 records a clone with
                    // Capacity 2.
                    for(int i = 0; i < m.Item.Length; ++i) {
                        if(m.Item[i].Item_ID != 0 && ItemData.ItemBox[i].Item_ID == 0) {
                            Record_ItemBox.NewAddList.Add(m.Item[i].Clone());
                        }
                        if(m.Item[i].Item_ID != 0 && ItemData.ItemBox[i].Item_ID != 0
                            && m.Item[i].Capacity > ItemData.ItemBox[i].Capacity) {
                            RItem tadd = m.Item[i].Clone();
                            tadd.Capacity = (ushort)(m.Item[i].Capacity - ItemData.ItemBox[i].Capacity);
                            Record_ItemBox.NewAddList.Add(tadd);
                        }
                    }
                    Record_ItemBox.NewDelList.Clear();
                    for(int i = 0; i < m.Item.Length; ++i) {
                        if(m.Item[i].Item_ID == 0 && ItemData.ItemBox[i].Item_ID != 0) {
                            Record_ItemBox.NewDelList.Add(ItemData.ItemBox[i].Clone());
                        }
                        // Stack shrinkage is recorded as a removal of the difference.
                        if(m.Item[i].Item_ID != 0 && ItemData.ItemBox[i].Item_ID != 0
                            && m.Item[i].Capacity < ItemData.ItemBox[i].Capacity) {
                            RItem tdel = ItemData.ItemBox[i].Clone();
                            tdel.Capacity = (ushort)(ItemData.ItemBox[i].Capacity - m.Item[i].Capacity);
                            Record_ItemBox.NewDelList.Add(tdel);
                        }
                    }

                    ItemData.ItemBox = m.Item;
                    break;
                }
            case 12: {
                    RMercenary m = new RMercenary();
                    m.Deserialize(msg);

                    //计算新旧战力差
                    int oldpower = 0, newpower = 0;
                    // Total power is summed from each equipment piece's Power plus SuperPower,
                    // using the stored mercenary at the same index.
                    for(int i = 0; i < MercenaryS.Mercenary[m.Ind].EquipS.EQ.Length; ++i) {
                        oldpower += MercenaryS.Mercenary[m.Ind].EquipS.EQ[i].Power
                                    + MercenaryS.Mercenary[m.Ind].EquipS.EQ[i].SuperPower();
                    }
                    for(int i = 0; i < m.EquipS.EQ.Length; ++i) {
                        newpower += m.EquipS.EQ[i].Power + m.EquipS.EQ[i].SuperPower();
                    }
                    // Stat-change logs are printed only when that total power differs.
                    if(oldpower != newpower) {
                        swap_soldier(MercenaryS.Mercenary[m.Ind], m);
                    }

                    MercenaryS.Mercenary[m.Ind] = m;
                    break;
                }
            case 13: {
                    RNet_PlayerBaseInfo m = new RNet_PlayerBaseInfo();
                    m.Deserialize(msg);
                    SetBaseInfo(m);
                    break;
                }
            case 14: {
                    RNet_Map m = new RNet_Map();
                    m.Deserialize(msg);
                    SetMap(m);
                    break;
                }
            case 15: {
                    // Before values are captured, SetSpirit applies the update, and then the after
                    // values are taken.
                    Record_SpiExp.Fire_Spi[0] = Fire_Spi;
                    Record_SpiExp.Earth_Spi[0] = Earth_Spi;
                    Record_SpiExp.Wind_Spi[0] = Wind_Spi;
                    Record_SpiExp.Water_Spi[0] = Water_Spi;

                    Record_SpiExp.Fire_Exp[0] = Fire_Exp;
                    Record_SpiExp.Earth_Exp[0] = Earth_Exp;
                    Record_SpiExp.Wind_Exp[0] = Wind_Exp;
                    Record_SpiExp.Water_Exp[0] = Water_Exp;

                    RNet_Spirit m = new RNet_Spirit();
                    m.Deserialize(msg);
                    SetSpirit(m);

                    Record_SpiExp.Fire_Spi[1] = Fire_Spi;
                    Record_SpiExp.Earth_Spi[1] = Earth_Spi;
                    Record_SpiExp.Wind_Spi[1] = Wind_Spi;
                    Record_SpiExp.Water_Spi[1] = Water_Spi;

                    Record_SpiExp.Fire_Exp[1] = Fire_Exp;
                    Record_SpiExp.Earth_Exp[1] = Earth_Exp;
                    Record_SpiExp.Wind_Exp[1] = Wind_Exp;
                    Record_SpiExp.Water_Exp[1] = Water_Exp;
                    break;
                }
            case 16: {
                    // Rebuilt from scratch on every message. A duplicate StageID in one message
                    // makes Dictionary.Add throw.
                    Dict_Confi_FristCloseMan = new Dictionary<ushort, RConfi_FristCloseMan>();
                    for(int len = msg.ReadInt(), i = 0; i < len; ++i) {
                        RConfi_FristCloseMan m = new RConfi_FristCloseMan();
                        m.Deserialize(msg);
                        Dict_Confi_FristCloseMan.Add(m.StageID, m);
                    }
                    break;
                }
            case 17: {
                    SkillS = new RSkillS();
                    SkillS.Deserialize(msg);
                    break;
                }
            case 18:{
                    StoreLuck = msg.ReadUShort();

                    Shop_Store = new RShop_Store();
                    Shop_Store.Deserialize(msg);
                    break;
                }
            case 19: {
                    RNet_PlayerInfo m = new RNet_PlayerInfo();
                    m.Deserialize(msg);
                    Nick = m.Nick;
                    NextEditNickTime = m.NextEditNickTime;
                    Signature = m.Signature;
                    TitleNo = m.TitleNo;

                    break;
                }
            case 20: {
                    TimeBufAddS = new RTimeBufAddS();
                    TimeBufAddS.Deserialize(msg);
                    break;
                }
            case 21: {
                    // Reads a fixed 300 bytes; FashionStar reads this table with 1-based ids.
                    byte[] eqS = new byte[300];
                    for(int i = 0; i < eqS.Length; ++i) {
                        eqS[i] = msg.ReadByte();
                    }
                    _FashionStar = eqS;
                    break;
                }
            case 22: {
                    TroopS = new RTroopS();
                    TroopS.Deserialize(msg);
                    break;
                }
            case 23: {
                    Shop_Daily = new RShop_Daily();
                    Shop_Daily.Deserialize(msg);
                    break;
                }
        }
        // Sent for every kind, including unknown ones.
        UIBase.addComa("notify update " + tKind.ToString(), 0);
    }
    public static void RcvMsg_002_001(ByteArrayBuffer msg) {
        // Uses s_Instance, so Init must have run first.
        Debug.LogFormat("{0:d/M/yyyy HH:mm:ss}", s_Instance.ServerTime);
        RNet_PlayerBaseInfo m = new RNet_PlayerBaseInfo();
        m.Deserialize(msg);
        SetBaseInfo(m);
        // A length-prefixed byte block follows the base info and is stored unparsed.
        int teachdatalen = msg.ReadInt();
        byte[] teachdata = msg.ReadByteS(teachdatalen);
        _teachdata = teachdata;
    }

    public static RNet_OfflineFt tmpOfflineFt;
    /// <summary>
    /// Keeps the latest offline fight record for later use.
    /// </summary>
    public static void RcvMsg_001_105(ByteArrayBuffer msg) {
        RNet_OfflineFt m = new RNet_OfflineFt();
        m.Deserialize(msg);
        tmpOfflineFt = m;
    }

    public static byte FightKind;
    public static ushort[] Enemy;

    /// <summary>
    /// Applies a full base-info snapshot by replacing references and values. Unlike RcvMsg_001_100,
    /// it does not fill the Record_* before/after arrays, so no change logs follow.
    /// </summary>
    public static void SetBaseInfo(RNet_PlayerBaseInfo data) {
        CreateTime = data.CreateTime;
        CreateDay = data.CreateDay;
        Nick = data.Nick;
        NextEditNickTime = data.NextEditNickTime;
        Signature = data.Signature;
        TitleNo = data.TitleNo;
        Lv = data.Lv;
        Exp = data.Exp;
        Gender = data.Gender;
        VIP = data.VIP;
        TRealCash = data.TRealCash;
        GameGold = data.GameGold;
        Occupation = data.Occupation;

        Fire_Spi = data.Fire_Spi;
        Earth_Spi = data.Earth_Spi;
        Wind_Spi = data.Wind_Spi;
        Water_Spi = data.Water_Spi;

        Fire_Exp = data.Fire_Exp;
        Earth_Exp = data.Earth_Exp;
        Wind_Exp = data.Wind_Exp;
        Water_Exp = data.Water_Exp;

        Area = data.Area;
        Mission = data.Mission;
        NextArea = data.NextArea;
        NextMission = data.NextMission;
        SkillS = data.SkillS;
        EqSkillS = data.EqSkillS;
        Material = data.Material;
        Honor = data.Honor;
        Reputation = data.Reputation;
        Lucky = data.Lucky;
        NextFightTime = data.NextFightTime;
        // Replaces the object that every flag query reads.
        Flag = data.Flag;
        SkillNum = data.SkillNum;
        Fight = data.Fight;
        ItemData = data.ItemData;
        EquipS = data.EquipS;

        AvgFtTime = data.AvgFtTime;
        VictoryRatio = data.VictoryRatio;
        AvgExp = data.AvgExp;
        AvgGameGold = data.AvgGameGold;
        AutoSellEQ = data.AutoSellEQ;

        //材料制造
        CustomItemS = data.CustomItemS;
        //黑市数据
        BlackMarketItemS = data.BlackMarketItemS;

        MercenaryS = data.MercenaryS;
        ConfidentialTime = data.ConfidentialTime;
        Confidential_LastStage = data.Confidential_LastStage;

        StoreLuck = data.StoreLuck;
        Shop_Store = data.Shop_Store;
        Shop_Honor = data.Shop_Honor;

        JoinBrigadeLimitTime = data.JoinBrigadeLimitTime;
        BrigadeID = data.BrigadeID;
        Contribution = data.Contribution;

        TimeBufAddS = data.TimeBufAddS;
        MonthCardTime = data.MonthCardTime;
        WeekCardTime = data.WeekCardTime;

        TreasureBowlTime = data.TreasureBowlTime;
        FashionChip = data.FashionChip;

        _FashionStar = data.FashionStar;
        FashionEQ = data.FashionEQ;

        TroopS = data.TroopS;

        Shop_Daily = data.Shop_Daily;
    }
    /// <summary>
    /// Prints nothing when the value is unchanged. Example: 100 to 120 appends "+20" and logs in
    /// green, while 120 to 100 appends "-20" in red.
    /// </summary>
    static void show_change_flog(int lval, int rval, string id) {
        if(lval == rval) { return; }
        string str = game_global._string.Flog(id);
        float r = 0f, g = 0f, b = 0f;
        int v = rval - lval;
        if(v > 0) {
            str += "+" + v.ToString(); g = 1f;
        } else {
            str += v.ToString(); r = 1f;
        }
        game_global.fast_log(str, r, g, b);
    }
    /// <summary>
    /// Skipped until the role-creation flag is set. After that, each attribute that changed is
    /// logged in the same colours as show_change_flog.
    /// </summary>
    public static void swap_fight(RFight l, RFight r) {

        if(!CompCraeteRole) { return; }
        show_change_flog(l.Str, r.Str, "002");
        show_change_flog(l.Dex, r.Dex, "003");
        show_change_flog(l.Tac, r.Tac, "004");
        show_change_flog(l.Def, r.Def, "005");
        show_change_flog(l.MAX_HP, r.MAX_HP, "006");
        show_change_flog(l.MAX_SP, r.MAX_SP, "007");
        show_change_flog(l.Max_DMG, r.Max_DMG, "008");
        show_change_flog(l.Mini_DMG, r.Mini_DMG, "009");
        show_change_flog(l.Armo, r.Armo, "010");
        show_change_flog(l.Shell_Proof, r.Shell_Proof, "011");
        show_change_flog(l.Explo_Proof, r.Explo_Proof, "012");
        show_change_flog(l.Criticle, r.Criticle, "013");
        show_change_flog(l.Hitablity, r.Hitablity, "014");
        show_change_flog(l.Dodg, r.Dodg, "015");
        show_change_flog(l.Tou, r.Tou, "016");
    }

    /// <summary>
    /// The same comparisons for a mercenary, with no role-creation check.
    /// </summary>
    public static void swap_soldier(RMercenary l, RMercenary r) {
        show_change_flog(l.Str, r.Str, "002");
        show_change_flog(l.Dex, r.Dex, "003");
        show_change_flog(l.Tac, r.Tac, "004");
        show_change_flog(l.Def, r.Def, "005");
        show_change_flog(l.MAX_HP, r.MAX_HP, "006");
        show_change_flog(l.MAX_SP, r.MAX_SP, "007");
        show_change_flog(l.Max_DMG, r.Max_DMG, "008");
        show_change_flog(l.Mini_DMG, r.Mini_DMG, "009");
        show_change_flog(l.Armo, r.Armo, "010");
        show_change_flog(l.Shell_Proof, r.Shell_Proof, "011");
        show_change_flog(l.Explo_Proof, r.Explo_Proof, "012");
        show_change_flog(l.Criticle, r.Criticle, "013");
        show_change_flog(l.Hitablity, r.Hitablity, "014");
        show_change_flog(l.Dodg, r.Dodg, "015");
        show_change_flog(l.Tou, r.Tou, "016");
    }

    public static void swap_fight(RFight r) {
        // The comparison must happen before the assignment, since it reads the outgoing Fight.
        swap_fight(Fight, r);
        Fight = r;
    }

    /// <summary>
    /// Filled by kind 10 of RcvMsg_001_100. Each show call prints every entry and then empties its
    /// list, so each change is shown once.
    /// </summary>
    public static class Record_EquipBox {
        public static List<REquip> NewAddList = new List<REquip>();
        public static List<REquip> NewDelList = new List<REquip>();

        public static void showAdd(string fmt) {
            if(NewAddList.Count == 0) { return; }
            for(int i = 0; i < NewAddList.Count; ++i) {
                REquip tEquip = NewAddList[i];
                Equip_Main.RData mData = Equip_Main.Data(tEquip.Item_ID);
                // Each equipment entry is reported with a count of 1.
                string str = string.Format(fmt, mData.Name, 1);
                game_global.fast_log(str, 0f, 1f, 0f);
            }
            NewAddList.Clear();
        }

        public static void showDel(string fmt) {
            if(NewDelList.Count == 0) { return; }
            for(int i = 0; i < NewDelList.Count; ++i) {
                REquip tEquip = NewDelList[i];
                Equip_Main.RData mData = Equip_Main.Data(tEquip.Item_ID);
                string str = string.Format(fmt, mData.Name, 1);
                game_global.fast_log(str, 0f, 1f, 0f);
            }
            NewDelList.Clear();
        }
    }

    /// <summary>
    /// Filled by kind 11. The Capacity of an entry carries the count added or removed.
    /// </summary>
    public static class Record_ItemBox {
        public static List<RItem> NewAddList = new List<RItem>();
        public static List<RItem> NewDelList = new List<RItem>();

        /// <summary>
        /// Uses the default UI format strings 329 and 421.
        /// </summary>
        public static void showAdd() {
            showAdd(game_global._string.UiString("329"));
        }

        public static void showDel() {
            showDel(game_global._string.UiString("421"));
        }

        /// <summary>
        /// Additions print in green; showDel prints removals in red.
        /// </summary>
        public static void showAdd(string fmt) {
            if(NewAddList.Count == 0) { return; }
            for(int i = 0; i < NewAddList.Count; ++i) {
                RItem tEquip = NewAddList[i];
                Equip_Main.RData mData = Equip_Main.Data(tEquip.Item_ID);
                string str = string.Format(fmt, mData.Name, tEquip.Capacity);
                game_global.fast_log(str, 0f, 1f, 0f);
            }
            NewAddList.Clear();
        }

        public static void showDel(string fmt) {
            if(NewDelList.Count == 0) { return; }
            for(int i = 0; i < NewDelList.Count; ++i) {
                RItem tEquip = NewDelList[i];
                Equip_Main.RData mData = Equip_Main.Data(tEquip.Item_ID);
                string str = string.Format(fmt, mData.Name, tEquip.Capacity);
                game_global.fast_log(str, 1f, 0f, 0f);
            }
            NewDelList.Clear();
        }
    }

    /// <summary>
    /// Before/after pairs filled by kind 2 of RcvMsg_001_100.
    /// </summary>
    public static class Record_Resources {
        public static int[] Fash_0;
        public static int[] Fash_1;
        public static int[] GameGold = new int[2];
        public static int[] Material = new int[2];
        public static int[] Honor = new int[2];
        public static int[] Reputation = new int[2];
        public static int[] Lucky = new int[2];
        public static int[] Contribution = new int[2];
        /// <summary>
        /// Compares the first five chip counts. Both arrays must be set and hold at least five
        /// entries. Names come from log strings 200 to 204; decreases use format 224 in red and
        /// increases use 225 in green.
        /// </summary>
        public static void showFash() {
            int[] old_Flag = Fash_0;
            int[] new_Flag = Fash_1;
            for(int i = 0; i < 5; ++i) {
                if(old_Flag[i] == new_Flag[i]) { continue; }
                string str;
                string name = game_global._string.Flog((200 + i).ToString());
                if(old_Flag[i] > new_Flag[i]) {
                    str = game_global._string.Flog("224");
                    str = String.Format(str
                            , name
                            , old_Flag[i] - new_Flag[i]);
                    game_global.fast_log(str, 1f, 0f, 0f);
                } else {
                    str = game_global._string.Flog("225");
                    str = String.Format(str
                            , name
                            , new_Flag[i] - old_Flag[i]);
                    game_global.fast_log(str, 0f, 1f, 0f);
                }
            }
        }
        /// <summary>
        /// Prints the gain or loss with separate format strings. The other show methods in this
        /// class follow the same pattern.
        /// </summary>
        public static void showGameGold() {
            if(GameGold[1] == GameGold[0]) { return; }
            if(GameGold[1] > GameGold[0]) {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("330"),
                                GameGold[1] - GameGold[0]
                            ), 0f, 1f, 0f);
            } else {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("340"),
                                GameGold[0] - GameGold[1]
                            ), 0f, 1f, 0f);
            }
        }
        public static void showMaterial() {
            if(Material[1] == Material[0]) { return; }
            if(Material[1] > Material[0]) {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("331"),
                                Material[1] - Material[0]
                            ), 0f, 1f, 0f);
            } else {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("341"),
                                Material[0] - Material[1]
                            ), 0f, 1f, 0f);
            }
        }
        public static void showHonor() {
            if(Honor[1] == Honor[0]) { return; }
            if(Honor[1] > Honor[0]) {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("332"),
                                Honor[1] - Honor[0]
                            ), 0f, 1f, 0f);
            } else {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("342"),
                                Honor[0] - Honor[1]
                            ), 0f, 1f, 0f);
            }
        }
        public static void showReputation() {
            if(Reputation[1] == Reputation[0]) { return; }
            if(Reputation[1] > Reputation[0]) {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("333"),
                                Reputation[1] - Reputation[0]
                            ), 0f, 1f, 0f);
            } else {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("343"),
                                Reputation[0] - Reputation[1]
                            ), 0f, 1f, 0f);
            }
        }
        public static void showLucky() {
            if(Lucky[1] == Lucky[0]) { return; }
            if(Lucky[1] > Lucky[0]) {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("334"),
                                Lucky[1] - Lucky[0]
                            ), 0f, 1f, 0f);
            } else {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("344"),
                                Lucky[0] - Lucky[1]
                            ), 0f, 1f, 0f);
            }
        }
        public static void showContribution() {
            if(Contribution[1] == Contribution[0]) { return; }
            if(Contribution[1] > Contribution[0]) {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("371"),
                                Contribution[1] - Contribution[0]
                            ), 0f, 1f, 0f);
            } else {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("372"),
                                Contribution[0] - Contribution[1]
                            ), 0f, 1f, 0f);
            }
        }
    }

    /// <summary>
    /// Before/after pairs filled by kind 5.
    /// </summary>
    public static class Record_Cash {
        public static int[] Cash = new int[2];
        public static int[] VIP = new int[2];
        public static void showCash() {
            if(Cash[1] == Cash[0]) { return; }
            if(Cash[1] > Cash[0]) {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("345"),
                                Cash[1] - Cash[0]
                            ), 0f, 1f, 0f);
            } else {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("346"),
                                Cash[0] - Cash[1]
                            ), 0f, 1f, 0f);
            }
        }
    }

    /// <summary>
    /// Before/after level and exp pairs filled by kind 3.
    /// </summary>
    public static class Record_Exp {
        public static int[] Exp = new int[2];
        public static int[] Lv = new int[2];
        public static void showExp() {
            // Level and exp are turned into a cumulative total, so a level-up is counted as one
            // exp difference. Only larger minus smaller is ever computed, so the unsigned
            // subtraction cannot wrap.
            ulong t0 = game_data.total_exp(Lv[0], Exp[0]);
            ulong t1 = game_data.total_exp(Lv[1], Exp[1]);
            if(t0 == t1) { return; }
            if(t1 > t0) {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("349"),
                                t1 - t0
                            ), 0f, 1f, 0f);
            } else {
                game_global.fast_log(
                            String.Format(
                                game_global._string.UiString("350"),
                                t0 - t1
                            ), 0f, 1f, 0f);
            }
        }
    }

    /// <summary>
    /// Before/after level and exp for each of the four elements, filled by kind 15.
    /// </summary>
    public static class Record_SpiExp {
        public static int[] Fire_Spi = new int[2];
        public static int[] Earth_Spi = new int[2];
        public static int[] Wind_Spi = new int[2];
        public static int[] Water_Spi = new int[2];
        public static int[] Fire_Exp = new int[2];
        public static int[] Earth_Exp = new int[2];
        public static int[] Wind_Exp = new int[2];
        public static int[] Water_Exp = new int[2];
        /// <summary>
        /// Cumulative exp at the start of the level from Spirit_Main, plus exp within the level.
        /// </summary>
        static int TolExp(int lv, int exp) {
            return Spirit_Main.Data((ushort)lv).TExp + exp;
        }
        /// <summary>
        /// Each element is compared on its own, and only elements whose totals changed are printed.
        /// </summary>
        public static void showSpi() {
            int t0 = 0, t1 = 0;
            t0 = TolExp(Fire_Spi[0], Fire_Exp[0]);
            t1 = TolExp(Fire_Spi[1], Fire_Exp[1]);
            if(t0 != t1) {
                if(t1 > t0) {
                    game_global.fast_log(
                                String.Format(
                                    game_global._string.UiString("351"),
                                    t1 - t0
                                ), 0f, 1f, 0f);
                } else {
                    game_global.fast_log(
                                String.Format(
                                    game_global._string.UiString("352"),
                                    t0 - t1
                                ), 0f, 1f, 0f);
                }
            }
            t0 = TolExp(Earth_Spi[0], Earth_Exp[0]);
            t1 = TolExp(Earth_Spi[1], Earth_Exp[1]);
            if(t0 != t1) {
                if(t1 > t0) {
                    game_global.fast_log(
                                String.Format(
                                    game_global._string.UiString("353"),
                                    t1 - t0
                                ), 0f, 1f, 0f);
                } else {
                    game_global.fast_log(
                                String.Format(
                                    game_global._string.UiString("354"),
                                    t0 - t1
                                ), 0f, 1f, 0f);
                }
            }
            t0 = TolExp(Wind_Spi[0], Wind_Exp[0]);
            t1 = TolExp(Wind_Spi[1], Wind_Exp[1]);
            if(t0 != t1) {
                if(t1 > t0) {
                    game_global.fast_log(
                                String.Format(
                                    game_global._string.UiString("355"),
                                    t1 - t0
                                ), 0f, 1f, 0f);
                } else {
                    game_global.fast_log(
                                String.Format(
                                    game_global._string.UiString("356"),
                                    t0 - t1
                                ), 0f, 1f, 0f);
                }
            }
            t0 = TolExp(Water_Spi[0], Water_Exp[0]);
            t1 = TolExp(Water_Spi[1], Water_Exp[1]);
            if(t0 != t1) {
                if(t1 > t0) {
                    game_global.fast_log(
                                String.Format(
                                    game_global._string.UiString("357"),
                                    t1 - t0
                                ), 0f, 1f, 0f);
                } else {
                    game_global.fast_log(
                                String.Format(
                                    game_global._string.UiString("358"),
                                    t0 - t1
                                ), 0f, 1f, 0f);
                }
            }
        }
    }
    /// <summary>
    /// Raw block stored by RcvMsg_002_001.
    /// </summary>
    public static byte[] _teachdata;

    /// <summary>
    /// Static offset behind ServerTime, shared by every instance.
    /// </summary>
    static long _timeDiff = 0;

}
