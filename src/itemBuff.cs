/*
 * Shows one timed bonus as a row with an icon, a title and a second line holding the remaining
 * time and an optional value. Data arrives either as an RTimeBufAdd or as an RNet_ServerActive,
 * which is converted into one before the same path runs. Kind 1, 2 and 3 select the exp, gold and
 * treasure layouts. Apply writes to _icon and both labels, so they must already be bound, by
 * Initialize or in the inspector, before it is called.
 */
using UnityEngine;

public class itemBuff : itemBase
{
    public UILabel _txt1;
    public UILabel _txt2;
    public UISprite _icon;

    private DataType.RTimeBufAdd _rtp;
    private RNet_ServerActive _rsa;

    public void Initialize()
    {
        _txt1 = transform.FindChild("item_info_1").GetComponent<UILabel>()as UILabel;
        _txt2 = transform.FindChild("item_info_2").GetComponent<UILabel>()as UILabel;
        _icon = transform.FindChild("buff").GetComponent<UISprite>()as UISprite;
    }

    public void Apply(RNet_ServerActive p)
    {
        _rsa = p;

        _rtp = new DataType.RTimeBufAdd();
        _rtp.Kind = _rsa.ID;
        // Discount is scaled by 100 and cast to ushort, so 0.25 becomes 25.
        _rtp.Value = (ushort)(_rsa.Discount * 100);
        _rtp.StartDate = _rsa.StartDate;
        _rtp.ExpireDate = _rsa.EndDate;

        Apply(_rtp);
    }

    public void Apply(DataType.RTimeBufAdd p)
    {
        _rtp = p;

        if (1 == p.Kind) set_icon_exp();
        if (2 == p.Kind) set_icon_gold();
        // Any other Kind leaves the icon and both labels unchanged.
        if (3 == p.Kind) set_icon_treasure();
    }
    /// <summary>
    /// Overwrites only the title, using alternate strings for the same three kinds. It reads _rtp,
    /// so an earlier Apply is required.
    /// </summary>
    public void rename()
    {
        if (1 == _rtp.Kind) _txt1.text = game_global._string.UiString("2657");
        if (2 == _rtp.Kind) _txt1.text = game_global._string.UiString("2658");
        if (3 == _rtp.Kind) _txt1.text = game_global._string.UiString("2659");
    }

    /// <summary>
    /// Picks one of three states from server time: before StartDate, at or after ExpireDate, or
    /// running. When running, it shows days, hours and minutes left; a bonus ending 1 day, 2 hours
    /// and 30 minutes from now formats as 1, 2, 30.
    /// </summary>
    string TimeString()
    {
        System.DateTime now = PlayerData.Init().ServerTime;

        if (now < _rtp.StartDate)
            return game_global._string.UiString("2674");//not yet

        if (now >= _rtp.ExpireDate)
            return game_global._string.UiString("2678");//out of time

        System.TimeSpan span = _rtp.ExpireDate - now;
        string str = game_global._string.UiString("2631");
        return string.Format(str, span.Days, span.Hours, span.Minutes);
    }
    public void set_icon_exp()
    {
        _icon.spriteName = "113_buff_3";
        _txt1.text = game_global._string.UiString("2628");
        string s1 = TimeString();
        string s2 = string.Empty;
        // A Value of 0 leaves the second part empty, so the label shows only the time string
        // followed by a newline.
        if (0 != _rtp.Value) s2 = string.Format(game_global._string.UiString("2632"), _rtp.Value);
        _txt2.text = s1 + "\n" + s2;
    }
    public void set_icon_treasure()
    {
        _icon.spriteName = "113_buff_1";
        _txt1.text = game_global._string.UiString("2630");
        string s1 = TimeString();
        string s2 = string.Empty;
        if (0 != _rtp.Value) s2 = string.Format(game_global._string.UiString("2634"), _rtp.Value);
        _txt2.text = s1 + "\n" + s2;
    }
    public void set_icon_gold()
    {
        _icon.spriteName = "113_buff_2"; 
        _txt1.text = game_global._string.UiString("2629");
        string s1 = TimeString();
        string s2 = string.Empty;
        if (0 != _rtp.Value) s2 = string.Format(game_global._string.UiString("2633"), _rtp.Value);
        _txt2.text = s1 + "\n" + s2;
    }
    void Start()
    {
        if (null == _txt1) Initialize();
    }

    void Update()
    {
    }
}
