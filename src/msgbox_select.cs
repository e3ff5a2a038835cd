/*
 * Shows a vertical list of itemInfo cards, one per equipment entry handed in through Attach.
 * Attach must run before Start, since Start reads _src.Count. AttachCheck optionally marks cards:
 * each card's check flag starts as the opposite of the given flag and becomes that flag when its
 * equipment is in the check list. The R button calls UpdateAll and closes, and GetSource exposes
 * the card array.
 */
using UnityEngine;
using DataType;

public class msgbox_select : msgbox_base
{
    /// <summary>
    /// One card per _src entry, in the same order, built in Start.
    /// </summary>
    private itemInfo[]                  _infos;

    private System.Collections.Generic.List<REquip> _src;
    private System.Collections.Generic.List<REquip> _wcheck;
    private bool _wb;

    public override object GetSource()
    {
        return _infos;
    }
    
    public void Attach(System.Collections.Generic.List<REquip> src)
    {
        _src = src;        
    }

    public void AttachCheck(System.Collections.Generic.List<REquip> src, bool b)
    {
        _wcheck = src;
        _wb = b;
    }

    // Use this for initialization
    void Start()
    {
        var bt_x = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(bt_x.gameObject).onClick = ButtonClose;

        var bt_y = transform.FindChild("INFO_button_Y").GetComponent<UIButton>();
        // The Y button is hidden and the R button is moved into its place and relabelled, leaving
        // a single confirm button.
        bt_y.gameObject.SetActive(false);

        var bt_r = transform.FindChild("INFO_button_R").GetComponent<UIButton>();
        bt_r.transform.localPosition = new Vector3(2, -378, 1);
        bt_r.gameObject.SetActive(true);
        var objr = Extension.FindChild(bt_r, "R_Label");
        objr.GetComponent<UILabel>().text = game_global._string.UiString("2519");
        
        UIEventListener.Get(bt_r.gameObject).onClick = ButtonEnter;

        var pf = bundle_loader.LoadUI("obj_info");

        var uv = transform.FindChild("Scroll View").GetComponent<UIPanel>();
        uv.depth = Plane() + 1;

        var sp = Extension.FindChild(uv,"Sprite").transform;

        GameObject o;
        var off = new Vector2(-138, 91);
        // Cards step 405 units down from (-138, 91), so the second card sits at y = 91 - 405 =
        // -314.
        var step = new Vector2(0, -405);

        _infos = new itemInfo[_src.Count];

        for (var i = 0; i < _src.Count; i++)
        {
            var val = _src[i];

            o = (GameObject)Instantiate(pf);
            o.transform.parent = sp;
            o.transform.localPosition = new Vector3(off.x + step.x * i, off.y + step.y * i, 0);
            o.transform.localScale = new Vector3(1, 1, 1);

            var it = o.GetComponent<itemInfo>();
            it.Attach(itemInfo.Mode.M_ELIT, val);

            _infos[i] = it;
        }

        // Runs only after AttachCheck. For example, with _wb true, cards whose equipment appears
        // in _wcheck get check true and all others false.
        if (_wcheck != null)
        {
            for (var i = 0; i < _infos.Length; i++)
            {
                _infos[i]._cmdp = new itemInfo.Cmd();
                _infos[i]._cmdp.check = !_wb;

                for (var j = 0; j < _wcheck.Count; j++)
                {
                    // Entries are matched with ==, so the outcome follows REquip's equality.
                    if (_infos[i]._src == _wcheck[j])
                    {
                        _infos[i]._cmdp.check = _wb;
                    }
                }
            }
        }


        // Rewinds the scroll view once the cards exist, so it opens at its starting position over
        // the new content.
        uv.GetComponent<UIScrollView>().ResetPosition();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ButtonEnter(GameObject button)
    {
        UpdateAll();
        ButtonClose(null);
    }
}
