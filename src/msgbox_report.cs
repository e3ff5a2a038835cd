/*
 * Fills a scrollable battle-report dialog with one obj_vs row per battle entry, taken from _report
 * or _rp2, which the caller must assign before Start runs. Start wires the close button and lifts
 * the scroll panel above the dialog's plane. It then picks title and header strings for the report
 * kind and hands each row its entry plus a back-reference to this box.
 */
using UnityEngine;
using DataType;

public class msgbox_report : msgbox_base
{
    /// <summary>
    /// Mail battle report; when set, entries 0 to Battle.Count - 1 of Battle.ReportS each become a
    /// row.
    /// </summary>
    public RMail_Report _report;
    /// <summary>
    /// Brigade PvP report; when set, every element of Item becomes a row.
    /// </summary>
    public RBrigadePvpReportS _rp2;

    // Use this for initialization
    void Start()
    {
        var bt_x = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(bt_x.gameObject).onClick = ButtonClose;


        var uv = transform.FindChild("Scroll_View").GetComponent<UIScrollView>();
        uv.GetComponent<UIPanel>().depth = Plane() + 3;


        var outlab = transform.FindChild("Topinfo").FindChild("R_Label_2").GetComponent<UILabel>();
        // The right-hand header label is blanked for both report kinds.
        outlab.text = string.Empty;

        var tll = Extension.FindChild(uv, "list");
        // Rows stack downward 75 units apart, so row i sits at y = -75 * i; row 2 lands at -150.
        var off = new Vector2(0, -75);

        var pf = (GameObject)bundle_loader.LoadUI("obj_vs");
        GameObject o;
        itemVS it;

        if (_report != null)
        {
            outlab = transform.FindChild("Topinfo").FindChild("L_Label_1").GetComponent<UILabel>();
            outlab.text = game_global._string.UiString("274");
            
            outlab = transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>();
            outlab.text = game_global._string.UiString("273");

            for (var i = 0; i < _report.Battle.Count; i++)
            {
                o = (GameObject)Instantiate(pf);
                o.transform.parent = tll;
                o.transform.localPosition = new Vector3(off.x, off.y * i, 1);
                o.transform.localScale = new Vector3(1, 1, 1);

                it = o.GetComponent<itemVS>();
                it._rps = _report.Battle.ReportS[i];
                it._parent = this;
            }
        }

        if (_rp2 != null)
        {
            outlab = transform.FindChild("Topinfo").FindChild("L_Label_1").GetComponent<UILabel>();
            outlab.text = game_global._string.UiString("2762");
            // The header switches to string 2763 only when at least one item exists and the first
            // item's Winner is nonzero. The Length check keeps an empty Item array from being
            // indexed.
            if (_rp2.Item.Length > 0 && _rp2.Item[0].Winner != 0)
            {
                outlab.text = game_global._string.UiString("2763");
            }
            outlab = transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>();
            outlab.text = game_global._string.UiString("273.1");

            for (var i = 0; i < _rp2.Item.Length; i++)
            {
                o = (GameObject)Instantiate(pf);
                o.transform.parent = tll;
                o.transform.localPosition = new Vector3(off.x, off.y * i, 1);
                o.transform.localScale = new Vector3(1, 1, 1);

                it = o.GetComponent<itemVS>();
                it._rp2 = _rp2.Item[i];
                it._parent = this;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
