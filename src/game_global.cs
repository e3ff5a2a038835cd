/*
 * Holds shared static state and helpers. Data tables load XML text from the data bundle through
 * SecurityParser and index every second-level node as "section.id", so each lookup is a single
 * dictionary hit. GameString returns the key itself for missing text, while GameSkill returns null
 * or a fallback. Network errors become message boxes or red floating lines through the string
 * table. TimeCallBack adds a start hook and an interval to per-frame Loop calls. The sound and
 * tank-preview members do nothing or return blank objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using Mono.Xml;
using UnityEngine;

// 全域狀態: 字串表, 技能表, 說明, 教學, 提示, 選項, 錯誤旗標, XML 工具, 音效
public static class game_global
{
    public const int _ERROR_BUNDLE = 1;         // 下載/讀取 assetbundle 失敗
    public const int _ERROR_TERMINATION = 2;    // 已處理, 不再繼續
    public static int _error = 0;

    public static string _language = string.Empty;
    public static string _serverHost = string.Empty;
    public static bool _opt_sound_bgm = true;
    public static bool _opt_sound_effect = true;

    public static GameString _string;
    public static GameSkill _skill;
    public static GameHelp _help;
    public static game_teach _teach;
    public static game_tip _tip;

    #region 資料表
    // 讀 data bundle 的 XML 文字 (有語系時 id_<語系>)
    static SecurityElement LoadXml(string id)
    {
        // With _language "en", id "string" loads "string_en"; the plain id is not tried as a
        // fallback.
        if (_language != string.Empty)
            id += string.Format("_{0}", _language);
        SecurityParser parser = new SecurityParser();
        parser.LoadXml(((TextAsset)bundle_loader.LoadData(id)).text);
        return parser.ToXml();
    }

    // 依 id 屬性索引 root 下每一區的節點: 區名.id
    static Dictionary<string, SecurityElement> Index(SecurityElement root)
    {
        Dictionary<string, SecurityElement> d = new Dictionary<string, SecurityElement>();
        // A root or section with no children adds nothing. Nodes that share a section and id keep
        // only the last one.
        if (root.Children == null)
            return d;
        foreach (SecurityElement sec in root.Children)
        {
            if (sec.Children == null)
                continue;
            // <ui><s id="12"> is stored as "ui.12"; the node's own tag is not part of the key.
            foreach (SecurityElement e in sec.Children)
                d[sec.Tag + "." + e.Attribute("id")] = e;
        }
        return d;
    }

    // 字串表 (data/string.xml): <root><ui><s id="..">文字</s>..</ui><flog>..</flog>..</root>
    public class GameString
    {
        Dictionary<string, SecurityElement> _s;

        public GameString()
        {
            _s = Index(LoadXml("string"));
        }

        // key = 區名.id; 沒有的字串顯示 key
        public string Get(string key)
        {
            SecurityElement e;
            // For example, UiString("228") with no entry shows "ui.228" on screen.
            if (!_s.TryGetValue(key, out e))
                return key;
            return e.Text;
        }

        public string UiString(string id) { return Get("ui." + id); }
        public string Flog(string id) { return Get("flog." + id); }
        public string Elit(string id) { return Get("elit." + id); }
        public string Reform(string id) { return Get("reform." + id); }
        public string KindName(string id) { return Get("kind." + id); }
        public string Skill(string id) { return Get("skill." + id); }
        public string Occupation(int occ) { return Get("occupation." + occ); }

        // 伺服器回覆失敗的說明: neterr.<訊息>_<結果碼>, 否則通用說明
        string NetErrorText(string code, int res)
        {
            // A specific text is tried first, e.g. "neterr.030_001_5". Otherwise neterr.default is
            // formatted with {0} as the message code and {1} as the result.
            string key = string.Format("neterr.{0}_{1}", code, res);
            if (_s.ContainsKey(key))
                return Get(key);
            return string.Format(Get("neterr.default"), code, res);
        }

        public void NetError(msgbox_base parent, string code, int res)
        {
            UI_Msgbox.MsgBox_Text(parent, null, NetErrorText(code, res));
        }

        public void NetError_fastlog(msgbox_base parent, string code, int res)
        {
            // Shows the error as a red floating line instead of a message box.
            fast_log(NetErrorText(code, res), 1, 0, 0);
        }
    }

    // 技能, 狀態, 音效, 戰鬥字串與設定 (data/skill.xml): <root><config ../><skill><s id=..>..</skill><buff>..<sound>..<string>..<json>..</root>
    public class GameSkill
    {
        public SecurityElement _l_config;
        Dictionary<string, SecurityElement> _s;

        public GameSkill()
        {
            SecurityElement root = LoadXml("skill");
            // _l_config holds the first <config> child of the root, or null if there is none.
            _l_config = XmlGetChild(root, "config");
            _s = Index(root);
        }

        SecurityElement Find(string kind, string id)
        {
            SecurityElement e;
            // A missing entry leaves e null, so each Get* below returns null for unknown ids.
            _s.TryGetValue(kind + "." + id, out e);
            return e;
        }

        public SecurityElement GetSkill(string id) { return Find("skill", id); }
        public SecurityElement GetBuff(string id) { return Find("buff", id); }
        public SecurityElement GetSoundXml(string id) { return Find("sound", id); }
        public SecurityElement GetStringXml(string id) { return Find("string", id); }

        public string GetSkillName(string id)
        {
            SecurityElement e = GetSkill(id);
            return e == null ? string.Empty : e.Attribute("name");
        }

        public string GetString(string id)
        {
            SecurityElement e = GetStringXml(id);
            // A missing string falls back to the id, while GetSkillName gives an empty string
            // instead.
            return e == null ? id : e.Text;
        }

        // 技能各等級數值: {"名稱":[lv1,lv2,..],..}
        public JSONObject JData(string id)
        {
            SecurityElement e = Find("json", id);
            // Missing data gives a JSON object of type NULL instead of null.
            return e == null ? new JSONObject(JSONObject.Type.NULL) : new JSONObject(e.Text);
        }
    }

    // 各介面的說明 (UiHelp_Main); 沒有時 null
    public class GameHelp
    {
        public string Get(string id)
        {
            return UiHelp_Main.Data(id).Desc;
        }
    }

    // 定時回呼: 第一次 Loop 時 OnStart (以 set_time 設間隔), 之後每隔一段時間 OnRun
    public abstract class TimeCallBack
    {
        bool _started = false;
        float _interval = 0;
        float _next = 0;

        protected abstract void OnStart();
        protected abstract void OnRun();

        protected void set_time(float t)
        {
            _interval = t;
        }

        /// <summary>
        /// The first call runs OnStart and then OnRun in the same call, because _next is set to the
        /// current time. After that, OnRun runs once per interval: with interval 2 and a call every
        /// frame, it runs at about 0, 2 and 4 seconds. An interval of 0 runs OnRun on every call. A
        /// later set_time changes the spacing from the next run onward.
        /// </summary>
        public void Loop()
        {
            if (!_started)
            {
                _started = true;
                OnStart();
                _next = Time.time;
            }
            if (Time.time < _next)
                return;
            _next = Time.time + _interval;
            OnRun();
        }
    }
    #endregion

    #region 工具
    public static SecurityElement XmlGetChild(SecurityElement e, string tag)
    {
        if (e == null || e.Children == null)
            return null;
        foreach (SecurityElement c in e.Children)
        {
            if (c.Tag == tag)
                return c;
        }
        return null;
    }

    public static ArrayList XmlGetChilds(SecurityElement e, string tag)
    {
        ArrayList a = new ArrayList();
        if (e == null || e.Children == null)
            return a;
        foreach (SecurityElement c in e.Children)
        {
            if (c.Tag == tag)
                a.Add(c);
        }
        return a;
    }

    public static void XmlSetAttr(SecurityElement e, string name, string value)
    {
        // Creates the attribute table when the element has none. The value is stored XML-escaped,
        // and a repeated name overwrites the old value.
        Hashtable attrs = e.Attributes ?? new Hashtable();
        attrs[name] = SecurityElement.Escape(value);
        e.Attributes = attrs;
    }

    // 文字中的 "\n" 換成換行
    public static string update_new_line(string s)
    {
        if (s == null)
            return string.Empty;
        // A null string gives an empty string rather than an exception.
        return s.Replace("\\n", "\n");
    }

    // "1.5" 秒, 或 "分:秒", "時:分:秒"
    public static float TimeStringToFloat(string s)
    {
        if (string.IsNullOrEmpty(s))
            return 0;
        float t = 0;
        // Each ':' part multiplies the total so far by 60: "1:30" gives 90, "1:00:05" gives 3605
        // and "1.5" gives 1.5. Invariant culture keeps '.' as the decimal point in every locale,
        // and a non-numeric part throws FormatException.
        foreach (string p in s.Split(':'))
            t = t * 60 + float.Parse(p, System.Globalization.CultureInfo.InvariantCulture);
        return t;
    }

    public static void write_file(string fname, string text)
    {
        // Creates the file, or overwrites it, under the app's persistent data folder.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, fname), text);
    }

    public static bool is_sprite(UIAtlas atlas, string name)
    {
        // Returns false for a null atlas instead of throwing.
        return atlas != null && atlas.GetSprite(name) != null;
    }

    // 浮動訊息
    public static void fast_log(string text, float r = 1, float g = 1, float b = 1)
    {
        Debug.Log("[fast_log] " + text);
        // The line is also written to the Unity console. On screen it shows only while some
        // UI_Flog instance is updating.
        UI_Flog.Add(text, new Color(r, g, b));
    }

    // 預製物沒有各語系的字型可換: 文字都由字串表來
    public static void set_change_language(GameObject go)
    {
    }

    // 每個畫面更新: 戰鬥
    public static void loop()
    {
        battle_ctrl.loop();
    }
    #endregion

    #region 音效 (此處沒有聲音輸出)
    public static void apply_opt()
    {
    }

    public static void SoundPlayBackground(string file)
    {
    }

    public static void SoundPlayMove()
    {
    }

    public static void SoundStopMove()
    {
    }

    public static void SoundPlayOne(string file)
    {
    }

    public static void SoundPlayOneXml(string id)
    {
    }
    #endregion

    #region 坦克預覽 (沒有繪圖: 空白圖像)
    public static GameObject create_tank_for_avater(int id) { return new GameObject("tank_avater_" + id); }
    public static GameObject create_tank_for_item(int id) { return new GameObject("tank_item_" + id); }
    public static GameObject create_tank_for_mob(int id) { return new GameObject("tank_mob_" + id); }
    public static Texture2D create_tank_for_image(int id) { return TankImage("tank_" + id); }
    public static Texture2D create_tank_for_image2(string mob) { return TankImage("tank_" + mob); }
    public static Texture2D create_tank_for_image_mob(int id) { return TankImage("tank_mob_" + id); }

    static Texture2D TankImage(string name)
    {
        // Returns a 1x1 texture named after the request, so callers still get a real object.
        Texture2D t = new Texture2D(1, 1);
        t.name = name;
        return t;
    }
    #endregion
}
