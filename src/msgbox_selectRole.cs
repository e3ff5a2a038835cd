/*
 * Lets the player pick one of three roles shown side by side in a scroll view, then opens a
 * name-entry box for the pick. Start fills the three role pages and resets the page index _pos to
 * 0. The arrows change _pos with wraparound, and Update slides the panel each frame until its clip
 * offset reaches 619 units per page. The select button passes this box to the name-entry dialog
 * and copies _pos into that dialog's _occ.
 */
using UnityEngine;

public class msgbox_selectRole : msgbox_base
{
    private UIScrollView                _uv;

    private Role[]                      _role;
    /// <summary>
    /// Page index from 0 to 2; the arrow handlers keep it in that range.
    /// </summary>
    private int                         _pos;

	// Use this for initialization
	void Start () 
    {
        var bt_y = transform.FindChild("button_01").GetComponent<UIButton>();        
        UIEventListener.Get(bt_y.gameObject).onClick = ButtonSelect;

        var bt_x = transform.FindChild("button_01 (1)").GetComponent<UIButton>();
        UIEventListener.Get(bt_x.gameObject).onClick = ButtonClose;

        // 箭头
        var bt_a = transform.FindChild("LR").FindChild("Left_button").GetComponent<UIButton>();
        UIEventListener.Get(bt_a.gameObject).onClick = ButtonLeft;

        var bt_b = transform.FindChild("LR").FindChild("R_button").GetComponent<UIButton>();
        UIEventListener.Get(bt_b.gameObject).onClick = ButtonRight;

        // The arrow panel sits one depth above the scroll panel, so the arrows draw over the
        // sliding pages.
        transform.FindChild("LR").GetComponent<UIPanel>().depth = Plane() + 3;

        var uv = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        uv.GetComponent<UIPanel>().depth = Plane() + 2;

        _uv = uv;
        _pos = 0;

        _role = new Role[3];
        _role[0] = new Role();
        _role[0].Attach(0, transform.FindChild("Scroll View").FindChild("INFO_01"));

        _role[1] = new Role();
        _role[1].Attach(1, transform.FindChild("Scroll View").FindChild("INFO_01 (1)"));

        _role[2] = new Role();
        _role[2].Attach(2, transform.FindChild("Scroll View").FindChild("INFO_01 (2)"));
	}

    // Update is called once per frame
    void Update()
    {
        var li = _uv.GetComponent<UIPanel>();

        // The target clip offset is 619 * _pos, and fd is the absolute distance to it; each
        // frame's move is capped at 3000 units. For example, at _pos 1 from offset 0: delt = -619,
        // fd = 619, zzz = -619, so the offset reaches 619 in one frame.
        var tag = 619 * _pos;
        var delt = li.clipOffset.x - tag;
        var fd = Mathf.Sqrt(delt * delt);
        var step = 3000.0f;

        // The panel is already on target; returning here also keeps the division below from
        // running with fd equal to 0.
        if (fd == 0)
        {
            return;
        }

        if (step > fd)
        {
            step = fd;
        }

        var zzz = (delt / fd) * step;

        // The clip offset and the scroll view's local x move by the same amount in opposite
        // directions, so the visible window stays put while the content slides.
        li.clipOffset = new Vector2(li.clipOffset.x - zzz, 0);
        _uv.transform.localPosition = new Vector3(_uv.transform.localPosition.x + zzz, _uv.transform.localPosition.y, 0);
    }

    void ButtonRight(GameObject button)
    {
        // Moving past the last page wraps to the first.
        if (_pos >= 2)
        {
            _pos = 0;
            return;
        }

        _pos++;
    }

    void ButtonLeft(GameObject button)
    {
        // Moving before the first page wraps to the last.
        if (_pos == 0)
        {
            _pos = 2;
            return;
        }

        _pos--;
    }

    void ButtonSelect(GameObject button)
    {
        var tb = UI_Msgbox.MsgBox_InputName(this);

        // The current page index becomes the chosen role passed on to the name-entry box.
        tb.GetComponent<msgbox_inputName>()._occ = _pos;
    }

    class Role 
    {
        /// <summary>
        /// Page i shows strings 190 + i and 193 + i, so page 1 uses 191 and 194. It also loads a
        /// character texture and a tank texture chosen by i; an i outside 0 to 2 sets only the
        /// labels.
        /// </summary>
        public void Attach(int i, Transform tf)
        {
            var lv = tf.FindChild("Label").GetComponent<UILabel>();
            lv.text = game_global._string.UiString((190 + i).ToString());

            lv = tf.FindChild("DOWN_info").FindChild("info_1").GetComponent<UILabel>();
            lv.text = game_global._string.UiString((193 + i).ToString());

            UITexture uu;
            if (i == 0)
            {
                uu = tf.FindChild("Character_1").GetComponent<UITexture>();
                uu.mainTexture = (Texture)bundle_loader.LoadMap_Texture("Character_01");

                uu = tf.FindChild("tank01").GetComponent<UITexture>();
                uu.mainTexture = (Texture)bundle_loader.LoadMap_Texture("tank_01");
            }

            if (i == 1)
            {
                uu = tf.FindChild("Character_2").GetComponent<UITexture>();
                uu.mainTexture = (Texture)bundle_loader.LoadMap_Texture("Character_02");

                uu = tf.FindChild("tank02").GetComponent<UITexture>();
                uu.mainTexture = (Texture)bundle_loader.LoadMap_Texture("tank_03");
            }

            if (i == 2)
            {
                uu = tf.FindChild("Character_1").GetComponent<UITexture>();
                uu.mainTexture = (Texture)bundle_loader.LoadMap_Texture("Character_03");

                uu = tf.FindChild("tank03").GetComponent<UITexture>();
                uu.mainTexture = (Texture)bundle_loader.LoadMap_Texture("tank_02");
            }
        }
    }
}
