/*
 * Shows a four-column grid of obj_item cells for either an equipment list or an item list,
 * whichever Attach overload was called last. The box closes once a cell is picked. Each cell's
 * _call points to itemCall, which records the picked cell as the box's source and runs UpdateAll
 * before closing.
 */
using UnityEngine;
using DataType;

public class msgbox_select2 : msgbox_base
{
    private System.Collections.Generic.List<REquip> _list;
    private System.Collections.Generic.List<RItem> _list2;

    private itemGrid _focus;

    public override object GetSource()
    {
        return _focus;
    }

    /// <summary>
    /// Each overload clears the other list, so Start sees just one. Start needs one overload to
    /// have been called first.
    /// </summary>
    public void Attach(System.Collections.Generic.List<RItem> list)
    {
        _list = null;
        _list2 = list;
    }

    public void Attach(System.Collections.Generic.List<REquip> list)
    {
        _list = list;
        _list2 = null;
    }

    // Use this for initialization
    void Start()
    {
        var bt_x = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(bt_x.gameObject).onClick = ButtonClose;

        var uv = transform.FindChild("Scroll View");        
        var off = new Vector2(-183, 0);
        // Cell i sits in column i % 4 and row i / 4. For i = 5 that is column 1, row 1, at (-183 +
        // 124, -140) = (-59, -140).
        var step = new Vector2(124, -140);

        itemGrid ig;
        var pf = (GameObject)bundle_loader.LoadUI("obj_item");
        GameObject o;

        if (_list != null)
        {
            for (var i = 0; i < _list.Count; i++)
            {
                o = (GameObject)Instantiate(pf);
                o.transform.parent = uv;
                o.transform.localPosition = new Vector3(off.x + step.x * (i % 4), off.y + step.y * (i / 4), 1);
                o.transform.localScale = new Vector3(1, 1, 1);

                ig = o.GetComponent<itemGrid>();
                ig.initialize(_list[i]);
                ig._call = itemCall;
            }
        }
        else
        {
            for (var i = 0; i < _list2.Count; i++)
            {
                o = (GameObject)Instantiate(pf);
                o.transform.parent = uv;
                o.transform.localPosition = new Vector3(off.x + step.x * (i % 4), off.y + step.y * (i / 4), 1);
                o.transform.localScale = new Vector3(1, 1, 1);

                ig = o.GetComponent<itemGrid>();
                ig.initialize(_list2[i]);
                ig._call = itemCall;
            }
        }

        var sv = uv.GetComponent<UIScrollView>();
        sv.GetComponent<UIPanel>().depth = Plane() + 3;

        sv.ResetPosition();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void itemCall(itemGrid g)
    {
        // _focus is set before UpdateAll runs, so GetSource already returns the picked cell during
        // that call.
        _focus = g;
        UpdateAll();

        ButtonClose(null);
    }
}
