/*
 * Reads every .bytes table in the repository's data folder with that table's own loader, then
 * spot-checks rows through the tables' static lookups. The Tables map ties each file name to a
 * loader. The test first requires the folder's file names and the map's keys to be the same set.
 * Then, for each file, it requires that a copy one byte short throws before the whole file is
 * loaded. The row checks come after the loop because they read what the loaders left behind in the
 * classes' static members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The data bundle (Assets/StreamingAssets/Android/data) read through the tables' own classes, as
// bundle_loader.attach_to_dataManager reads it.
public class DataTablesTests
{
    /// <summary>
    /// The new instance is thrown away. The asserts read rows through static calls such as
    /// Base_Main.Data(300), so Deserialize must leave its rows where those statics can see them.
    /// </summary>
    static void Load<T>(byte[] b) where T : DataType.BaseData, new() { new T().Deserialize(b); }

    /// <summary>
    /// Gifts are read through GiftMgr.Init and LoadFile instead of a BaseData Deserialize, so they
    /// need their own loader. Init runs before LoadFile on every call.
    /// </summary>
    static void LoadGift(byte[] b) { GiftMgr.Init(); GiftMgr.LoadFile(b); }

    // the names and classes of attach_to_dataManager's switch
    static readonly Dictionary<string, Action<byte[]>> Tables = new Dictionary<string, Action<byte[]>>
    {
        { "equip_main", Load<Equip_Main> }, { "buff_main", Load<Buff_Main> }, { "skill_main", Load<Skill_Main> },
        { "map_main", Load<Map_Main> }, { "mob_main", Load<Mob_Main> }, { "map_mob", Load<Map_Mob> },
        { "reward_main", Load<Reward_Main> }, { "char_grow", Load<Char_Grow> }, { "equip_para", Load<Equip_para> },
        { "base_main", Load<Base_Main> }, { "map_mission", Load<Map_Mission> }, { "enchent_grow", Load<Enchent_Grow> },
        { "enchent_cost", Load<Enchent_Cost> }, { "elit_main", Load<Elit_Main> }, { "inherit_cost", Load<Inherit_Cost> },
        { "eqslot_main", Load<Eqslot_Main> }, { "modify_main", Load<Modify_Main> },
        { "mercenary_main", Load<Mercenary_Main> }, { "uihelp_main", Load<UiHelp_Main> },
        { "item_function", Load<Item_function> }, { "spirit_main", Load<Spirit_Main> },
        { "confidential_main", Load<Confidential_Main> }, { "nick_text", Load<Nick_Text> },
        { "shop_honor", Load<Shop_Honor> }, { "dailymission_main", Load<DailyMission_Main> },
        { "achievement_main", Load<Achievement_Main> }, { "missionreward_main", Load<MissionReward_main> },
        { "playerstitle_main", Load<PlayersTitle_Main> }, { "brigade_main", Load<Brigade_Main> },
        { "brigadeshop_main", Load<BrigadeShop_Main> }, { "vip_main", Load<Vip_Main> }, { "teach_item", Load<Teach_Item> },
        { "brigadeskill_main", Load<BrigadeSkill_Main> }, { "brigadeskill_buff", Load<BrigadeSkill_Buff> },
        { "cashflow_main", Load<Cashflow_Main> }, { "gift", LoadGift }, { "weekactive_main", Load<WeekActive_Main> },
        { "treasure_bowl", Load<Treasure_Bowl> }, { "avatar_main", Load<Avatar_Main> }, { "element", Load<Element> },
        { "troop_main", Load<Troop_Main> }, { "troop_grow", Load<Troop_Grow> }, { "pkintegral_main", Load<PKIntegral_Main> },
        { "weekreward", Load<WeekReward> }, { "shop_week", Load<Shop_Week> }, { "shop_daily", Load<Shop_Daily> },
        { "goodactive_main", Load<GoodActive_Main> },
    };

    /// <summary>
    /// Walks up from the test binaries' folder to the first one holding Game.sln, then descends to
    /// the data folder. If no folder above has Game.sln, GetDirectoryName reaches null at the root
    /// and Path.Combine throws.
    /// </summary>
    static string DataDir()
    {
        string d = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(d, "Game.sln")))
            d = Path.GetDirectoryName(d);
        return Path.Combine(d, "Assets", "StreamingAssets", "Android", "data");
    }

    [Fact]
    public void EveryTableReadsItsFileToTheLastByte()
    {
        string[] names = Directory.GetFiles(DataDir(), "*.bytes").Select(Path.GetFileNameWithoutExtension).ToArray();
        // Both sides are sorted, so order does not matter. A new .bytes file without a loader, or
        // a loader without its file, fails here before any table is read.
        Assert.Equal(Tables.Keys.OrderBy(n => n), names.OrderBy(n => n));
        foreach (KeyValuePair<string, Action<byte[]>> t in Tables)
        {
            byte[] b = File.ReadAllBytes(Path.Combine(DataDir(), t.Key + ".bytes"));
            // one byte short fails and the whole file loads: the reader takes exactly the file
            Assert.ThrowsAny<Exception>(() => t.Value(b.Take(b.Length - 1).ToArray()));
            // Loading the full file after the short one means each table's static rows come from a
            // complete read, which the lookups below rely on.
            t.Value(b);
        }

        // rows the start and the main screen look up
        Assert.Equal(100, Base_Main.Data(300).N1);
        Assert.Equal(100, Char_Grow.Data(1).Exp);
        Assert.Equal("1001,1", Equip_Main.Data(1010001).MOB);
        Assert.Equal(5, Equip_para.Data(1020011).LV);
        Assert.Equal(3, Vip_Main.Data(1).FastFight);
        Assert.Equal(101, Map_Mission.Data(1).Misssion[0].ID);
        Assert.Equal(0, Map_Mission.Data(3).Area);
        Assert.Equal("Green Field", Map_Main.Data(101).Name);
        Assert.Equal(1001, Mob_Main.Data(10001).Tank_ID);
        Assert.Equal(15, Mercenary_Main.Data(1).Lv);
        Assert.Equal("Shot", Skill_Main.Data(1000).Name);
        // Exactly one Lv-1 skill for occupation 1; the battle tests expect it to be s1000, "Shot".
        Assert.Equal(1, Skill_Main.OcupToData(1).Count(s => s.Lv == 1));
        Assert.Equal(3, Achievement_Main.MaxKind);
        Assert.Equal(new[] { 1, 2 }, Achievement_Main.Kind(1).Select(a => a.ID));
        Assert.Equal("Gold x1000", MissionReward_main.Data(1).ExplainA);
        Assert.Equal(4, Item_function.Data(2020001).Function1);
        Assert.Equal(4, Modify_Main.Data2(1).EftKind[0]);
        Assert.Equal(15, Modify_Main.Data(3).Lv[4]);
        Assert.Equal("Rookie", PlayersTitle_Main.Data(1).Name);
        Assert.Equal(3, PKIntegral_Main._Datas.Count);
        Assert.Equal(2, GoodActive_Main._DatasList.Count);
        Assert.Equal(50, DailyMission_Main.Set(1).Completion);
        Assert.Equal("Gold x1000", GiftMgr.Data(1).Desc);
        Assert.Equal(15, WeekActive_Main.Data(7).ItemS.Length);
        Assert.Equal("Tap a part to change it.", UiHelp_Main.Data("UI_Equip").Desc);
        string nick = Nick_Text.GetRandomNick();
        // The nick is random, so only its length is checked: between 1 and 8 characters.
        Assert.InRange(nick.Length, 1, 8);
    }
}
