/*
 * Models battle participants and runs a scripted, turn-based battle whose every step is recorded
 * as an XML tree of SecurityElement nodes. GameNpc keeps one combatant's stats in a JSONObject,
 * filled from the local player, a network player record, a mercenary, a mob table row or a special
 * record; a mob (nonzero MOBID) reads most combat stats from its table row instead. GameMap picks
 * the map and builds the enemy side, from a vs_side, from recorded XML, or from its own friend or
 * mob target. GameBattle needs _map set, then init_npcs for the left side and init_enemy for the
 * right, then Play, which orders everyone by DEX, starts a Lua state, registers static callbacks
 * that find combatants by numeric GUID through the static _instance, and writes init, battle and
 * clearing sections into _desc. Combatant GUIDs come from one static counter shared by all GameNpc
 * objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using LuaInterface;

/// <summary>
/// Static container; the nested types carry the behaviour, and the only shared state is the static
/// GUID counter in GameNpc and the static fields of GameBattle.
/// </summary>
public static class game_protocol {

    /// <summary>
    /// Equipment slot indexes: GameNpc keeps an Equip array of _MAX (11) entries and addresses it
    /// with these values cast to int, so slot 0 exists without a named member, and InitStarAttr
    /// still visits it.
    /// </summary>
    public enum I_Equip
    {
        Body = 1,
        Gun = 2,
        Shield = 3,
        SideSkirts = 4,
        AttachArmor = 5,
        SmokeControl = 6,
        ChapterMorale = 7,
        ExtinguishingSystem = 8,
        Alidade = 9,
        Track = 10,
        _MAX = 11,
    }

    /// <summary>
    /// _MAX sits one past the highest named colour, the same pattern as I_Equip.
    /// </summary>
    public enum I_Color
    {
        White = 1,
        blue = 2,
        purple = 3,
        orange = 4,
        Artifact = 5,
        _MAX = 6,
    }

    public enum I_Skill
    {
        _MAX = 6,
    }

    /// <summary>
    /// Values match the Occupation number stored in a GameNpc record or read from a mob row;
    /// CreateTank and CreateTankImage treat any value other than the first two like
    /// SelfPropelledGuns when choosing a default body.
    /// </summary>
    public enum I_Occupation
    {
        WarChariot = 1,
        TankDestroyer = 2,
        SelfPropelledGuns = 3,
    }

    /// <summary>
    /// GameNpc.Gender returns the raw stored number rather than this enum; the constructor stores
    /// 0.
    /// </summary>
    public enum I_Gender
    {
        Woman = 0,
        Male = 1,
    }
    
    /// <summary>
    /// One combatant. Every stat lives in the JSON object _j so the whole record can be sent as
    /// text and rebuilt; a builder fills it and then calls Safe, which resets HP and SP to their
    /// maxima and clears buffs. When MOBID is nonzero most getters ignore _j and read the mob table
    /// row _r, so for a mob the meaningful JSON content is mostly its GUID, MOBID and skill list.
    /// </summary>
    public class GameNpc
    {
        /// <summary>
        /// Backing store for all fields; replaced wholesale by the string and TextAsset Apply
        /// overloads, edited in place by the other builders.
        /// </summary>
        private JSONObject _j;
        
        /// <summary>
        /// Active buffs as SecurityElement nodes with id, round, skill ("id,level") and, when
        /// known, s_user attributes; Safe empties it, AddBuff and BuffNext maintain it during a
        /// battle.
        /// </summary>
        public List<SecurityElement> _buff;

        /// <summary>
        /// Set by the freeze update from a Lua result and cleared at the start of this combatant's
        /// own attack; if true after its start and buff scripts, the attack is skipped.
        /// </summary>
        public bool _isFreeze;
        public int _isBoss;
        
        /// <summary>
        /// Pending stat overrides; the list given to Apply_Vsc is kept as that same list object and
        /// written into _j at battle init by vsc_npcInit.
        /// </summary>
        public List<vs_com> _vsc;
        /// <summary>
        /// Mob table row; only Apply(int) sets it, and every getter that branches on MobID reads it
        /// when MOBID is nonzero.
        /// </summary>
        private Mob_Main.RData _r;
        
        /// <summary>
        /// Builds a neutral non-mob record: no GUID yet, level 1, zero stats, nick "ace", an Equip
        /// array of empty slots and empty Skill and Learn arrays that the builders append to.
        /// </summary>
        public GameNpc()
        {
            _j = new JSONObject(JSONObject.Type.OBJECT);
            _buff = new List<SecurityElement>();

            // A NULL GUID makes GUID() return an empty string, which Safe takes as the signal to
            // assign a fresh one.
            _j.AddField("GUID",new JSONObject(JSONObject.Type.NULL));

            _j.AddField("FBID",string.Empty);
            _j.AddField("MOBID", 0);
            _j.AddField("GoogleID", string.Empty);

            _j.AddField("EXP", 0);
            _j.AddField("LV", 1);
            _j.AddField("Gender",0);
            _j.AddField("Occupation", 1);
            _j.AddField("Nick", "ace");
            _j.AddField("Fire_Spi", 0);
            _j.AddField("Earth_Spi", 0);
            _j.AddField("Wind_Spi", 0);
            _j.AddField("Water_Spi", 0);
            _j.AddField("STR", 0);
            _j.AddField("DEX", 0);
            _j.AddField("TAC", 0);
            _j.AddField("DEF", 0);
            _j.AddField("Armo", 0);
            _j.AddField("MAX_HP", 0);
            _j.AddField("HP", 0);
            _j.AddField("MAX_SP", 0);
            _j.AddField("SP", 0);
            _j.AddField("MONEY", 0);

            //装备
            JSONObject p;
            p = new JSONObject(JSONObject.Type.ARRAY);
            _j.AddField("Equip", p);
            // One NULL slot per I_Equip value below _MAX, so Equip can index any slot without a
            // range check and later code recognises an empty slot by its NULL type.
            for (int i = 0; i < (int)I_Equip._MAX; i++)
            {
                p.Add(new JSONObject(JSONObject.Type.NULL));
            }

            //技能
            p = new JSONObject(JSONObject.Type.ARRAY);
            _j.AddField("Skill", p);

            //学习技能
            p = new JSONObject(JSONObject.Type.ARRAY);
            _j.AddField("Learn", p);
        }

        /// <summary>
        /// Shared by every GameNpc and only ever incremented, so issued GUIDs keep rising across
        /// battles: the first call yields "1", the next "2". GUIDs stay plain decimal numbers,
        /// which the Lua side relies on because lua_init_a writes them unquoted and the callbacks
        /// read them back with lua_tonumber.
        /// </summary>
        static int _guid = 0;

        /// <summary>
        /// Serialises the record with Nick base64-encoded from its UTF-8 bytes, e.g. "ace" goes out
        /// as "YWNl"; Apply(string) decodes it again. The plain nick is written back afterwards so
        /// _j keeps a readable name. Because Nick() returns the table name for a mob, a mob's _j
        /// leaves this call holding that name.
        /// </summary>
        public string _toString()
        {
            string str_nick = Nick();
            byte[] ss = System.Text.Encoding.UTF8.GetBytes(str_nick);
            string nick_64 = System.Convert.ToBase64String(ss);
            _j["Nick"] = JSONObject.CreateStringObject(nick_64);
            // Must come between the two assignments: the encoded nick exists only long enough to
            // be captured in the output.
            string res = _j.ToString();
            _j["Nick"] = JSONObject.CreateStringObject(str_nick);
            return res;
        }

        /// <summary>
        /// Rebuilds the record from text produced by _toString, decoding the base64 nick; a Nick
        /// that is not valid base64 makes FromBase64String throw. Safe then keeps any GUID present
        /// in the text, restores HP and SP to their maxima and drops buffs, so a recorded combatant
        /// re-enters at full strength.
        /// </summary>
        public void Apply(string json_str)
        {
            _j = new JSONObject(json_str,-2,false,false);
            string nick_64 = Nick();
            byte[] aa = System.Convert.FromBase64String(nick_64);
            string nick_str = System.Text.Encoding.UTF8.GetString(aa);
            _j["Nick"] = JSONObject.CreateStringObject(nick_str);
            Safe();
        }


        /// <summary>
        /// A null list is ignored so an earlier list stays in place.
        /// </summary>
        public void Apply_Vsc(List<vs_com> lp)
        {
            if (lp == null) { return; }
            _vsc = lp;
        }

        /// <summary>
        /// Reads the shape vsc_npcInit writes: an element whose "set" children each carry
        /// attributes naming a field and its integer value, e.g. HP="50" stores 50 in HP. Values go
        /// straight into _j, not through Hp or Sp, so they are not clamped, and a non-integer value
        /// makes int.Parse throw.
        /// </summary>
        public void Apply_Vsc_Update(SecurityElement f)
        {
            if (f == null) { return; }
            ArrayList ps = game_global.XmlGetChilds(f, "set");
            for (int i = 0; i < ps.Count; i++)
            {
                SecurityElement ptr = (SecurityElement)ps[i];
                Hashtable tb = ptr.Attributes;
                foreach (System.Collections.DictionaryEntry dry in tb)
                {
                    string k = (string)dry.Key;
                    string v = (string)dry.Value;
                    _j.SetField(k, int.Parse(v));
                }
            }
        }

        /// <summary>
        /// Writes the stored overrides straight into _j; vs_player.set_hp(50), for example, leaves
        /// HP at 50 without the clamp Hp(int) applies. A key repeated later in the list wins over
        /// its earlier value.
        /// </summary>
        public void Apply_Vsc_Update()
        {
            if (_vsc == null) { return; }
            foreach (vs_com vp in _vsc)
            {
                _j.SetField(vp.key, vp.val);
            }
        }


        /// <summary>
        /// Builds the record from the local PlayerData. attType picks the equipped skill set: 2 and
        /// 3 use set 1, 4 uses set 2, anything else set 0, and a chosen set whose first index is 0
        /// falls back to set 0. Skill, Learn and Equip are appended to or filled slot by slot, so
        /// this expects the fresh arrays of a newly constructed object. Star bonuses need Equip and
        /// SuperLevel filled first, and Safe must run last so HP and SP take the new maxima.
        /// </summary>
        public void ApplyPlayerData(int attType)
        {
            // A new GUID on every call, even when the object already had one.
            _j.SetField("GUID", JSONObject.CreateStringObject(_GUID()));

            _j.SetField("LV", PlayerData.Lv);
            _j.SetField("Nick", JSONObject.CreateStringObject(PlayerData.Nick));
            _j.SetField("Occupation", PlayerData.Occupation);


            _j.SetField("MAX_HP", PlayerData.MAX_HP);
            _j.SetField("MAX_SP", PlayerData.MAX_SP);

            _j.SetField("STR", PlayerData.Str);
            _j.SetField("DEX", PlayerData.Dex);
            _j.SetField("TAC", PlayerData.Tac);
            _j.SetField("DEF", PlayerData.Def);
            _j.SetField("Armo", PlayerData.Armo);

            _j.SetField("Fire_Spi", PlayerData.Fire_Spi);
            _j.SetField("Earth_Spi", PlayerData.Earth_Spi);
            _j.SetField("Wind_Spi", PlayerData.Wind_Spi);
            _j.SetField("Water_Spi", PlayerData.Water_Spi);

            _j.SetField("MONEY", PlayerData.GameGold);
            _j.SetField("EXP", PlayerData.Exp);
            _j.SetField("Max_DMG", PlayerData.Max_DMG);
            _j.SetField("Mini_DMG", PlayerData.Mini_DMG);
            _j.SetField("Hitablity", PlayerData.Hitablity);
            _j.SetField("Shell_Proof", PlayerData.Shell_Proof);
            _j.SetField("Explo_Proof", PlayerData.Explo_Proof);
            _j.SetField("Dodg", PlayerData.Dodg);
            _j.SetField("Critical", PlayerData.Criticle);
            _j.SetField("Tou", PlayerData.Tou);
            _j.SetField("AddSpRound",PlayerData.TacToAddSPPerRound);

            //技能
            JSONObject skillObj = _j.GetField("Skill");
            int idx = 0;
            if (attType == 2)
            {
                idx = 1;
            }
            else if (attType == 3)
            {
                idx = 1;
            }
            else if (attType == 4)
            {
                idx = 2;
            }
            DataType.REqSkillS EqSkillS = PlayerData.EqSkillS[idx];
            // An empty first slot means nothing is equipped in that set.
            if (EqSkillS.Ind[0] == 0)
            {
                EqSkillS = PlayerData.EqSkillS[0];
            }
            // Ind holds indexes into SkillS.Skill, ended by the first 0; e.g. Ind {3,7,0,…} adds
            // the entries of Skill[3] and Skill[7] as "id,level" strings.
            for (int i = 0; i < PlayerData.SkillNum; i++)
            {
                byte ind = EqSkillS.Ind[i];
                if (ind == 0)
                {
                    break;
                }
                DataType.RSkill rs = PlayerData.SkillS.Skill[ind];
                skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},{1}", rs.ID,rs.Lv)));
            }
            // Two plain 1000 entries follow the equipped skills. SkillRound picks entry round mod
            // count, so with two equipped skills the order is A, B, 1000, 1000, then A again at
            // round 4.
            skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1",1000)));
            skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1", 1000)));

            //学习技能
            skillObj = _j.GetField("Learn");
            // Learn lists every owned skill whose table level requirement does not exceed the
            // player's level; TestSkill searches it after Skill, so Lua can ask for the level of a
            // skill that is owned but not equipped.
            for (int i = 0; i < PlayerData.SkillS.Skill.Length; i++)
            {
                string str;
                DataType.RSkill rs = PlayerData.SkillS.Skill[i];
                if (rs.ID == 0) { continue; }
                Skill_Main.RData sv = Skill_Main.Data(rs.ID);
                if (sv.Lv > PlayerData.Lv) { continue; }
                str = string.Format("{0},{1}", rs.ID, rs.Lv);
                skillObj.list.Add(JSONObject.CreateStringObject(str));
            }

            //装备
            skillObj = _j.GetField("Equip");
            // Each valid item lands in the slot game_data.object_Kind gives it; two items of one
            // kind leave the later one in place.
            for (int i = 0; i < PlayerData.EquipS.EQ.Length; i++)
            {
                DataType.REquip e = PlayerData.EquipS.EQ[i];
                if (e.Item_ID == game_data.ITEM_INVALID) { continue; }
                JSONObject p = new JSONObject(JSONObject.Type.OBJECT);
                int idx2 = game_data.object_Kind(e);

                p.SetField("Equip_ID", e.Item_ID);
                p.SetField("Color", e.Color);
                p.SetField("StarLevel", e.Elit_Star);
                p.SetField("StarKind", e.Elit_Kind);

                p.SetField("Enchent", e.Enchent);
                p.SetField("STR", e.Sub_Para[0]);
                p.SetField("DEX", e.Sub_Para[1]);
                p.SetField("TAC", e.Sub_Para[2]);
                p.SetField("DEF", e.Sub_Para[3]);

                skillObj[idx2] = p;
            }

            // StarVal starts empty here and InitStarAttr then InitSpiAttr fill it; both depend on
            // SuperLevel and the Equip slots written above.
            _j.SetField("SuperLevel", game_data.SuperLevel(PlayerData.EquipS.EQ));
            _j.SetField("StarVal", new JSONObject(JSONObject.Type.OBJECT));

            InitStarAttr();
            InitSpiAttr();
            Safe();
        }


        /// <summary>
        /// Same construction as ApplyPlayerData but from a network player record, which also
        /// supplies Fashion for CreateTank and Tank_IDskin. skillType indexes EqSkillS directly
        /// (default 2) with the same fallback to set 0 when the chosen set is empty.
        /// </summary>
        public void Apply(RNet_PlayerBaseInfo _data,int skillType=2)
        {
            _j.SetField("GUID", JSONObject.CreateStringObject(_GUID()));

            _j.SetField("LV", _data.Lv);
            _j.SetField("Nick", JSONObject.CreateStringObject(_data.Nick));
            _j.SetField("Occupation", _data.Occupation);
            _j.SetField("Fashion", _data.FashionEQ);


            _j.SetField("MAX_HP",_data.Fight.MAX_HP);
            _j.SetField("MAX_SP",_data.Fight.MAX_SP);

            _j.SetField("STR",_data.Fight.Str);
            _j.SetField("DEX",_data.Fight.Dex);
            _j.SetField("TAC",_data.Fight.Tac);
            _j.SetField("DEF",_data.Fight.Def);
            
            _j.SetField("Max_DMG",_data.Fight.Max_DMG);
            _j.SetField("Mini_DMG",_data.Fight.Mini_DMG);
            _j.SetField("Hitablity",_data.Fight.Hitablity);
            _j.SetField("Armo",_data.Fight.Armo);

            _j.SetField("Fire_Spi",_data.Fire_Spi);
            _j.SetField("Earth_Spi",_data.Earth_Spi);
            _j.SetField("Wind_Spi",_data.Wind_Spi);
            _j.SetField("Water_Spi",_data.Water_Spi);

            _j.SetField("MONEY",_data.GameGold);
            _j.SetField("EXP", _data.Exp);

            _j.SetField("Shell_Proof", _data.Fight.Shell_Proof);
            _j.SetField("Explo_Proof", _data.Fight.Explo_Proof);
            _j.SetField("Dodg", _data.Fight.Dodg);
            _j.SetField("Critical", _data.Fight.Criticle);
            _j.SetField("Tou", _data.Fight.Tou);
            // SP regained per round is the square root of TAC truncated to an int, e.g. TAC 50
            // gives 7.
            _j.SetField("AddSpRound", (int)Mathf.Sqrt(_data.Fight.Tac));

            //技能
            JSONObject skillObj = _j.GetField("Skill");
            // From here skillType names the set actually used, so the loop below reads the
            // fallback set when one was needed.
            DataType.REqSkillS eq = _data.EqSkillS[skillType];
            if (eq.Ind[0] == 0) {
                skillType = 0;
            }
            for (int i = 0; i < _data.SkillNum; i++)
            {
                byte ind = _data.EqSkillS[skillType].Ind[i];
                if (ind == 0)
                {
                    break;
                }
                int sid = _data.SkillS.Skill[ind].ID;
                int slv = _data.SkillS.Skill[ind].Lv;
                skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},{1}",sid,slv)));
            }
            skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1", 1000)));
            skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1", 1000)));

            //学习技能
            skillObj = _j.GetField("Learn");
            for (int i = 0; i < _data.SkillS.Skill.Length; i++)
            {
                string str;
                DataType.RSkill rs = _data.SkillS.Skill[i];
                if (rs.ID == 0) { continue; }
                Skill_Main.RData sv = Skill_Main.Data(rs.ID);
                if (sv.Lv > _data.Lv) { continue; }
                str = string.Format("{0},{1}", rs.ID, rs.Lv);
                skillObj.list.Add(JSONObject.CreateStringObject(str));
            }

            //装备
            skillObj = _j.GetField("Equip");
            for (int i = 0; i < _data.EquipS.EQ.Length; i++)
            {
                DataType.REquip e = _data.EquipS.EQ[i];
                if (e.Item_ID == game_data.ITEM_INVALID) { continue; }
                JSONObject p = new JSONObject(JSONObject.Type.OBJECT);
                int idx = game_data.object_Kind(e);

                p.SetField("Equip_ID", e.Item_ID);
                p.SetField("Color", e.Color);
                p.SetField("StarLevel", e.Elit_Star);
                p.SetField("StarKind", e.Elit_Kind);

                p.SetField("Enchent", e.Enchent);
                p.SetField("STR", e.Sub_Para[0]);
                p.SetField("DEX", e.Sub_Para[1]);
                p.SetField("TAC", e.Sub_Para[2]);
                p.SetField("DEF", e.Sub_Para[3]);

                skillObj[idx] = p;
            }

            _j.SetField("SuperLevel", game_data.SuperLevel(_data.EquipS.EQ));
            _j.SetField("StarVal", new JSONObject(JSONObject.Type.OBJECT));

            InitStarAttr();
            InitSpiAttr(_data);
            Safe();
        }


        /// <summary>
        /// Builds a mercenary ally at the owner's level lv. Name and Occupation come from its
        /// Mercenary_Main row; spirit values, money and experience are zero and SuperLevel is 0, so
        /// InitStarAttr adds only the plain star bonus and no spirit bonuses are computed. No Learn
        /// entries are added.
        /// </summary>
        public void Apply(DataType.RMercenary _data,int lv)
        {
            // The table row is Ind + 1, e.g. the mercenary with Ind 0 reads row 1.
            Mercenary_Main.RData ptr = Mercenary_Main.Data(_data.Ind + 1);
            _j.SetField("GUID", JSONObject.CreateStringObject(_GUID()));

            _j.SetField("LV", lv);
            _j.SetField("Nick", JSONObject.CreateStringObject(ptr.Name));
            _j.SetField("Occupation", ptr.Occupation);
            _j.SetField("Fashion", _data.FashionEQ);

            _j.SetField("MAX_HP", _data.Fight.MAX_HP);
            _j.SetField("MAX_SP", _data.Fight.MAX_SP);

            _j.SetField("STR", _data.Fight.Str);
            _j.SetField("DEX", _data.Fight.Dex);
            _j.SetField("TAC", _data.Fight.Tac);
            _j.SetField("DEF", _data.Fight.Def);

            _j.SetField("Max_DMG", _data.Fight.Max_DMG);
            _j.SetField("Mini_DMG", _data.Fight.Mini_DMG);
            _j.SetField("Hitablity", _data.Hitablity);
            _j.SetField("Armo", _data.Fight.Armo);

            _j.SetField("Fire_Spi", 0);
            _j.SetField("Earth_Spi", 0);
            _j.SetField("Wind_Spi", 0);
            _j.SetField("Water_Spi", 0);

            _j.SetField("MONEY",0);
            _j.SetField("EXP",0);

            _j.SetField("Shell_Proof", _data.Shell_Proof);
            _j.SetField("Explo_Proof", _data.Explo_Proof);
            _j.SetField("Dodg", _data.Dodg);
            _j.SetField("Critical", _data.Criticle);
            _j.SetField("Tou", _data.Tou);
            _j.SetField("AddSpRound", (int)Mathf.Sqrt(_data.Fight.Tac));

            //技能
            JSONObject skillObj = _j.GetField("Skill");
            // Every skill slot yields one entry: an empty slot becomes "1000,1" and an owned skill
            // is added at level 1 whatever its level, so the rotation length is the slot count
            // plus the two extra 1000 entries.
            for (int i = 0; i < _data.SkillS.Skill.Length; i++)
            {
                if (_data.SkillS.Skill[i].ID == 0)
                {
                    skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},{1}", 1000,1)));
                }
                else
                {
                    skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1", _data.SkillS.Skill[i].ID)));
                }
            }
            skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1", 1000)));
            skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1", 1000)));
            
            //装备
            skillObj = _j.GetField("Equip");
            for (int i = 0; i < _data.EquipS.EQ.Length; i++)
            {
                DataType.REquip e = _data.EquipS.EQ[i];
                if (e.Item_ID == game_data.ITEM_INVALID) { continue; }
                JSONObject p = new JSONObject(JSONObject.Type.OBJECT);
                int idx = game_data.object_Kind(e);

                p.SetField("Equip_ID", e.Item_ID);
                p.SetField("Color", e.Color);
                p.SetField("StarLevel", e.Elit_Star);
                p.SetField("StarKind", e.Elit_Kind);

                p.SetField("Enchent", e.Enchent);
                p.SetField("STR", e.Sub_Para[0]);
                p.SetField("DEX", e.Sub_Para[1]);
                p.SetField("TAC", e.Sub_Para[2]);
                p.SetField("DEF", e.Sub_Para[3]);

                skillObj[idx] = p;
            }

            _j.SetField("SuperLevel", 0);
            _j.SetField("StarVal", new JSONObject(JSONObject.Type.OBJECT));

            InitStarAttr();
            Safe();
        }


        /// <summary>
        /// Builds a combatant from a special record: level, name and occupation come from the mob
        /// row named by ref_show_mob_id, but MOBID stays 0, so every stat getter reads the fnpc
        /// values stored in _j. MOBID_special keeps the row id so CreateTank can still pick the mob
        /// model. Skills come from vss.skill up to the first 0, all at level 1; there is no
        /// equipment and StarVal stays empty, so Mind returns 0.
        /// </summary>
        public void ApplySpecialData(vs_special vss)
        {
            Mob_Main.RData ptr = Mob_Main.Data((ushort)vss.ref_show_mob_id);
            _j.SetField("GUID", JSONObject.CreateStringObject(_GUID()));

            _j.SetField("LV", ptr.LV);
            _j.SetField("Nick", JSONObject.CreateStringObject(ptr.Name));
            _j.SetField("Occupation", ptr.Occupation);

            _j.SetField("MAX_HP", vss.fnpc.MAX_HP);
            _j.SetField("MAX_SP", vss.fnpc.MAX_SP);

            _j.SetField("STR", vss.fnpc.Str);
            _j.SetField("DEX", vss.fnpc.Dex);
            _j.SetField("TAC", vss.fnpc.Tac);
            _j.SetField("DEF", vss.fnpc.Def);

            _j.SetField("Max_DMG", vss.fnpc.Max_DMG);
            _j.SetField("Mini_DMG", vss.fnpc.Mini_DMG);
            _j.SetField("Hitablity", vss.fnpc.Hitablity);
            _j.SetField("Armo", vss.fnpc.Armo);

            _j.SetField("Fire_Spi", 0);
            _j.SetField("Earth_Spi", 0);
            _j.SetField("Wind_Spi", 0);
            _j.SetField("Water_Spi", 0);

            _j.SetField("MONEY", 0);
            _j.SetField("EXP", 0);

            _j.SetField("Shell_Proof", vss.fnpc.Shell_Proof);
            _j.SetField("Explo_Proof", vss.fnpc.Explo_Proof);
            _j.SetField("Dodg", vss.fnpc.Dodg);
            _j.SetField("Critical", vss.fnpc.Criticle);
            _j.SetField("Tou", vss.fnpc.Tou);
            _j.SetField("AddSpRound", (int)Mathf.Sqrt(vss.fnpc.Tac));
            _j.SetField("MOBID_special",vss.ref_show_mob_id);

            //技能
            JSONObject skillObj = _j.GetField("Skill");
            for (int i = 0; i < vss.skill.Length; i ++)
            {
                int skill_id = vss.skill[i];
                int skill_level = 1;
                if (skill_id == 0)
                {
                    break;
                }
                else
                {
                    skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},{1}", skill_id, skill_level)));
                }
            }
            skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1", 1000)));
            skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1", 1000)));


            _j.SetField("SuperLevel", 0);
            _j.SetField("StarVal", new JSONObject(JSONObject.Type.OBJECT));
            Safe();
        }

        /// <summary>
        /// Same as Apply(int), then replaces the fresh GUID with the given one; this runs after
        /// Safe, so a GUID written in a recorded battle is kept and later references to it still
        /// match.
        /// </summary>
        public void Apply(int mob_main_id,string guid)
        {
            Apply(mob_main_id);
            _j.SetField("GUID", JSONObject.CreateStringObject(guid));
        }

        /// <summary>
        /// Builds a mob from its Mob_Main row. Only MOBID, GUID and skills go into _j; stats come
        /// from _r through the getters. An id of 0 falls back to a fixed default row. The id is
        /// cast to ushort, so ids above 65535 wrap, e.g. 70000 reads row 4464.
        /// </summary>
        public void Apply(int mob_main_id)
        {
            if (mob_main_id == 0) { mob_main_id = 10001; }
            Mob_Main.RData ptr = Mob_Main.Data((ushort)mob_main_id);
            _j.SetField("GUID", JSONObject.CreateStringObject(_GUID()));
            _j.SetField("MOBID", ptr.Mob_Id);

            JSONObject skillObj = _j.GetField("Skill");
            // Up to three table skills at level 1, skipping empty ones, then the two 1000 entries,
            // so a mob's rotation has two to five entries.
            if (ptr.Skill_1 != 0)
            {
                skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1", ptr.Skill_1)));
            }
            if (ptr.Skill_2 != 0)
            {
                skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1", ptr.Skill_2)));
            }
            if (ptr.Skill_3 != 0)
            {
                skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1", ptr.Skill_3)));
            }

            skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1",1000)));
            skillObj.list.Add(JSONObject.CreateStringObject(string.Format("{0},1", 1000)));


            // Must be set before Safe: Safe calls MaxHp and MaxSp, which read _r once MOBID is
            // nonzero.
            _r = ptr;
           
            Safe();
        }

        /// <summary>
        /// A missing field reads as 0, which lets InitStarAttr add to a key the first time it meets
        /// it.
        /// </summary>
        private int s_GetField(JSONObject j, string name)
        {
            if (!j.HasField(name)) { return 0; }
            return (int)j.GetField(name).n;
        }

        /// <summary>
        /// Writes spirit bonuses into StarVal, keyed by buff ID as a string. The first pass keeps,
        /// for each of the four elements, the last Data1 row in table order whose Rank the element
        /// value reaches, and takes that row's buff pair from column i (0 fire, 1 earth, 2 wind, 3
        /// water). The second pass looks up the row for each nonzero value and writes that row's
        /// pair for the same column. SetField replaces rather than adds, so a buff ID written
        /// again, here or earlier by InitStarAttr, keeps only the latest value.
        /// </summary>
        private void InitSpiAttr(int Fire_Spi,int Earth_Spi,int Wind_Spi,int Water_Spi)
        {
            JSONObject j = _j.GetField("StarVal");
            int i, l;
            Spirit_Main.RData1[] ptr = new Spirit_Main.RData1[4];
            for (i = 0; i < Spirit_Main.Data1.Length; i++)
            {
                Spirit_Main.RData1 ps = Spirit_Main.Data1[i];
                l = ps.Rank;
                // With rows of Rank 0, 10 and 20 in that order, for example, a fire value of 12
                // ends on the Rank 10 row, since 12 reaches 0 and 10 but not 20.
                if (Fire_Spi >= l) ptr[0] = ps;
                if (Earth_Spi >= l) ptr[1] = ps;
                if (Wind_Spi >= l) ptr[2] = ps;
                if (Water_Spi >= l) ptr[3] = ps;
            }
            for (i = 0; i < ptr.Length; i++)
            {
                Spirit_Main.RData1 ps = ptr[i];
                // An element whose value reaches no Rank leaves its slot null and gets no
                // first-pass bonus.
                if (ps == null) continue;
                string str;
                if (ps.BufS[i, 0].ID != 0)
                {
                    str = ps.BufS[i, 0].ID.ToString();
                    j.SetField(str, (int)ps.BufS[i, 0].Value);
                }
                if (ps.BufS[i, 1].ID != 0)
                {
                    str = ps.BufS[i, 1].ID.ToString();
                    j.SetField(str, (int)ps.BufS[i, 1].Value);
                }
            }

            Spirit_Main.RData[] sb = new Spirit_Main.RData[4];
            // A value of 0 skips the lookup, leaving that element without a second-pass bonus.
            if (Fire_Spi != 0) { sb[0] = Spirit_Main.Data(Fire_Spi); }
            if (Earth_Spi != 0) { sb[1] = Spirit_Main.Data(Earth_Spi); }
            if (Wind_Spi != 0) { sb[2] = Spirit_Main.Data(Wind_Spi); }
            if (Water_Spi != 0) { sb[3] = Spirit_Main.Data(Water_Spi); }

            for (i = 0; i < sb.Length; i++)
            {
                Spirit_Main.RData ptr2 = sb[i];
                if (ptr2 == null) continue;
                string str;
                if (ptr2.BufS[i, 0].ID != 0)
                {
                    str = ptr2.BufS[i, 0].ID.ToString();
                    j.SetField(str, (int)ptr2.BufS[i, 0].Value);
                }
                if (ptr2.BufS[i, 1].ID != 0)
                {
                    str = ptr2.BufS[i, 1].ID.ToString();
                    j.SetField(str, (int)ptr2.BufS[i, 1].Value);
                }
            }
        }

        private void InitSpiAttr(RNet_PlayerBaseInfo _data)
        {
            InitSpiAttr((int)_data.Fire_Spi, (int)_data.Earth_Spi, (int)_data.Wind_Spi, (int)_data.Water_Spi);
        }

        private void InitSpiAttr()
        {
            InitSpiAttr((int)PlayerData.Fire_Spi, (int)PlayerData.Earth_Spi, (int)PlayerData.Wind_Spi, (int)PlayerData.Water_Spi);
        }

        /// <summary>
        /// Adds equipment star bonuses into StarVal. For each occupied slot with a nonzero StarKind
        /// it reads the Elit_Main row of the item's kind: kind 1 adds Buf[0].Value times StarLevel
        /// under the key Buf[0].ID, kind 2 does the same with Buf[1], kind 3 does both, and any
        /// other kind adds nothing. A nonzero SuperLevel adds each bonus a second time with
        /// StarLevel capped at SuperLevel; e.g. Value 5, StarLevel 4, SuperLevel 3 gives 20 + 15 =
        /// 35.
        /// </summary>
        private void InitStarAttr()
        {
            //星阵
            JSONObject j = _j.GetField("StarVal");
            // Read once before the loop, so every caller must store SuperLevel before calling
            // this.
            int superLevel = (int)(_j.GetField("SuperLevel").n);
            //装备效果
            for (int i = 0; i < (int)I_Equip._MAX; i++)
            {
                JSONObject p = Equip((I_Equip)i);
                if(p.type == JSONObject.Type.NULL){continue;}
                int StarKind = (int)p.GetField("StarKind").n;
                int StarLevel = (int)p.GetField("StarLevel").n;
                if (StarKind == 0) { continue; }
                int idx = game_data.object_Kind((int)p.GetField("Equip_ID").n);
                Elit_Main.RData ep = Elit_Main.Data(idx);
                string str;
                if (StarKind == 1)
                {
                    //太阳,值为第一组
                    str = ep.Buf[0].ID.ToString();
                    j.SetField(str, s_GetField(j, str) + ep.Buf[0].Value*StarLevel);
                    if (superLevel != 0) {
                        // The cap changes only this local value; the item's stored StarLevel stays
                        // as it was.
                        if (StarLevel > superLevel) { StarLevel = superLevel; }
                        j.SetField(str, s_GetField(j, str) + ep.Buf[0].Value * StarLevel);
                    }
                }
                else if (StarKind == 2)
                {
                    //月亮,值为第二组
                    str = ep.Buf[1].ID.ToString();
                    j.SetField(str, s_GetField(j, str) + ep.Buf[1].Value * StarLevel);
                    if (superLevel != 0)
                    {
                        if (StarLevel > superLevel) { StarLevel = superLevel; }
                        j.SetField(str, s_GetField(j, str) + ep.Buf[1].Value * StarLevel);
                    }
                }
                else if (StarKind == 3)
                {
                    //四星
                    str = ep.Buf[0].ID.ToString();
                    j.SetField(str, s_GetField(j, str) + ep.Buf[0].Value * StarLevel);
                    str = ep.Buf[1].ID.ToString();
                    j.SetField(str, s_GetField(j, str) + ep.Buf[1].Value * StarLevel);
                    if (superLevel != 0)
                    {
                        if (StarLevel > superLevel) { StarLevel = superLevel; }
                        str = ep.Buf[0].ID.ToString();
                        j.SetField(str, s_GetField(j, str) + ep.Buf[0].Value * StarLevel);
                        str = ep.Buf[1].ID.ToString();
                        j.SetField(str, s_GetField(j, str) + ep.Buf[1].Value * StarLevel);
                    }
                }
            }
        }


        /// <summary>
        /// Parses the asset text as the record without base64-decoding Nick, unlike Apply(string),
        /// then runs Safe.
        /// </summary>
        public void Apply(TextAsset txt)
        {
            _j = new JSONObject(txt.text, -2, false, false);
            Safe();
        }

        /// <summary>
        /// Builds one display string for all buffs: each known buff adds [color][name round][-]
        /// from its definition, e.g. colour ff0000, name Burn and 2 rounds left give
        /// "[ff0000][Burn2][-]". Buffs whose id has no definition are left out.
        /// </summary>
        public string BuffString()
        {
            string res = string.Empty;
            for (int i = 0; i < _buff.Count; i++)
            {
                SecurityElement p = _buff[i];
                SecurityElement bq = game_global._skill.GetBuff(p.Attribute("id"));
                if (bq == null) { continue; }

                string t1 = "[" + bq.Attribute("color") + "]";
                string tstr = t1 + "[" + bq.Attribute("name") + p.Attribute("round") + "][-]";
                res += tstr;
            }
            return res;
        }

        /// <summary>
        /// Removes buffs whose round attribute is exactly "0". After each removal it restarts from
        /// the beginning through recursion, so indexes never shift under the loop; it stops when a
        /// full pass finds none.
        /// </summary>
        void BuffClear()
        {
            for (int i = 0; i < _buff.Count; i++)
            {
                SecurityElement p = _buff[i];
                if(p.Attribute("round")!="0"){continue;}
                _buff.RemoveAt(i);
                BuffClear();
                return;
            }
        }

        /// <summary>
        /// Ticks every buff down one round, writing the new value back through the Attributes
        /// table, then removes those that reached "0"; e.g. rounds "1" and "3" become "0" (removed)
        /// and "2". Buffs already at "0" are left for BuffClear, and a negative round keeps
        /// counting down and is never removed. A non-numeric round makes int.Parse throw.
        /// </summary>
        public void BuffNext()
        {
            for (int i = 0; i < _buff.Count; i++)
            {
                SecurityElement p = _buff[i];
                string str = p.Attribute("round");
                if(str=="0"){continue;}
                string str2 = (int.Parse(str)-1).ToString();
                Hashtable ht = p.Attributes;
                ht["round"] = str2;
                p.Attributes = ht;
                str = p.Attribute("round");
            }
            BuffClear();
        }

        /// <summary>
        /// Linear search by numeric id, returning the first match or null; IsBuff turns the result
        /// into a bool.
        /// </summary>
        public SecurityElement GetBuff(int id)
        {
            for (int i = 0; i < _buff.Count; i++)
            {
                SecurityElement p = _buff[i];
                int id2 = int.Parse(p.Attribute("id"));
                if(id2==id){return p;}
            }
            return null;
        }

        public bool IsBuff( int id)
        {
            SecurityElement sp = GetBuff(id);
            return sp != null;
        }

        /// <summary>
        /// True when any active buff's definition has a neg attribute equal to v.
        /// </summary>
        public bool TestBuffNeg(int v)
        {
            for (int i = 0; i < _buff.Count; i++)
            {
                SecurityElement p = _buff[i];
                SecurityElement bq = game_global._skill.GetBuff(p.Attribute("id"));
                 if(int.Parse(bq.Attribute("neg"))==v){return true;}
            }
            return false;
        }

        /// <summary>
        /// Clearing afterwards means a buff added with round "0" disappears at once, so such an
        /// entry can still be recorded in the battle XML while leaving no lasting effect.
        /// </summary>
        public void AddBuff(SecurityElement f)
        {
            AddBuff_(f);
            BuffClear();
        }

        /// <summary>
        /// A buff with the same id is replaced in its position, which restarts its rounds and
        /// changes its skill and source; otherwise it is appended. The node stored is the one
        /// returned by f.Copy(), not f.
        /// </summary>
        void AddBuff_(SecurityElement f)
        {
            for (int i = 0; i < _buff.Count; i++)
            {
                SecurityElement p = _buff[i];
                if(p.Attribute("id")==f.Attribute("id"))
                {
                    _buff[i] = f.Copy();
                    return;
                }
            }
            _buff.Add(f.Copy());
        }

        /// <summary>
        /// Resets the record for a fresh battle: assigns a GUID if there is none, sets HP and SP to
        /// their maxima through the clamping setters and drops all buffs. Every builder calls this
        /// last (Apply(int, string) then only overwrites the GUID), so any HP or SP stored before
        /// this point is replaced.
        /// </summary>
        public void Safe()
        {
            // Keeps an existing GUID, such as one carried in text given to Apply(string).
            if (GUID() == string.Empty)
            {
                _j.SetField("GUID",JSONObject.CreateStringObject(_GUID()));
            }
            Hp(MaxHp());
            Sp(MaxSp());
            _buff.Clear();
        }

        /// <summary>
        /// Pre-increments, so the first GUID handed out is "1"; a battle's GUIDs depend on how many
        /// records were built before it.
        /// </summary>
        static string _GUID()
        {
            _guid+=1;
            return _guid.ToString();
        }

        /// <summary>
        /// Chooses the portrait: a mob uses its MOBID; anyone else uses the Body item's Equip_ID,
        /// or a fixed default per occupation when no body is equipped. Unlike CreateTank it looks
        /// at neither MOBID_special nor Fashion.
        /// </summary>
        public Texture2D CreateTankImage()
        {
            int idx = MobID();
            if(idx==0)
            {
                JSONObject jitem = Equip(I_Equip.Body);
                if(jitem.type == JSONObject.Type.NULL)
                {
                    idx = 0;
                }
                else
                {
                    idx = (int)jitem.GetField("Equip_ID").n;
                }

                if(idx == 0)
                {
                    if (Occupation() == I_Occupation.WarChariot)
                    {
                        idx = 1011001;
                    }
                    else if (Occupation() == I_Occupation.TankDestroyer)
                    {
                        idx = 1012001;
                    }
                    else
                    {
                        idx = 1013001;
                    }
                }
                return game_global.create_tank_for_image(idx);
            }
            return game_global.create_tank_for_image_mob(idx);
        }

        /// <summary>
        /// Chooses the battle model in priority order: MOBID, then MOBID_special (both go to the
        /// mob builder), then a nonzero Fashion value through the avatar builder, then the Body
        /// item, then the occupation default.
        /// </summary>
        public GameObject CreateTank()
        {
            int idx = MobID();
            if (idx == 0)
            {
                idx = MobID_special();
            }

            if (idx == 0)
            {
                JSONObject jitem = _j.GetField("Fashion");
                // Only the network-player and mercenary builders write Fashion; the null check
                // lets other records fall through to the body item.
                if (jitem != null)
                {
                    idx = (int)jitem.n;
                    if (idx != 0)
                    {

                        return game_global.create_tank_for_avater(idx);
                    }
                }
                jitem = Equip(I_Equip.Body);
                if(jitem.type==JSONObject.Type.NULL)
                {
                    idx = 0;
                }
                else
                {
                    idx =(int)jitem.GetField("Equip_ID").n;
                }

                if(idx == 0)
                {
                    if (Occupation() == I_Occupation.WarChariot)
                    {
                        idx = 1011001;
                    }
                    else if (Occupation() == I_Occupation.TankDestroyer)
                    {
                        idx = 1012001;
                    }
                    else
                    {
                        idx = 1013001;
                    }
                }
                return game_global.create_tank_for_item(idx);
            }
            return game_global.create_tank_for_mob(idx);
        }

        /// <summary>
        /// Mob: the table's Tank_ID. Otherwise the first comma-separated number of the Body item's
        /// MOB string, e.g. "12,3" gives 12. Any exception on the way, such as a missing row or
        /// unparsable text, is swallowed and the fixed fallback is returned.
        /// </summary>
        public int Tank_ID()
        {
            try
            {
                int idx = MobID();
                if (idx != 0)
                {
                    Mob_Main.RData ptr = Mob_Main.Data((ushort)idx);
                    return ptr.Tank_ID;
                }
                else
                {
                    JSONObject jitem = Equip(I_Equip.Body);
                   
                    idx = (int)jitem.GetField("Equip_ID").n;
                    Equip_Main.RData ptr = Equip_Main.Data(idx);
                    string[] ss = ptr.MOB.Split(',');
                    return int.Parse(ss[0]);
                }
            }
            catch { }
            return 1001;
        }

        /// <summary>
        /// Packs model and skin into one int as the tank id shifted left 8 bits, OR'd with the
        /// skin: tank 12 with skin 3 gives 12 times 256 + 3 = 3075; byte.Parse keeps the skin
        /// within 0–255 so it fits the low byte. A nonzero Fashion wins over the Body item. Any
        /// exception returns the fixed fallback.
        /// </summary>
        public int Tank_IDskin()
        {
            try
            {
                int idx = MobID();
                if (idx != 0)
                {
                    Mob_Main.RData ptr = Mob_Main.Data((ushort)idx);
                    return ptr.Tank_ID << 8 | ptr.Skin_ID;
                }
                else
                {
                    JSONObject jitem = _j.GetField("Fashion");
                    string[] ss;
                    if (jitem != null)
                    {
                        idx = (int)jitem.n;
                        if (idx != 0)
                        {
                            Avatar_Main.RFashionEQ fptr = game_data.Fash_Ptr(idx);
                            ss = fptr.MOB.Split(',');
                            return int.Parse(ss[0]) << 8 | byte.Parse(ss[1]);
                        }
                    }

                    jitem = Equip(I_Equip.Body);
                    idx = (int)jitem.GetField("Equip_ID").n;
                    Equip_Main.RData ptr2 = Equip_Main.Data(idx);
                    ss = ptr2.MOB.Split(',');
                    return int.Parse(ss[0]) << 8 | byte.Parse(ss[1]);
                }
            }
            catch { }
            return 256257;
        }

        /// <summary>
        /// 每回合恢复SP（每点1%）
        /// </summary>
        public int AddSpRound() {
            // Mobs get 0; others read the AddSpRound field the builders store.
            int idx = MobID();
            if (idx != 0)
            {
                return 0;
            }
            else
            {
                return (int)_j.GetField("AddSpRound").n;
            }
        } 
        /// <summary>
        /// The four spirit getters read _j even for mobs, whose records keep the constructor's 0.
        /// </summary>
        public int Fire_Spi()
        {
            return (int)_j.GetField("Fire_Spi").n;
        }

        public int Earth_Spi()
        {
            return (int)_j.GetField("Earth_Spi").n;
        }

        public int Wind_Spi()
        {
            return (int)_j.GetField("Wind_Spi").n;
        }

        public int Water_Spi()
        {
            return (int)_j.GetField("Water_Spi").n;
        }

        /// <summary>
        /// Replaces entry idx of the Skill rotation, or appends when idx is past the end, so idx 5
        /// on a three-entry list writes index 3. Mobs are left unchanged. The skill update of a Lua
        /// result calls this.
        /// </summary>
        public void Skill(int idx,int id,int lv)
        {
            int i = MobID();
            if (i != 0)
            {
                return;
            }
            string qs = string.Format("{0},{1}", id, lv);
            JSONObject j= _j.GetField("Skill");
            if (j.list.Count > idx)
            {
                j.list[idx] = JSONObject.CreateStringObject(qs);
            }
            else
            {
                j.list.Add(JSONObject.CreateStringObject(qs));
            }
        }

        /// <summary>
        /// Looks up a skill id first in the equipped rotation, then in Learn, returning the first
        /// matching entry split as {id, level}; when absent it returns {"0","0"}, so attr_skill
        /// reports level 0 for skills the combatant lacks. A skill in both lists reports its
        /// rotation level.
        /// </summary>
        public string[] TestSkill(int id)
        {
            JSONObject jtemp = _j.GetField("Skill");
            for (int i = 0; i < jtemp.list.Count; i ++)
            {
                string str = jtemp.list[i].str;
                string[] ss = str.Split(',');
                if (int.Parse(ss[0]) == id)
                {
                    return ss;
                }
            }

            jtemp = _j.GetField("Learn");
            for (int i = 0; i < jtemp.list.Count; i++)
            {
                string str = jtemp.list[i].str;
                string[] ss = str.Split(',');
                if (int.Parse(ss[0]) == id)
                {
                    return ss;
                }
            }

            string[] sp = new string[2];
            sp[0] = "0";
            sp[1] = "0";
            return sp;
        }

        /// <summary>
        /// Skill used in a round: entry round mod count, e.g. five entries at round 7 give index 2.
        /// An empty list would divide by zero; the builders that assemble the list always add at
        /// least the two 1000 entries.
        /// </summary>
        public string SkillRound(int round)
        {
            JSONObject jtemp = _j.GetField("Skill");
            int idx = round % jtemp.list.Count;
            string str = jtemp.list[idx].str;
            
            return str;
        }

        /// <summary>
        /// Returns the slot object itself, a NULL-type JSONObject when empty; an index outside 0–10
        /// is not checked.
        /// </summary>
        public JSONObject Equip(I_Equip i)
        {
            JSONObject jtemp = _j.GetField("Equip").list[(int)i];
            return jtemp;
        }

        /// <summary>
        /// Like every combat getter below that tests MobID, a mob reads its table row _r and anyone
        /// else reads the stored field; the special-record builder leaves MOBID at 0, so its stored
        /// fnpc values are the ones used.
        /// </summary>
        public int Shell_Proof()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return _r.Shell_Proof;
            }
            else
            {
                return (int)_j.GetField("Shell_Proof").n;
            }
        }

        public int Explo_Proof()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return _r.Explo_Proof;
            }
            else
            {
                return (int)_j.GetField("Explo_Proof").n;
            }
        }

        public int Armo()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return _r.Armo;
            }
            else
            {
                return (int)_j.GetField("Armo").n;
            }
        }

        public int Dodg()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return _r.Dodg;
            }
            else
            {
                return (int)_j.GetField("Dodg").n;
            }
        }

        public int Hitablity()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return _r.Hitability;
            }
            else
            {
                return (int)_j.GetField("Hitablity").n;
            }
        }

        public int Mini_DMG()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return _r.Mini_DMG;
            }
            else
            {
                return (int)_j.GetField("Mini_DMG").n;
            }
        }

        public int Max_DMG()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return _r.Max_DMG;
            }
            else
            {
                return (int)_j.GetField("Max_DMG").n;
            }
        }

        public int Critical()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return _r.Criticle;
            }
            else
            {
                return (int)_j.GetField("Critical").n;
            }
        }

        /// <summary>
        /// Only ApplySpecialData writes this field, so other records return 0.
        /// </summary>
        public int MobID_special()
        {
            if (_j.HasField("MOBID_special"))
            {
                return (int)_j.GetField("MOBID_special").n;
            }
            return 0;
        }

        /// <summary>
        /// The test behind all mob/non-mob branching; nonzero for mobs built by Apply(int), while
        /// the constructor stores 0.
        /// </summary>
        public int MobID()
        {
            return (int)_j.GetField("MOBID").n;
        }

        /// <summary>
        /// An unassigned GUID reads as an empty string rather than null.
        /// </summary>
        public string GUID()
        {
            JSONObject jtemp = _j.GetField("GUID");
            if (jtemp.type == JSONObject.Type.NULL) {return string.Empty;}
            return _j.GetField("GUID").str;
        }

        public int MaxHp()
        {
            int i = MobID();
            if (i != 0)
            {
                return _r.HP;
            }
            else
            {
                return (int)_j.GetField("MAX_HP").n;
            }
        }

        /// <summary>
        /// Clamps to 0 … MaxHp, e.g. with a maximum of 100, -20 stores 0 and 130 stores 100. The
        /// battle-end checks look for exactly 0, so the floor at 0 is what lets a defeated
        /// combatant be recognised.
        /// </summary>
        public void Hp(int i)
        {
            if (i < 0)
            {
                i = 0;
            }

            int mhp = MaxHp();
            if (i > mhp)
            {
                i = mhp;
            }
            _j.SetField("HP", i);
        }

        public int Hp()
        {
            return (int)_j.GetField("HP").n;
        }

        public int MaxSp()
        {
            int i = MobID();
            if (i != 0)
            {
                return _r.SP;
            }
            else
            {
                return (int)_j.GetField("MAX_SP").n;
            }
        }

        /// <summary>
        /// Same clamp as Hp(int), against MaxSp.
        /// </summary>
        public void Sp(int i)
        {
            if (i < 0)
            {
                i = 0;
            }

            int mhp = MaxSp();
            if (i > mhp)
            {
                i = mhp;
            }
            _j.SetField("SP", i);
        }

        public int Sp()
        {
            return (int)_j.GetField("SP").n;
        }

        /// <summary>
        /// 耐力
        /// </summary>
        /// <returns></returns>
        public int Tou()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return _r.TOU;
            }
            else
            {
                return (int)_j.GetField("Tou").n;
            }
        }

        /// <summary>
        /// 力量
        /// </summary>
        /// <returns></returns>
        public int Str()
        {
            // Mobs report 0 here and in Dex, Tac and Def; their table rows are not read for these
            // four.
            int idx = MobID();
            if (idx != 0)
            {
                return 0;
            }
            else
            {
                return (int)_j.GetField("STR").n;
            }
        }

        /// <summary>
        /// 灵敏
        /// </summary>
        /// <returns></returns>
        public int Dex()
        {
            // A mob's 0 places it after every combatant with positive DEX when DexSort orders the
            // turn.
            int idx = MobID();
            if (idx != 0)
            {
                return 0;
            }
            else
            {
                return (int)_j.GetField("DEX").n;
            }
        }

        /// <summary>
        /// 集中
        /// </summary>
        /// <returns></returns>
        public int Tac()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return 0;
            }
            else
            {
                return (int)_j.GetField("TAC").n;
            }
        }

        /// <summary>
        /// 防御
        /// </summary>
        /// <returns></returns>
        public int Def()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return 0;
            }
            else
            {
                return (int)_j.GetField("DEF").n;
            }
        }

        public string Name()
        {
            return Nick();
        }

        /// <summary>
        /// Mobs take their name from the table row, not the stored Nick.
        /// </summary>
        public string Nick()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return _r.Name;
            }
            else
            {
                return _j.GetField("Nick").str;
            }
        }

        /// <summary>
        /// The stored number is cast without a range check; CreateTank treats unknown values like
        /// the third occupation.
        /// </summary>
        public I_Occupation Occupation()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return (I_Occupation)_r.Occupation;
            }
            else
            {
                return (I_Occupation)(int)_j.GetField("Occupation").n;
            }
        }
        //0女 1男
        public int Gender()
        {
            // Always read from _j; none of the builders here stores it, so only parsed JSON
            // changes the constructor's 0.
            return (int)_j.GetField("Gender").n;
        }

        public int Exp()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return _r.EXP;
            }
            else
            {
                return (int)_j.GetField("EXP").n;
            }
        }

        /// <summary>
        /// 等级
        /// </summary>
        /// <returns></returns>
        public int Lv()
        {
            int idx = MobID();
            if (idx != 0)
            {
                return _r.LV;
            }
            else
            {
                return (int)_j.GetField("LV").n;
            }
        }

        /// <summary>
        /// 获得某点精神力值
        /// </summary>
        public int Mind(int nid)
        {
            // Reads a StarVal bonus by buff id, e.g. nid 105 reads key "105"; a missing key, or
            // any mob, gives 0.
            int idx = MobID();
            if (idx != 0)
            {
                return 0;
            }
            JSONObject jtemp = _j.GetField("StarVal");
            if (!jtemp.HasField(""+nid)) { return 0;}
            return (int)jtemp.GetField("" + nid).n;
        }
    }

    /// <summary>
    /// Holds the battle map and the enemy side. apply and apply_map set the map number and table
    /// row; EnemyCreate fills _npcs from a vs_side, from recorded XML or, with no argument, from
    /// _fightFriend, then _fightMobID, then PlayerData.Enemy.
    /// </summary>
    public class GameMap
    {
        private JSONObject _j;
        public Map_Main.RData _main;
        /// <summary>
        /// Right-hand combatants, read by GameBattle through Group(1).
        /// </summary>
        public GameNpc[] _npcs;
        /// <summary>
        /// Passed to ApplyPlayerData as the skill-set selector, to Lua as sys_fightKind and into
        /// the map element of the battle XML.
        /// </summary>
        public int _fightKind;

        /// <summary>
        /// When not null, EnemyCreate() fights this player; otherwise a nonzero _fightMobID picks a
        /// single mob.
        /// </summary>
        public RNet_PlayerBaseInfo _fightFriend;
        public int _fightMobID;

        public GameMap()
        {
            _j = new JSONObject(JSONObject.Type.OBJECT);
            _j.SetField("mapNo",0);
            _fightKind = 0;
        }

        /// <summary>
        /// The map id is cast to ushort for the table lookup, as in the other apply overloads.
        /// </summary>
        public void apply_map(int map_id)
        {
            _j.SetField("mapNo", map_id);
            _main = Map_Main.Data((ushort)MapNo());
        }

        /// <summary>
        /// Uses the player's current location as the map and marks a single mob as the enemy.
        /// </summary>
        public void apply(int mob_id)
        {
            apply();
            _fightMobID = mob_id;
        }

        /// <summary>
        /// 玩家战
        /// </summary>
        /// <param name="c"></param>
        public void apply(RNet_PlayerBaseInfo c)
        {
            apply();
            _fightFriend = c;
        }

        /// <summary>
        /// The map comes from the record's Boss value; the enemy target fields keep their values.
        /// </summary>
        public void apply(Confidential_Main.RData c)
        {
            _j.SetField("mapNo",c.Boss);
            _main = Map_Main.Data((ushort)MapNo());
        }

        public void apply()
        {
            _j.SetField("mapNo",PlayerData.Location());
            _main = Map_Main.Data((ushort)MapNo());
        }

        string Name()
        {
            return _main.Name;
        }

        public int MapNo()
        {
            return (int)_j.GetField("mapNo").n;
        }

        /// <summary>
        /// One mob per id, each given the overrides stored at the same index of vp.
        /// </summary>
        void enemy_for_mobid(vs_mobid vp)
        {
            int len = vp.us.Length;
            _npcs = new GameNpc[len];
            for(int i= 0;i<len;i++)
            {
                GameNpc p = new GameNpc();
                p.Apply(vp.us[i]);
                p.Apply_Vsc(vp.Comptr(i));
                _npcs[i] = p;
            }
        }

        /// <summary>
        /// 普通战斗
        /// </summary>
        void enemy_for_pdata()
        {
            // Copies PlayerData.Enemy into a vs_mobid so this case shares the mob builder; a 0
            // entry becomes the default mob in Apply(int).
            vs_mobid vp = new vs_mobid();
            vp.us = new int[PlayerData.Enemy.Length];
            for(int i =0;i<PlayerData.Enemy.Length;i++)
            {
                vp.us[i] = PlayerData.Enemy[i];
            }
            enemy_for_mobid(vp);
        }


        /// <summary>
        /// 打副将
        /// </summary>
        void enemy_for_mobId()
        {
            vs_mobid vp = new vs_mobid();
            vp.us = new int[]{_fightMobID};
            enemy_for_mobid(vp);
        }

        /// <summary>
        /// 玩家战
        /// </summary>
        /// <param name="vp"></param>
        void enemy_for_friend(vs_player vp)
        {
            // Builds the enemy player's team: the leader at index 0 and up to four mercenaries
            // flagged Participat, in array order, at the leader's level. With no vp it uses
            // _fightFriend and skill set 2. Overrides follow the same indexes, leader at 0 and
            // mercenary n at n + 1. Unlike init_npcs it does not consult MercenaryIsOpen.
            if (vp == null)
            {
                vp = new vs_player();
                vp.u = _fightFriend;
                vp.skillType = 2;
            }

            DataType.RMercenary[] ptr = new DataType.RMercenary[4];
            int arr_len = 0;
            for (int i = 0; i < vp.u.MercenaryS.Mercenary.Length; i++ )
            {
                DataType.RMercenary t = vp.u.MercenaryS.Mercenary[i];
                //需要参战的佣兵
                if (t.Participat == false) { continue; }

                ptr[arr_len] = t;
                arr_len++;
                // ptr has four slots, so collection stops at four.
                if (arr_len >= 4)
                {
                    break;
                }
            }

            _npcs = new GameNpc[arr_len+1];
            _npcs[0] = new GameNpc();
            _npcs[0].Apply(vp.u, vp.skillType);
            _npcs[0].Apply_Vsc(vp.Comptr(0));

            for (int i = 0; i < arr_len; i++)
            {
                _npcs[i + 1] = new GameNpc();
                _npcs[i + 1].Apply(ptr[i],(int)vp.u.Lv);
                _npcs[i + 1].Apply_Vsc(vp.Comptr(i + 1));
            }
        }

        /// <summary>
        /// 录像战
        /// </summary>
        /// <param name="vp"></param>
        void enemy_for_special(vs_special vp)
        {
            // A special record always yields a single opponent.
            _npcs = new GameNpc[1];
            _npcs[0] = new GameNpc();

            _npcs[0].ApplySpecialData(vp);
        }

        /// <summary>
        /// The first non-null member wins in the order player, mob list, special; when all are null
        /// _npcs keeps its previous value.
        /// </summary>
        public void EnemyCreate(vs_side vp)
        {
            if (vp._p != null)
            {
                enemy_for_friend(vp._p);
                return;
            }
            if (vp._mid != null)
            {
                enemy_for_mobid(vp._mid);
                return;
            }
            if (vp._special != null)
            {
                enemy_for_special(vp._special);
                return;
            }
        }

        /// <summary>
        /// Rebuilds the enemy side from a recorded element in the shape Desc_Npc writes: a child
        /// with mob 0 is parsed from its JSON text, whose GUID Safe keeps; a mob child is rebuilt
        /// from its table and given its recorded GUID attribute, so GUIDs in the rest of the
        /// recording still match.
        /// </summary>
        public void EnemyCreate(SecurityElement px)
        {
            _npcs = new GameNpc[px.Children.Count];
            for (int i = 0; i < px.Children.Count; i++)
            {
                SecurityElement p = (SecurityElement)px.Children[i];
                _npcs[i] = new GameNpc();
                int midx = int.Parse(p.Attribute("mob"));
                if (midx == 0)
                {
                    _npcs[i].Apply(p.Text);
                }
                else
                {
                    _npcs[i].Apply(midx,p.Attribute("GUID"));
                }
            }
        }


        /// <summary>
        /// Without a vs_side the source is the friend player, else the single mob, else the
        /// player's current enemy list.
        /// </summary>
        public void EnemyCreate()
        {
            if (_fightFriend != null)
            {
                enemy_for_friend(null);
            }
            else if (_fightMobID != 0)
            {
                enemy_for_mobId();
            }
            else
            {
                enemy_for_pdata();
            }
        }
    }

    /// <summary>
    /// One override: key names a field of a GameNpc record and val the integer written into it; idx
    /// is 0 in every push here.
    /// </summary>
    public class vs_com
    {
        public string key;
        public int val;
        public int idx;
    }

    /// <summary>
    /// Describes an opposing player: the record u, the skill set to equip and optional
    /// per-combatant override lists indexed the way enemy_for_friend builds the team.
    /// </summary>
    public class vs_player
    {
        public RNet_PlayerBaseInfo u;
        public int skillType;

        private List<vs_com>[] _com;
        /// <summary>
        /// Queues an HP override for the combatant at index 0.
        /// </summary>
        public void set_hp(int val)
        {
            push(0, "HP", val);
        }
        /// <summary>
        /// The array of four lists is created on the first push and each list when its index is
        /// first used; pushes add, so a key pushed twice is applied twice and the later value
        /// stays.
        /// </summary>
        private void push(int idx,string key, int val)
        {
            if (_com == null)
            {
                _com = new List<vs_com>[4];
            }
            if (_com[idx] == null)
            {
                _com[idx] = new List<vs_com>();
            }
            vs_com v = new vs_com();
            v.key = key;
            v.val = val;
            v.idx = 0;
            _com[idx].Add(v);
        }

        /// <summary>
        /// Returns null while nothing was ever pushed, whatever idx is; once the array exists idx
        /// must be 0–3.
        /// </summary>
        public List<vs_com> Comptr(int idx)
        {
            if (_com == null) { return null; }
            return _com[idx];
        }
    }

    /// <summary>
    /// Input for ApplySpecialData: the mob row used for name, level and model, the skill ids (a 0
    /// ends the list) and the fight stats.
    /// </summary>
    public class vs_special
    {
        public int ref_show_mob_id;
        public int[] skill;
        public DataType.RFight fnpc;
    }
    
    /// <summary>
    /// A list of mob ids for one enemy side, with the same lazily created override slots and index
    /// rules as vs_player.
    /// </summary>
    public class vs_mobid
    {
        public int[] us;
        private List<vs_com>[] _com;
        public void set_hp(int val)
        {
            push(0, "HP", val);
        }
        private void push(int idx,string key, int val)
        {
            if (_com == null)
            {
                _com = new List<vs_com>[4];
            }
            if (_com[idx] == null)
            {
                _com[idx] = new List<vs_com>();
            }
            vs_com v = new vs_com();
            v.key = key;
            v.val = val;
            v.idx = 0;
            _com[idx].Add(v);
        }

        public List<vs_com> Comptr(int idx)
        {
            if (_com == null) { return null; }
            return _com[idx];
        }
    }

    /// <summary>
    /// 敌方
    /// </summary>
    public class vs_side
    {
        /// <summary>
        /// EnemyCreate uses the first non-null member in field order, so only one is expected to be
        /// set.
        /// </summary>
        public vs_player _p;
        public vs_mobid _mid;
        public vs_special _special;
    }

    /// <summary>
    /// 创建战斗
    /// </summary>
    public class GameBattle
    {
        /// <summary>
        /// Runs one battle and records it in _desc: callers set _map, call init_npcs for the left
        /// side and init_enemy for the right, then Play; IsWinner, GetHp and GetNpc read the
        /// outcome. _instance is set by lua_init to the battle currently scripting, and the static
        /// Lua callbacks resolve GUIDs through it, so two battles cannot script at the same time.
        /// </summary>
        static GameBattle _instance;

        /// <summary>
        /// Must be set before init_npcs() (it reads _fightKind), before init_enemy and before Play.
        /// </summary>
        public GameMap _map;
        public GameNpc[] _npc;
        /// <summary>
        /// The whole battle record, rebuilt by each Play.
        /// </summary>
        public SecurityElement _desc;
        public int _round;//回合总数
        public int _act_count;//行动总数


        /// <summary>
        /// Both sides in turn order after DexSort; Desc_Round walks it and GetNpc searches it.
        /// </summary>
        GameNpc[] _all;
        GameNpc[] _left;
        GameNpc[] _right;

        /// <summary>
        /// The combatant whose action is being prepared; _find_main and the _dfs lists are relative
        /// to it.
        /// </summary>
        GameNpc _tmp_user;
        GameNpc _tmp_target;

        /// <summary>
        /// Target lists for the current actor, rebuilt before each action under the keys user,
        /// user_one, user_all, enemy_one, enemy_all and all.
        /// </summary>
        Dictionary<string, List<GameNpc>> _dfs;

        SecurityElement _f_dmg;

        /// <summary>
        /// Created by lua_init in Desc_Init and closed at the end of Play.
        /// </summary>
        LuaState _lua;

        static Dictionary<string, int> fw;
        /// <summary>
        /// Maps update kinds to switch cases; built on first use and shared by all battles.
        /// </summary>
        static Dictionary<string, int> fx;

        public GameBattle()
        {

        }

        /// <summary>
        /// A vs_side builds the left side with the same code as an enemy side, through a throwaway
        /// GameMap; null builds the local player's team.
        /// </summary>
        public void init_npcs(vs_side vp)
        {
            if (vp == null)
            {
                init_npcs();
            }
            else
            {
                GameMap map = new GameMap();
                map.EnemyCreate(vp);
                _npc = map._npcs;
            }
        }

        /// <summary>
        /// Rebuilds the left side from a recorded element. Unlike EnemyCreate(SecurityElement), a
        /// mob child here gets a fresh GUID instead of its recorded one.
        /// </summary>
        public void init_npcs(SecurityElement px)
        {
            _npc = new GameNpc[px.Children.Count];
            for (int i = 0; i < px.Children.Count; i++)
            {
                SecurityElement p = (SecurityElement)px.Children[i];
                _npc[i] = new GameNpc();
                string str = p.Attribute("mob");
                int midx = int.Parse(str);
                if (midx == 0)
                {
                    _npc[i].Apply(p.Text);
                }
                else
                {
                    _npc[i].Apply(midx);
                }
            }
        }

        /// <summary>
        /// The local player at index 0 plus up to four mercenaries that are both opened and flagged
        /// Participat, in array order, at the player's level.
        /// </summary>
        public void init_npcs()
        {
            //主角
            DataType.RMercenary[] ptr = new DataType.RMercenary[4];
            int arr_len = 0;
            for (int i = 0; i < PlayerData.MercenaryS.Mercenary.Length; i++) {
                DataType.RMercenary t = PlayerData.MercenaryS.Mercenary[i];
                //查看是否已开放该佣兵
                if(PlayerData.MercenaryIsOpen((byte)i)==false){continue;}
                if (t.Participat)
                {
                    ptr[arr_len] = t;
                    arr_len++;
                    if (arr_len >= 4)
                    {
                        break;
                    }
                }
            }

            _npc = new GameNpc[arr_len+1];
            _npc[0] = new GameNpc();
            _npc[0].ApplyPlayerData(_map._fightKind);

            for (int i = 0; i < arr_len; i++)
            {
                _npc[i + 1] = new GameNpc();
                _npc[i + 1].Apply(ptr[i],(int)PlayerData.Lv);
            }
        }

        public void init_enemy(SecurityElement px)
        {
            _map.EnemyCreate(px);
        }

        public void init_enemy(vs_side vp)
        {
            _map.EnemyCreate(vp);
        }

        public void init_enemy()
        {
            _map.EnemyCreate();
        }

        /// <summary>
        /// True when every combatant of side g has HP exactly 0; an empty side counts as over.
        /// </summary>
        bool IsOver(int g)
        {
            GameNpc[] npcs = Group(g);
            foreach (GameNpc p in npcs)
            {
                if (p.Hp() != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Living members of n in their original order.
        /// </summary>
        List<GameNpc> GroupLife(GameNpc[] n)
        {
            List<GameNpc> tar = new List<GameNpc>();
            for (int i = 0; i <n.Length; i++)
            {
                GameNpc p = n[i];
                if (p.Hp() != 0)
                {
                    tar.Add(p);
                }
            }
            return tar;
        }

        /// <summary>
        /// Side of n found by GUID; anyone not on the left is treated as right.
        /// </summary>
        GameNpc[] Group(GameNpc n)
        {
           foreach(GameNpc p in _left)
           {
               if(p.GUID()==n.GUID()) {return _left;}
           }
           return _right;
        }

        /// <summary>
        /// 对立阵型
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        GameNpc[] GroupRival(GameNpc n)
        {
            foreach (GameNpc p in _left)
            {
                if (p.GUID() == n.GUID()) { return _right; }
            }
            return _left;
        }

        /// <summary>
        /// 0 selects the left side (_npc); any other value selects the map's enemies.
        /// </summary>
        public GameNpc[] Group(int g)
        {
            GameNpc[] npcs ;
            if (g == 0)
            {
                npcs = _npc;
            }
            else
            {
                npcs = _map._npcs;
            }
            return npcs;
        }

        /// <summary>
        /// Sets up _left, _right and the turn order the way Play does, without running scripts or
        /// recording anything.
        /// </summary>
        public void PlayFightXml()
        {
            _left = Group(0);
            _right = Group(1);
            _all = new GameNpc[_left.Length + _right.Length];
            push_(_left, _all);
            push_(_right, _all);
            // Array.Sort is not stable, so combatants with equal DEX may act in either order.
            System.Array.Sort(_all, DexSort);
        }

        /// <summary>
        /// 执行
        /// </summary>
        public void Play()
        {
            // Returns without doing anything when the map or the left side is missing. The group
            // section carries each combatant's full JSON before any script runs, so the
            // SecurityElement versions of init_npcs and EnemyCreate can rebuild the same
            // combatants from it.
            if (_map == null) { return; }
            if (_npc == null) { return; }

            _desc = new SecurityElement("root");
            SecurityElement froot = new SecurityElement("map");
            froot.AddAttribute("id", _map.MapNo().ToString());
            froot.AddAttribute("kind", _map._fightKind.ToString());
            _desc.AddChild(froot);

            froot = new SecurityElement("group");
            Desc_My(froot);
            Desc_Enemy(froot);
            _desc.AddChild(froot);

            _left = Group(0);
            _right = Group(1);
            _all = new GameNpc[_left.Length + _right.Length];
            push_(_left, _all);
            push_(_right, _all);
            // _all must be complete before Desc_Init, because the callbacks and target lists find
            // combatants through it.
            System.Array.Sort(_all, DexSort);
            // On failure the section being built is attached to _desc and the partial record is
            // logged before the exception is rethrown.
            try
            {
                froot = new SecurityElement("init");
                Desc_Init(froot);
                _desc.AddChild(froot);
                froot = null;
                
                froot = new SecurityElement("battle");
                Desc_Battle(froot);
                _desc.AddChild(froot);
                froot = null;
                
                froot = new SecurityElement("clearing");
                Desc_Clearing(froot);
                _desc.AddChild(froot);
                froot = null;
            }
            catch (System.Exception err)
            {
                if(froot!=null){_desc.AddChild(froot);}
                Debug.LogError(_desc.ToString());
                throw err;
            }

            _lua.Close();
            _lua = null;
        }

        /// <summary>
        /// 是否胜利
        /// </summary>
        public bool IsWinner()
        {
            // True only when clearing has val "0", which Desc_Clearing writes when the right side
            // is wiped out and the left is not.
            SecurityElement p = game_global.XmlGetChild(_desc, "clearing");
            if (p == null) { return false; }
            string str = p.Attribute("val");
            return (str == "0");
        }

        /// <summary>
        /// 获得右边血量
        /// </summary>
        public int GetRightHp()
        {
            // HP of the first enemy only.
            return GetHp(1, 0);
        }

        /// <summary>
        /// An index past the end or an empty entry reads as 0.
        /// </summary>
        public int GetHp(int g,int i)
        {
            GameNpc[] npcs = Group(g);
            if (i >= npcs.Length) { return 0; }
            if (npcs[i] == null) { return 0; }
            int value = npcs[i].Hp();
            if (value < 0) { value = 0; }
            return value;
        }

        /// <summary>
        /// Lua passes GUIDs as numbers that the callbacks turn back into strings, e.g. 7.0 becomes
        /// "7", matching the counter-issued GUID "7"; null when nobody matches.
        /// </summary>
        public GameNpc GetNpc(string guid)
        {
            foreach (GameNpc n in _all)
            {
                if (n.GUID() == guid) { return n; }
            }
            return null;
        }

        GameNpc random_life(GameNpc[] aa)
        {
            GameNpc[] cc = new GameNpc[aa.Length];
            int num = 0;
            foreach (GameNpc a in aa)
            {
                if (a.Hp() == 0) { continue; }
                cc[num] = a;
                num++;
            }
            if (num == 0) { return null; }

            int ri = UnityEngine.Random.Range(0, num);
            return cc[ri];
        }

        GameNpc random_enemy(GameNpc att)
        {
            GameNpc[] aa = GroupRival(att);
            return random_life(aa);
        }

        /// <summary>
        /// Target list named by s, relative to _tmp_user: user is the actor alone; all is every
        /// living combatant in turn order; user_all and enemy_all are the living members of the
        /// actor's and the opposing side; user_one and enemy_one hold one of those picked at
        /// random, or nothing when none lives. An unknown name yields an empty list.
        /// </summary>
        List<GameNpc> _find_main(string s)
        {
            List<GameNpc> tar = new List<GameNpc>();
            switch (s)
            {
                case "user":
                    tar.Add(_tmp_user);
                    break;
                case "all":
                    for (int i = 0; i < _all.Length; i++)
                    {
                        GameNpc p = _all[i];
                        if (p.Hp() == 0) { continue; }
                        tar.Add(p);
                    }
                    break;
                case "user_all":
                    {
                        GameNpc[] aa = Group(_tmp_user);
                        tar = GroupLife(aa);
                    }
                    break;
                case "user_one":
                    {
                        GameNpc[] aa = Group(_tmp_user);
                        List<GameNpc> ls = GroupLife(aa);
                        if (ls.Count != 0)
                        {
                            tar.Add(ls[UnityEngine.Random.Range(0, ls.Count)]);
                        }
                    }
                    break;
                case "enemy_one":
                    {
                        GameNpc[] aa = GroupRival(_tmp_user);
                        List<GameNpc> ls = GroupLife(aa);
                        if (ls.Count != 0)
                        {
                            tar.Add(ls[UnityEngine.Random.Range(0, ls.Count)]);
                        }
                    }
                    break;
                case "enemy_all":
                    {
                        GameNpc[] aa = GroupRival(_tmp_user);
                        tar = GroupLife(aa);
                    }
                    break;
            }
            return tar;
        }

        /// <summary>
        /// Lua callback returning one random number between its two arguments; the bounds pass
        /// through float, so large or very precise values lose precision.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int sys_random(System.IntPtr L)
        {
            double min = LuaDLL.lua_tonumber(L, 1);
            double max = LuaDLL.lua_tonumber(L, 2);
            min = UnityEngine.Random.RandomRange((float)min, (float)max);
            LuaDLL.lua_pushnumber(L, min);
            return 1;
        }

        /// <summary>
        /// The callbacks below share a pattern: argument 1 is a combatant GUID as a Lua number, the
        /// combatant is found through _instance, values are pushed and the return value is how
        /// many. is_buff alone checks for a GUID that matches nobody. This one pushes the level of
        /// skill_id as TestSkill finds it, 0 when the combatant lacks it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_skill(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            int skill_id = (int)(LuaDLL.lua_tonumber(L, 2));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            string[] ss = p.TestSkill(skill_id);
            LuaDLL.lua_pushnumber(L, int.Parse(ss[1]));
            return 1;
        }
        //暴击
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_critical(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Critical());
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_miniDmg(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Mini_DMG());
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_maxDmg(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Max_DMG());
            return 1;
        }

        //命中
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_hitablity(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Hitablity());
            return 1;
        }
        //回避
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_dodg(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Dodg());
            return 1;
        }
        //耐力
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_tou(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Tou());
            return 1;
        }
        //装甲
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_armo(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Armo());
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_exploProof(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Explo_Proof());
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_shellProof(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Shell_Proof());
            return 1;
        }


        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_maxHp(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.MaxHp());
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_hp(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Hp());
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_maxSp(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.MaxSp());
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_sp(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Sp());
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_recover_sp(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.AddSpRound());
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_mob(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.MobID());
            return 1;
        }

        /// <summary>
        /// Pushes 1 when the combatant has a buff with the given id, else 0, including when the
        /// GUID matches nobody.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int is_buff(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            int s_ptr = (int)(LuaDLL.lua_tonumber(L, 2));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            if (p == null)
            {
                LuaDLL.lua_pushnumber(L, 0);
            }
            else if (p.IsBuff(s_ptr))
            {
                LuaDLL.lua_pushnumber(L, 1);
            }
            else
            {
                LuaDLL.lua_pushnumber(L, 0);
            }
            return 1;
        }

        /// <summary>
        /// Returns three values for buff s_ptr on the combatant: the source GUID from s_user, then
        /// the skill id and level from the buff's "id,level" skill attribute. The buff must exist
        /// and carry s_user, which update_dmg adds only when it knows the acting user.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int buff_data(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());

            int s_ptr = (int)(LuaDLL.lua_tonumber(L, 2));
            SecurityElement pp = p.GetBuff(s_ptr);

            string s1 = pp.Attribute("skill");
            string s_user = pp.Attribute("s_user");

            string[] ss = s1.Split(',');

            LuaDLL.lua_pushnumber(L, int.Parse(s_user));
            LuaDLL.lua_pushnumber(L, int.Parse(ss[0]));
            LuaDLL.lua_pushnumber(L, int.Parse(ss[1]));

            return 3;
        }

        /// <summary>
        /// Per-level table value: field is an array in the skill's JSON data and level lv reads
        /// element lv − 1, e.g. [10,20,30] with lv 2 gives 20. A missing skill or field, lv 0 or
        /// below, or lv past the end all give 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int lv_data(System.IntPtr L)
        {
            int skill = (int)(LuaDLL.lua_tonumber(L, 1));
            int lv = (int)(LuaDLL.lua_tonumber(L, 2));
            string field = LuaDLL.lua_tostring(L, 3);
            JSONObject j = game_global._skill.JData(skill.ToString());
            if (j.type == JSONObject.Type.NULL)
            {
                LuaDLL.lua_pushnumber(L, 0);
            }
            else if (!j.HasField(field))
            {
                LuaDLL.lua_pushnumber(L, 0);
            }
            else if (lv <= 0)
            {
                LuaDLL.lua_pushnumber(L, 0);
            }
            else
            {
                JSONObject p = j.GetField(field);
                lv -= 1;
                if (p.list.Count > lv)
                {
                    LuaDLL.lua_pushnumber(L, p.list[lv].n);
                }
                else
                {
                    LuaDLL.lua_pushnumber(L, 0);
                }
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_str(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Str());
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_tac(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Tac());
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_lv(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Lv());
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_mind(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            int nid = (int)(LuaDLL.lua_tonumber(L, 2));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            LuaDLL.lua_pushnumber(L, p.Mind(nid));
            return 1;
        }

        /// <summary>
        /// Attribute field of the element named by the first argument, searched among string
        /// entries, then skills, then buffs; Lua receives the string "NULL" when no element or no
        /// such attribute exists, never nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int attr_xml(System.IntPtr L)
        {
            string skillId = LuaDLL.lua_tostring(L, 1);
            string field = LuaDLL.lua_tostring(L, 2);

            SecurityElement sp = game_global._skill.GetStringXml(skillId);
            if (sp == null)
            {
                sp = game_global._skill.GetSkill(skillId);
            }
            if (sp == null)
            {
                sp = game_global._skill.GetBuff(skillId);
            }

            if (sp == null)
            {
                LuaDLL.lua_pushstring(L, "NULL");
                return 1;
            }

            string str = sp.Attribute(field);
            if (str == null)
            {
                str = "NULL";
            }

            LuaDLL.lua_pushstring(L, str);

            return 1;
        }

        /// <summary>
        /// Pushes 0 when the combatant is on the left side and 1 otherwise, by comparing the found
        /// array with _left.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int user_dir(System.IntPtr L)
        {
            int user_ptr = (int)(LuaDLL.lua_tonumber(L, 1));
            GameNpc p = _instance.GetNpc(user_ptr.ToString());
            GameNpc[] p1 = _instance.Group(p);
            int kind = p1 == _instance._left ? 0 : 1;
            LuaDLL.lua_pushnumber(L, kind);
            return 1;
        }
        
        /// <summary>
        /// Publishes the current actor's target lists as six Lua globals of GUIDs, e.g. enemy GUIDs
        /// 3 and 5 produce s_enemyall = {3,5} and an empty list produces {}. GUIDs go in unquoted,
        /// so they reach Lua as numbers, which is why the callbacks read them with lua_tonumber.
        /// _dfs must hold all six keys.
        /// </summary>
        private void lua_init_a()
        {
            LuaState l1 = _lua;
            string s;
            int i;
            string s1;
            List<GameNpc> ptr = _dfs["user"];
            s1 = null;
            for (i = 0; i < ptr.Count; i++)
            {
                // s1 starts null so the first GUID gets no leading comma; appending to null in C#
                // treats it as an empty string.
                if (s1 != null) { s1 += ","; }
                s1 += ptr[i].GUID();
            }
            s = "s_user = {" + s1 + "}";
            l1.DoString(s);

            ptr = _dfs["user_one"];
            s1 = null;
            for (i = 0; i < ptr.Count; i++)
            {
                if (s1 != null) { s1 += ","; }
                s1 += ptr[i].GUID();
            }
            s = "s_userone = {" + s1 + "}";
            l1.DoString(s);

            ptr = _dfs["user_all"];
            s1 = null;
            for (i = 0; i < ptr.Count; i++)
            {
                if (s1 != null) { s1 += ","; }
                s1 += ptr[i].GUID();
            }
            s = "s_userall = {" + s1 + "}";
            l1.DoString(s);

            ptr = _dfs["enemy_one"];
            s1 = null;
            for (i = 0; i < ptr.Count; i++)
            {
                if (s1 != null) { s1 += ","; }
                s1 += ptr[i].GUID();
            }
            s = "s_enemyone = {" + s1 + "}";
            l1.DoString(s);

            ptr = _dfs["enemy_all"];
            s1 = null;
            for (i = 0; i < ptr.Count; i++)
            {
                if (s1 != null) { s1 += ","; }
                s1 += ptr[i].GUID();
            }
            s = "s_enemyall = {" + s1 + "}";
            l1.DoString(s);

            ptr = _dfs["all"];
            s1 = null;
            for (i = 0; i < ptr.Count; i++)
            {
                if (s1 != null) { s1 += ","; }
                s1 += ptr[i].GUID();
            }
            s = "s_all = {" + s1 + "}";
            l1.DoString(s);

        }

        /// <summary>
        /// Creates a fresh Lua state for this battle, makes this object the target of every static
        /// callback, registers each callback as a Lua global under its own name and then runs the
        /// two base scripts. Registration comes first so the globals already exist while those
        /// scripts execute.
        /// </summary>
        void lua_init()
        {
            _instance = this;
            _lua = new LuaState();
            
            LuaState l1 = _lua;
            LuaCSFunction funcl = new LuaCSFunction(buff_data);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "buff_data");

            funcl = new LuaCSFunction(lv_data);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "lv_data");

            funcl = new LuaCSFunction(attr_skill);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_skill");

            funcl = new LuaCSFunction(attr_mind);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_mind");

            funcl = new LuaCSFunction(attr_recover_sp);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_recover_sp");

            funcl = new LuaCSFunction(attr_lv);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_lv");
            
            funcl = new LuaCSFunction(attr_xml);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_xml");

            funcl = new LuaCSFunction(attr_tac);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_tac");

            funcl = new LuaCSFunction(attr_str);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_str");

            funcl = new LuaCSFunction(attr_mob);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_mob");

            funcl = new LuaCSFunction(attr_sp);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_sp");

            funcl = new LuaCSFunction(attr_maxSp);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_maxSp");

            funcl = new LuaCSFunction(attr_hp);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_hp");

            funcl = new LuaCSFunction(attr_maxHp);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_maxHp");

            funcl = new LuaCSFunction(attr_exploProof);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_exploProof");

            funcl = new LuaCSFunction(attr_shellProof);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_shellProof");

            funcl = new LuaCSFunction(attr_armo);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_armo");

            funcl = new LuaCSFunction(attr_tou);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_tou");


            funcl = new LuaCSFunction(attr_dodg);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_dodg");

            funcl = new LuaCSFunction(attr_hitablity);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_hitablity");

            funcl = new LuaCSFunction(attr_critical);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_critical");

            funcl = new LuaCSFunction(attr_miniDmg);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_miniDmg");

            funcl = new LuaCSFunction(attr_maxDmg);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "attr_maxDmg");
            
            funcl = new LuaCSFunction(sys_random);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "sys_random");

            funcl = new LuaCSFunction(is_buff);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "is_buff");
            
            funcl = new LuaCSFunction(user_dir);
            LuaDLL.lua_pushstdcallcfunction(_lua.L, funcl, 0);
            LuaDLL.lua_setfield(_lua.L, LuaIndexes.LUA_GLOBALSINDEX, "user_dir");


            // s_init must exist once these two scripts have run, since Desc_Init calls it right
            // after this method without a check.
            TextAsset txt = (TextAsset)bundle_loader.LoadLua("s0000");
            l1.DoString(txt.text);

            txt = (TextAsset)bundle_loader.LoadLua("s0001");
            l1.DoString(txt.text);
        }
        int o_toint(object o)
        {
            if (o == null) { return 0; }
            if (o is int) { return (int)o; }
            if (o is string) { return int.Parse((string)o); }
            if (o is double) { return (int)(double)o; }
            if (o is float) { return (int)(float)o; }
            return 0;
        }

        /// <summary>
        /// Converts a Lua value to text: numbers arrive as double and are truncated toward zero,
        /// e.g. 12.7 becomes "12" and -3.5 becomes "-3"; null or any other type gives null.
        /// </summary>
        string o_tostring(object o)
        {
            if (o == null) { return null; }

            if (o is int) { return ((int)o).ToString(); }
            if (o is string) { return (string)o; }
            if (o is double) { return ((int)(double)o).ToString(); }
            if (o is float) { return ((int)(float)o).ToString(); }
            return null;
        }
        /// <summary>
        /// lp ['target'] 目标 ptr
        /// ['update'] 更新指令
        /// ['is_critical'] 是否暴击
        /// ['dmg'] 血量
        /// </summary>
        /// <param name="target"></param>
        /// <param name="lp"></param>
        private SecurityElement update_dmg(GameNpc target, LuaTable lp)
        {
            // Applies one Lua result entry to target and returns a dest element describing it, or
            // null when the entry has no update string. A target GUID in the entry redirects the
            // effect. The first comma-separated part of update selects freeze, hp, sp, buff or
            // skill; an unknown kind changes nothing but is still recorded. The recorded hp and sp
            // are read after the change.
            List<GameNpc> pa;
            GameNpc user = null;
            // The first entry of _dfs["user"] is the acting combatant; it becomes the buff's
            // source.
            if (_dfs != null && _dfs.TryGetValue("user", out pa))
            {
                user = pa[0];
            }
            // String keys are read with a direct cast, so a script must supply them as Lua
            // strings; a number there makes the cast throw.
            string str = (string)lp["target"];
            if (str != null)
            {
                target = GetNpc(str);
            }

            str = (string)lp["update"];
            if (str == null) { return null; }
            string[] ss = str.Split(',');

            string a = ss[0];

            string is_critical = (string)lp["is_critical"];
            if (is_critical == null) { is_critical = "false"; }
            string is_miss = (string)lp["is_miss"];
            if (is_miss == null) { is_miss = "false"; }

            object _dmg = lp["dmg"];
            string dmg_node = o_tostring(_dmg);
            if (dmg_node == null) { dmg_node = "0"; }
            // dmg may arrive as a number, already truncated by o_tostring, or as a string; "12.5"
            // is parsed as float and truncated to 12, and an absent dmg means 0.
            int dmg = (int)(float.Parse(dmg_node));

            string _str = (string)lp["str"];
            int num;
            string num_str, num_str2;

            #region 修改血，技能，buff
            SecurityElement buff_fld = null;

            if (a != null) 
            {
                if (fx == null)
                {
                    fx = new Dictionary<string, int>(5);
                    fx.Add("freeze", 0);
                    fx.Add("hp", 1);
                    fx.Add("sp", 2);
                    fx.Add("buff", 3);
                    fx.Add("skill", 4);
                }
                int idx;
                if (fx.TryGetValue(a, out idx))
                
                switch(idx)
                {
                    case 0:
                        // Any nonzero dmg freezes and 0 unfreezes; Desc_Attack reads the flag
                        // after the start and buff scripts.
                        target._isFreeze = (dmg != 0);
                        break;
                    case 1:
                        // dmg is added, so negative values lower HP: HP 40 with dmg -55 gives -15,
                        // stored as 0 by the clamp.
                        num = target.Hp() + dmg;
                        target.Hp(num);
                        break;
                    case 2:
                        num = target.Sp() + dmg;
                        target.Sp(num);
                        break;
                    case 3:
                        // The buff records its id and round count from the entry, its skill as
                        // "id,level" taken from the entry, else from the Lua globals sys_skill and
                        // sys_level, else 1000 and 1, and the acting user's GUID when known.
                        // AddBuff replaces an existing buff with the same id.
                        buff_fld = new SecurityElement("buff");

                        num_str = (string)lp["id"];
                        buff_fld.AddAttribute("id", num_str);

                        num_str = (string)lp["round"];
                        buff_fld.AddAttribute("round", num_str);

                        num_str = (string)lp["skill"];
                        if (num_str == null)
                        {
                            num_str = o_tostring(_lua["sys_skill"]);
                            if (num_str == null) { num_str = "1000"; }
                        }

                        num_str2 = (string)lp["level"];
                        if (num_str2 == null)
                        {
                            num_str2 = o_tostring(_lua["sys_level"]);
                            if (num_str2 == null) { num_str2 = "1";}
                        }

                        buff_fld.AddAttribute("skill", string.Format("{0},{1}",num_str,num_str2));

                        if (user != null)
                        {
                            buff_fld.AddAttribute("s_user", user.GUID());
                        }
                        target.AddBuff(buff_fld);
                        break;
                    case 4:
                        // Expects update as "skill,slot,id,level"; all three numbers must parse.
                        target.Skill(int.Parse(ss[1]), int.Parse(ss[2]), int.Parse(ss[3]));
                        break;
                }
            }
            #endregion

            // Summary of the effect; callers rename it to buff, on_init or on_start when it comes
            // from those scripts.
            SecurityElement fld = new SecurityElement("dest");
            fld.AddAttribute("GUID",target.GUID());
            fld.AddAttribute("update", a);
            fld.AddAttribute("is_critical", is_critical);
            fld.AddAttribute("is_miss", is_miss);
            fld.AddAttribute("dmg", dmg.ToString());
            fld.AddAttribute("hp", target.Hp().ToString());
            fld.AddAttribute("sp", target.Sp().ToString());

            if (buff_fld != null)
            {
                fld.AddChild(buff_fld);
            }

            if (_str != null)
            {
                fld.AddAttribute("str", _str);
            }

            // Every key of custom must be a string; each value is turned into text, with "NULL"
            // for values that are neither numbers nor strings.
            LuaTable lau = (LuaTable)lp["custom"];
            if (lau != null)
            {
                SecurityElement fld2 = new SecurityElement("custom");
                foreach (object o in lau.Keys)
                {
                    string s2 = (string)o;
                    
                    string s3 = o_tostring(lau[s2]);
                    if (s3 == null) {s3 = "NULL";}

                    fld2.AddAttribute(s2, s3);
                }
                fld.AddChild(fld2);
            }

            return fld;
        }

        /// <summary>
        /// Calls a Lua function with the target's GUID and expects its first return to be a table
        /// of result tables; each is applied through update_dmg and the records produced are
        /// returned. A missing return or table gives an empty list.
        /// </summary>
        List<SecurityElement> lua_playTarget(GameNpc target, LuaFunction f)
        {
            List<SecurityElement> html_list = new List<SecurityElement>();

            object[] obj = f.Call(target.GUID());
           
            if (obj == null) { return html_list; }
            LuaTable n = (LuaTable)obj[0];
            if (n == null) { return html_list; }
            foreach (object p in n.Values)
            {
                LuaTable st1 = (LuaTable)p;
                SecurityElement fld = update_dmg(target, st1);
                if (fld != null)
                {
                    html_list.Add(fld);
                }
            }
            return html_list;
        }

        /// <summary>
        /// Runs the action script for skill at level lv, e.g. skill 2051 loads "s2051", which
        /// defines s_check, s_target and s_attack as globals. A missing or empty script, or an
        /// s_check result of 2, falls back to skill 1000 at the same level, so the 1000 script must
        /// exist and its s_check must not return 2. Result 0 records check 0 and stops; any other
        /// result records skill and check 1 and runs the attack.
        /// </summary>
        private void lua_check(GameNpc att, int skill, int lv, SecurityElement froot)
        {

            if (skill == 0) { skill = 1000; }

            string luaidx = "s" + skill.ToString();
            string txt_code = string.Empty;
            TextAsset txt = (TextAsset)bundle_loader.LoadLua(luaidx);
            if (txt != null)
            {
                txt_code = txt.text;
            }

            if (string.IsNullOrEmpty(txt_code))
            {
                lua_check(att, 1000, lv, froot);
                return;
            }

            _lua.DoString(txt_code);
            LuaFunction func = _lua.GetFunction("s_check");
            object[] obj = func.Call();
            // s_check's first return must be a Lua number.
            int a1 = (int)(double)(obj[0]);

            if (a1 == 0)
            {//攻击判定为失败,但技能成功
                froot.AddAttribute("check", "0");
                return;
            }

            if (a1 == 2)
            {//技能未成功(SP)，执行普通攻击
                lua_check(att, 1000, lv, froot);
                return;
            }

            froot.AddAttribute("skill", string.Format("{0},{1}", skill, lv));
            froot.AddAttribute("check", "1");
            
            lua_attack(froot, skill,lv);
        }

        /// <summary>
        /// s_target must return exactly one table of target GUIDs, otherwise nothing happens.
        /// s_attack then runs once per target with the global sys_target_index set to 0, 1, … in
        /// table order, and every resulting record is appended to froot.
        /// </summary>
        private void lua_attack(SecurityElement froot, int skill, int lv)
        {
            LuaFunction func = _lua.GetFunction("s_target");
            if (func == null) { return; }
            object[] obj = func.Call();

            if (obj.Length != 1) { return; }
            LuaTable n = (LuaTable)obj[0];
            func = _lua.GetFunction("s_attack");
            if (func == null) { return; }

            List<SecurityElement> ptr;
            GameNpc c;

            int idx = 0;
            foreach (object p in n.Values)
            {
                _lua["sys_target_index"] = idx;
                idx++;
                c = GetNpc(p.ToString());
                ptr = lua_playTarget(c, func);
                froot_addChild(froot, ptr);
            }
        }

        /// <summary>
        /// Retags each record before appending, so readers can tell init, start and buff effects
        /// from plain attack effects.
        /// </summary>
        private void froot_addChildAndRename(SecurityElement froot, List<SecurityElement> lt, string new_name)
        {
            for (int i = 0; i < lt.Count; i++)
            {
                lt[i].Tag = new_name;
            }
            froot_addChild(froot, lt);
        }

        private void froot_addChild(SecurityElement froot, List<SecurityElement> lt)
        {
            for (int i = 0; i < lt.Count; i++)
            {
                froot.AddChild(lt[i]);
            }
        }

        /// <summary>
        /// Runs the script "b" plus the buff id for one active buff of att. The buff's skill, level
        /// and source GUID become the Lua globals sys_skill, sys_level and sys_buffSour, so the
        /// buff needs an s_user attribute. Nothing happens when the buff has no definition or
        /// script, or when s_check returns 0. Each record is tagged buff and given bid and skill
        /// attributes.
        /// </summary>
        private void lua_buff(GameNpc att, SecurityElement froot, SecurityElement s_ptr)
        {
            string str = s_ptr.Attribute("skill");
            string[] ss = str.Split(',');

            int sk = int.Parse(ss[0]);
            int lv = int.Parse(ss[1]);

            string str2 = s_ptr.Attribute("id");
            int id = int.Parse(str2);
            // Reparsing normalises the id text, e.g. "007" becomes "7", before it names the
            // definition and the script.
            str2 = id.ToString();

            SecurityElement pq = game_global._skill.GetBuff(str2);
            if(pq==null){return;}

            string luaidx = "b" + str2;
            string txt_code = string.Empty;
            TextAsset txt = (TextAsset)bundle_loader.LoadLua(luaidx);
            if (txt != null)
            {
                txt_code = txt.text;
            }

            if (string.IsNullOrEmpty(txt_code))
            {
                return;
            }

            _lua["sys_skill"] = sk;
            _lua["sys_level"] = lv;
            _lua["sys_buffSour"] = int.Parse(s_ptr.Attribute("s_user"));
            _tmp_target = att;
            _lua.DoString(txt_code);
            LuaFunction func = _lua.GetFunction("s_check");
            object[] obj = func.Call();
            int a1 = (int)(double)(obj[0]);

            if (a1 == 0) { return; }

            func = _lua.GetFunction("s_target");
            if (func == null) { return; }

            LuaTable n = (LuaTable)func.Call()[0];
            func = _lua.GetFunction("s_attack");
            if (func == null) { return; }

            List<SecurityElement> ptr;
            GameNpc c;

            foreach (object p in n.Values)
            {
                c = GetNpc(p.ToString());
                ptr = lua_playTarget(c, func);

                for (a1 = 0; a1 < ptr.Count; a1++)
                {
                    ptr[a1].AddAttribute("bid", str2);
                    ptr[a1].AddAttribute("skill", string.Format("{0},{1}", sk,lv));
                }
                froot_addChildAndRename(froot, ptr, "buff");
            }
        }
        
        /// <summary>
        /// Runs s_init for one combatant at battle start; its records are tagged on_init.
        /// </summary>
        private void lua_npcInit(GameNpc att, SecurityElement froot)
        {
            LuaFunction func = _lua.GetFunction("s_init");
            List<SecurityElement> ptr;
            GameNpc c=att;
            ptr = lua_playTarget(c, func);
            froot_addChildAndRename(froot, ptr, "on_init");
        }

        /// <summary>
        /// Writes the combatant's overrides into its record, after its s_init has run, and records
        /// each as a set element under on_vsc, the shape Apply_Vsc_Update(SecurityElement) reads.
        /// </summary>
        private void vsc_npcInit(GameNpc att, SecurityElement froot)
        {
            if (att._vsc == null) { return; }
            att.Apply_Vsc_Update();

            SecurityElement f = new SecurityElement("on_vsc");
            foreach (vs_com vp in att._vsc)
            {
                SecurityElement fp = new SecurityElement("set");
                fp.AddAttribute(vp.key, vp.val.ToString());
                f.AddChild(fp);
            }
            froot.AddChild(f);
        }

        /// <summary>
        /// npc行动前触发的逻辑
        /// </summary>
        /// <param name="att"></param>
        private void Desc_Start(GameNpc att, SecurityElement froot)
        {
            // Records from s_start are tagged on_start; Desc_Attack ends the turn if they leave
            // the actor at 0 HP.
            LuaFunction func = _lua.GetFunction("s_start");
            List<SecurityElement> ptr;
            GameNpc c = att;
            ptr = lua_playTarget(c, func);
            froot_addChildAndRename(froot, ptr, "on_start");
        }

        /// <summary>
        /// Removes the per-script functions so the next skill or buff script cannot pick up ones
        /// left by the previous script; the null checks in lua_attack and lua_buff depend on this.
        /// </summary>
        private void lua_clear()
        {
            string _code = @"
                s_check = nil
                s_target = nil
                s_attack = nil
                ";
            _lua.DoString(_code);
        }

        /// <summary>
        /// Runs every active buff's script in list order, clearing the script functions after each,
        /// and only then ticks all rounds down once, so a buff with round 1 acts this turn and is
        /// then removed.
        /// </summary>
        private void Desc_Buff(GameNpc att, SecurityElement froot)
        {
            for (int i = 0; i < att._buff.Count; i++)
            {
                SecurityElement p = att._buff[i];
                lua_buff(att, froot, p);
                lua_clear();
            }
            att.BuffNext();
        }

        /// <summary>
        /// One combatant's turn: pick this round's skill from the rotation, expose it as sys_skill
        /// and sys_level, run the start script, then the buffs, then the skill. The turn ends early
        /// if either earlier stage leaves the actor at 0 HP or frozen.
        /// </summary>
        private void Desc_Attack(GameNpc att, int round, SecurityElement froot)
        {
            
            // A freeze set before this turn is cleared here, so only a freeze applied by this
            // turn's start or buff scripts blocks the attack.
            att._isFreeze = false;

            string str = att.SkillRound(round);
            string[] ss = str.Split(',');
            if (ss.Length != 2) { ss[0] = "1000"; ss[1] = "1"; }
            _lua.DoString(string.Format("sys_skill = {0}", ss[0]));
            _lua.DoString(string.Format("sys_level = {0}", ss[1]));
            
            Desc_Start(att, froot); 
            if (att.Hp() == 0) { return; }           
            
            Desc_Buff(att, froot);
            if (att.Hp() == 0) { return; }
            
            if (att._isFreeze) { return; }

            // Set again because lua_buff overwrote sys_skill and sys_level with each buff's own
            // values; sys_buffSour goes back to 0 for a direct action.
            _lua.DoString(string.Format("sys_skill = {0}", ss[0]));
            
            _lua.DoString(string.Format("sys_level = {0}", ss[1]));
            
            _lua["sys_buffSour"] =0;
            
            lua_check(att, int.Parse(ss[0]), int.Parse(ss[1]), froot);
            lua_clear();
        }

        /// <summary>
        /// Plays one round. Lua sees sys_round one-based (round val 0 is sys_round 1) and
        /// sys_fightKind. s_roundBegin decides first: is_continue 0 marks the round as an escape
        /// and no one acts. Otherwise each combatant still alive when its turn comes acts in _all
        /// order, so one killed earlier in the round is skipped.
        /// </summary>
        private void Desc_Round(SecurityElement froot)
        {
            string _s = froot.Attribute("val");
            int ri = int.Parse(_s);

            _lua.DoString(string.Format("sys_round = {0}", ri + 1));
            _lua.DoString(string.Format("sys_fightKind = {0}", _map._fightKind));

            LuaFunction aaa = _lua.GetFunction("s_roundBegin");
            LuaTable aa = (LuaTable)aaa.Call()[0];
            // is_continue must be present and a Lua number.
            int _bContinue = (int)(double)aa["is_continue"];
            if (_bContinue == 0)
            {
                froot.AddAttribute("mode", "escape");
                return;
            }
            
            int p;

            for (p = 0; p < _all.Length; p++)
            {
                GameNpc att = _all[p];
                if(att.Hp() ==0){continue;}
                _tmp_user = att;
                // Targets are recomputed for every actor, so deaths earlier in the round are
                // reflected; the random one-target picks are made here, before the scripts run.
                _dfs = new Dictionary<string, List<GameNpc>>();
                _dfs["enemy_one"] = _find_main("enemy_one");
                _dfs["enemy_all"] = _find_main("enemy_all");
                _dfs["user"] = _find_main("user");
                _dfs["user_one"] = _find_main("user_one");
                _dfs["user_all"] = _find_main("user_all");
                _dfs["all"] = _find_main("all");

                lua_init_a();
                SecurityElement pr = new SecurityElement("active");
                pr.AddAttribute("GUID",att.GUID());
                Desc_Attack(att, ri, pr);
                froot.AddChild(pr);
                _act_count++;
            }
        }

        /// <summary>
        /// Plays rounds until the left side is wiped out, then the right, or a round ends in
        /// escape; the loop has no other limit. _round ends as the number of rounds played, e.g. 3
        /// after rounds 0, 1 and 2.
        /// </summary>
        private void Desc_Battle(SecurityElement froot)
        {
            int i = 0;
            while (true)
            {
                SecurityElement p = new SecurityElement("round");
                p.AddAttribute("val", i.ToString());
                froot.AddChild(p);
                i++;

                Desc_Round(p);

                //0我 1敌方
                if (IsOver(0))
                {
                    break;
                }
                if (IsOver(1))
                {
                    break;
                }

                string _s = p.Attribute("mode");
                if (_s == "escape") {
                    break;
                }
            }
            _round = i;
        }

        /// <summary>
        /// Starts Lua before anything else, then records for each combatant in turn order its
        /// s_init effects followed by its overrides.
        /// </summary>
        private void Desc_Init(SecurityElement froot)
        {
            lua_init();
            for (int i = 0; i < _all.Length; i++)
            {
                SecurityElement p = new SecurityElement("npc");
                p.AddAttribute("GUID", _all[i].GUID());
                lua_npcInit(_all[i], p);
                vsc_npcInit(_all[i], p);
                froot.AddChild(p);
            }
        }

        /// <summary>
        /// val 1 when the left side is wiped out (tested first, so it also covers both sides at 0),
        /// 0 when only the right is, -1 when neither is, which happens after an escape.
        /// </summary>
        private void Desc_Clearing(SecurityElement froot)
        {
            if (IsOver(0))
            {
                froot.AddAttribute("val", "1");
            }
            else if(IsOver(1))
            {
                froot.AddAttribute("val", "0");
            }
            else
            {
                froot.AddAttribute("val", "-1");
            }
        }

        /// <summary>
        /// Descending DEX with nulls last, e.g. DEX 30 sorts before DEX 12.
        /// </summary>
        int DexSort(GameNpc a, GameNpc b)
        {
            if (a == null) { return 1; }
            if (b == null) { return -1; }
            if (a.Dex() > b.Dex()) { return -1; }
            if (a.Dex() < b.Dex()) { return 1; }
            return 0;
        }

        /// <summary>
        /// Appends the non-null members of aa after the first null slot of dest; dest must have
        /// room, which Play and PlayFightXml ensure by sizing it to both sides together.
        /// </summary>
        void push_(GameNpc[] aa, GameNpc[] dest)
        {
            int i;
            for (i = 0; i < dest.Length; i++)
            {
                if (dest[i] == null) { break; }
            }

            foreach (GameNpc n in aa)
            {
                if (n == null) { continue; }
                dest[i] = n;
                i++;
            }
        }

        private void Desc_DexSort(GameNpc[] npcs, SecurityElement froot)
        {
            for (int i = 0; i < npcs.Length; i++)
            {
                GameNpc p = npcs[i];
                if (p == null) { break; }
                SecurityElement p2 = new SecurityElement("npc");
                p2.AddAttribute("GUID",p.GUID());
                froot.AddChild(p2);
            }
        }

        /// <summary>
        /// Describes one combatant for the group section: GUID, MOBID, maxima, and the _toString
        /// JSON as text, the shape the SecurityElement versions of init_npcs and EnemyCreate read
        /// back.
        /// </summary>
        private void Desc_Npc(GameNpc na, SecurityElement froot)
        {
            SecurityElement p = new SecurityElement("npc");
            p.AddAttribute("GUID", na.GUID());
            p.AddAttribute("mob", na.MobID().ToString());
            p.AddAttribute("MAX_HP", na.MaxHp().ToString());
            p.AddAttribute("MAX_SP", na.MaxSp().ToString());

            p.Text = na._toString();
            froot.AddChild(p);
        }

        /// <summary>
        /// 建立我方攻击状况
        /// </summary>
        /// <param name="froot"></param>
        private void Desc_My(SecurityElement froot)
        {
            // The left side goes under a left element in _npc order.
            SecurityElement p = new SecurityElement("left");
            for (int i = 0; i < _npc.Length; i++)
            {
                Desc_Npc(_npc[i], p);
            }
            froot.AddChild(p);
        }

        private void Desc_Enemy(SecurityElement froot)
        {
            // The right side goes under a right element in the map's enemy order.
            SecurityElement p = new SecurityElement("right");
            for (int i = 0; i < _map._npcs.Length; i++)
            {
                GameNpc na = _map._npcs[i];

                Desc_Npc(na, p);
            }

            froot.AddChild(p);
        }
    }
}
