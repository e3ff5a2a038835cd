/*
 * Builds a picker popup that lists the player and each open mercenary as clickable rows, and
 * reports the chosen row back through a callback. Start turns a template row into slot 0 for the
 * player and clones it six times for mercenary slots. It then fills in mercenary data and lets
 * each target set itself up. A click on a row goes from target.on_click to on_click here, which
 * stores the row in _target, invokes _call and closes the box.
 */
using UnityEngine;

public class msgbox_avater_target : msgbox_base
{
	public target[] _all;
    public target _target;
    public _callback _call;
	
	void Start () 
    {
        UIButton b;
        UILabel t;
		b			= transform.FindChild ("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(b.gameObject).onClick = this.ButtonClose;
		
		t			= transform.FindChild ("Title_base 1").FindChild ("title_Label").GetComponent<UILabel>();
        t.text      = game_global._string.Flog("211");
        
		t			= transform.FindChild ("TOP_INFO").FindChild ("info_1").GetComponent<UILabel>();
		t.text      = game_global._string.Flog ("234");

        UIScrollView v  = transform.FindChild("View").FindChild("Source_2").GetComponent<UIScrollView>();
        // The scroll panel sits two above the depth of the panel this box hangs under (see Plane),
        // so the list draws over it.
        v.gameObject.GetComponent<UIPanel>().depth = Plane() + 2;

        GameObject src;

		Transform list	= transform.FindChild ("View").FindChild ("Source_2").FindChild ("Sprite01");
		src			= list.FindChild ("list_INFO_1").gameObject;

        // PlayerData , Soldier

		_all		= new target[7];
        // Slot 0 reuses the template itself as the player row. Slots 1 to 6 are cloned before any
        // on_init runs, so they copy the template's unedited labels.
        _all[0] = new target();
        _all[0].transform = src.transform;
        _all[0]._ref_player = 1;

        for (int i = 1; i < _all.Length; i++)
        {
            _all[i] = new target();
            _all[i].transform = ((GameObject)GameObject.Instantiate(src)).transform;
            _all[i].transform.parent = src.transform.parent;
            _all[i].transform.localScale = src.transform.localScale;

            _all[i]._ref_player = 0;
        }
        // Mercenary index i fills slot i + 1 and reads soldier data with key i + 1. A closed
        // mercenary leaves _ref null, so its slot hides itself in on_init.
        for (int i = 0; i < PlayerData.MercenaryS.Mercenary.Length; i++)
        {
            if (PlayerData.MercenaryIsOpen((byte)i) == false)
                continue;

            _all[i + 1]._ref = PlayerData.MercenaryS.Mercenary[i];
            _all[i + 1]._ref_soldier = Mercenary_Main.Data(i + 1);
        }

        for (int i = 0; i < _all.Length; i++)
        {
            _all[i].parent = this;
            _all[i].on_init();
            // Rows stack downward 177 units apart, so slot 3 sits at y = -531.
            _all[i].transform.localPosition = new Vector3(0.0f, -177 * i, 0.0f);
        }
	}
	
    public void on_click(target f)
    {
        _target = f;

        // The callback runs before ButtonClose, so it can still read _target while the box is
        // alive.
        if (_call != null)
            _call(this);

        ButtonClose(null);
    }

	void Update () 
    {
	}

    public class target
    {
        public Transform        transform;
        public msgbox_avater_target parent;
        public DataType.RMercenary _ref;
        public Mercenary_Main.RData _ref_soldier;
        public int _ref_player;

        public target()
        {
        }

        public void on_init()
        {
            // A mercenary slot with no record is hidden and gets no click handler.
            if (_ref_player == 0 && _ref == null)
            {
                transform.gameObject.SetActive(false);
                return;
            }

            UILabel L   = transform.FindChild("Name_info_1").GetComponent<UILabel>();
            UISprite Ch = transform.FindChild("CH").GetComponent<UISprite>();

            if (_ref_player != 0)
            {
                game_data.icon_occupation(Ch, PlayerData.Occupation);
                L.text      = PlayerData.Nick;
            }
            // This runs after the player branch, so the soldier icon and name win if both are set.
            if (_ref_soldier != null)
            {
                game_data.icon_soldier(Ch, _ref_soldier.ID);
                L.text = _ref_soldier.Name;
            }

            UIEventListener.Get(transform.FindChild("check_button_1").gameObject).onClick = this.on_click;
        }

        void on_click(GameObject button)
        {
            parent.on_click(this);
        }
    }

    public delegate void _callback(msgbox_avater_target b);
}
