/*
 * Shows one mercenary portrait with a name, a status label, a name background coloured by
 * occupation, and a lock chain. Attach(int r) loads table entry r+1, the player's mercenary at
 * index r, and whether that slot is open. Start binds the widgets, and Attach redraws through
 * update_update only once _name is bound. Clicks on the portrait and the status label call _update
 * and _participat, but only for open mercenaries.
 */
using UnityEngine;

public class itemGirl : itemBase
{
    public delegate void on_update(itemGirl g);
    UILabel _name;
    UILabel _name2;
    UISprite _name_bk;
    UISprite _pic_bk;
    UISprite _pic;
    GameObject _chain;
    
    public Mercenary_Main.RData _user;
    public DataType.RMercenary _data;

    public on_update _update;
    public on_update _participat;
    public bool _is_select;
    int _index;

    /// <summary>
    /// Searches _data's skill list in order and returns the position of the first matching ID, or
    /// -1 if none matches.
    /// </summary>
    public int skill_index(int skill_id)
    {
        for (int i = 0; i < _data.SkillS.Skill.Length; ++i)
        {
            if (_data.SkillS.Skill[i].ID == skill_id)
                return i;
        }
        return -1;
    }

    public void AttachUpdate()
    {
        Attach(_index);
    }
    /// <summary>
    /// Snapshots _data through a serialize/deserialize round trip before re-attaching. It then
    /// passes the snapshot's Fight and the newly attached _data's Fight to PlayerData.swap_fight.
    /// </summary>
    public void AttachUpdateAndShow()
    {
        CGEngine.Memory.ByteArrayBuffer b = new CGEngine.Memory.ByteArrayBuffer();
        _data.Serialize(b);
        DataType.RMercenary copy = new DataType.RMercenary();
        copy.Deserialize(b);
        AttachUpdate();
        PlayerData.swap_fight(copy.Fight, _data.Fight);
    }
    public void Attach(int r)
    {
        // Table IDs are one-based, so index 0 reads entry 1.
        Attach(Mercenary_Main.Data(r + 1));
        _data = PlayerData.MercenaryS.Mercenary[r];
        // If the table lookup left _user null, an empty RData is used instead.
        if (null == _user) _user = new Mercenary_Main.RData();
        _index = r;
        _is_select = PlayerData.MercenaryIsOpen((byte)r);
        if (null != _name)
        {
            update_update();
        }
    }
    public void Attach(Mercenary_Main.RData r)
    {
        _user = r;
        if (null != _name)
        {
            update_update();
        }
    }
    void Start()
    {
        _name_bk = transform.FindChild("job_1").GetComponent<UISprite>()as UISprite;
        _name = transform.FindChild("job_1").FindChild("Label_1").GetComponent<UILabel>()as UILabel;
        _pic = transform.FindChild("G01").GetComponent<UISprite>() as UISprite;
        _pic_bk = transform.FindChild("base").GetComponent<UISprite>() as UISprite;
        _name2 = transform.FindChild("name").GetComponent<UILabel>() as UILabel;
        _chain = transform.FindChild("Chain").gameObject;
        UIEventListener.Get(gameObject.FindChild("G01").gameObject).onClick = new UIEventListener.VoidDelegate(ButtonClick);
        UIEventListener.Get(gameObject.FindChild("job_1").gameObject).onClick = ButtonParticipat;
        update_update();
    }
    void ButtonParticipat(GameObject button)
    {
        if (!_is_select) return;
        if (null != _participat) _participat(this);
    }
    void ButtonClick(GameObject button)
    {
        if (!_is_select) return;
        if (null != _update) _update(this);
    }
    public void set_focus(bool b)
    {
        if (null == _pic_bk) _pic_bk = transform.FindChild("base").GetComponent<UISprite>() as UISprite;
        _pic_bk.gameObject.SetActive(b);
    }
    void update_update()
    {
        game_data.soldier_icon(_pic, _user.Pic);
        _name2.text = _user.Name;
        // The chain is visible exactly when the mercenary is not open.
        _chain.SetActive(!_is_select);
        // A locked entry shows string 112 formatted with _user.Lv over a portrait dimmed to half
        // grey. An open entry shows string 134 or 135, depending on Participat, over a full-colour
        // portrait.
        if (!_is_select)
        {
            string s = game_global._string.UiString("112");
            s = string.Format(s, _user.Lv);
            _name.text = s;

            _pic.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            if (_data.Participat) _name.text = game_global._string.UiString("134");
            else _name.text = game_global._string.UiString("135");
            _pic.color = new Color(1, 1, 1);
        }
        // Occupation 1, 2 and 3 colour the name background green, brown and blue; occupation 3
        // gives (69, 136, 199)/255. Any other value keeps the previous colour.
        if (3 == _user.Occupation)
        {
            _name_bk.color = new Color(69f / 255f, 136f / 255f, 199f / 255f);
        }
        if (1 == _user.Occupation)
        {
            _name_bk.color = new Color(90f / 255f, 182f / 255f, 94f / 255f);
        }
        if (2 == _user.Occupation)
        {
            _name_bk.color = new Color(141f / 255f, 87f / 255f, 38f / 255f);
        }
    }
    /// <summary>
    /// Both values are read directly from _data.Fight, and no occupation lookup happens here.
    /// </summary>
    public int OccupationToMaxDMG()
    {
        return _data.Fight.Max_DMG;
    }
    public int OccupationToMiniDMG()
    {
        return _data.Fight.Mini_DMG;
    }
    void Update()
    {

    }
}
