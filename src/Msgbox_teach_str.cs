/*
 * Shows a list of teaching strings one page at a time in a single label, with next and back
 * buttons. The caller must pass the pages through SetString(string[]) before Start runs, because
 * Start shows page 0 straight away.
 */
using UnityEngine;

public class msgbox_teach_str : msgbox_base
{
    public UIButton _btnNext;
    public UIButton _btnBack;

    string[] _ss;
    int _curr;

    public void Initialize()
    {
        _btnBack = transform.FindChild("Font_button").GetComponent<UIButton>();
        UIEventListener.Get(_btnBack.gameObject).onClick = ButtonBack;

        _btnNext = transform.FindChild("Next_button").GetComponent<UIButton>();
        UIEventListener.Get(_btnNext.gameObject).onClick = ButtonNext;
    }

    /// <summary>
    /// Only stores the array; nothing is drawn until Start or a button press calls the
    /// single-string overload.
    /// </summary>
    public void SetString(string[] ss)
    {
        _ss = ss;
    }

    public void SetString(string s)
    {
        UILabel l = transform.FindChild("CH_pic").FindChild("item_info_1").GetComponent<UILabel>();
        l.text = game_global.update_new_line(s);
    }

    public void SetIcon(int occ)
    {
        // icon
        UISprite ico = transform.FindChild("CH_pic").FindChild("CH").GetComponent<UISprite>();
        game_data.icon_occupation(ico, occ);
    }

    void ButtonNext(GameObject button)
    {
        _curr++;

        // Stepping past the last page closes the box instead of drawing a page, so with 3 pages
        // the third Next press closes it.
        if (_curr >= _ss.Length)
        {
            ButtonClose(null);
            return;
        }

        SetString(_ss[_curr]);
    }

    void ButtonBack(GameObject button)
    {
        _curr--;
        // Back stops at the first page, so repeated presses keep showing page 0.
        if (_curr < 0) _curr = 0;
        SetString(_ss[_curr]);
    }

    void Start()
    {
        Initialize();
       
        _curr = 0;
        SetString(_ss[_curr]);
    }

    void Update()
    {

    }
}
