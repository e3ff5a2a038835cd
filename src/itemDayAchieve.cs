/*
 * Fills one daily mission row from _d: name, reward line, description with progress, icon, and a
 * button whose state depends on completion. Attach runs from Start. A completed mission gets label
 * 249 and no handler is bound. Mission ID 1 can be claimed in place through message 005_001, and
 * any other ID gets a button that leads elsewhere. After a successful claim the row updates itself
 * and asks _parent to refresh its bar and re-sort.
 */
using UnityEngine;
using System.Security;

public class itemDayAchieve : itemBase
{
    public DailyMission_Main.RData _d;
	public msgbox_achieve _parent;

    void Start()
    {
        Attach();
    }
    public void Attach()
    {
        UILabel u = transform.FindChild("item_info_1").GetComponent<UILabel>() as UILabel;
        u.text = _d.Name;
        u = transform.FindChild("item_info_2").GetComponent<UILabel>() as UILabel;
        // The reward figure is Get_N1 times N1; for example, 5 and 3 show 15.
        u.text = string.Format(game_global._string.UiString("248"), _d.Get_N1 * _d.N1);
        string stxt = _d.Explain;
		// A "now/target" progress line such as 2/5 is appended only when the target N1 is greater
		// than 1.
		if(_d.N1 >1)
		{
			stxt += "\n";
			stxt += string.Format("{0}/{1}",PlayerData.DailyMissionNowN1(_d.ID),_d.N1);
		}
        u = transform.FindChild("item_info_3").GetComponent<UILabel>() as UILabel;
        u.text = stxt;
        UIButton cb = transform.FindChild("check_button_1").GetComponent<UIButton>() as UIButton;
        u = cb.FindChild("check_Label").GetComponent<UILabel>() as UILabel;
        Transform star = cb.FindChild("Sh_G");
        // The star is hidden first and shown again only in the claimable branch.
        star.gameObject.SetActive(false);
        if (PlayerData.DailyMissionIsComp(_d.ID))
        {
            cb.GetComponent<UISprite>().spriteName = "count_RED";
            u.text = game_global._string.UiString("249");
        }
        else if (1 == _d.ID)
        {
            u.text = game_global._string.UiString("250");
            star.gameObject.SetActive(true);
            UIEventListener.Get(cb.gameObject).onClick = ButtonGet;
        }
        else
        {
            u.text = game_global._string.UiString("251");
            UIEventListener.Get(cb.gameObject).onClick = ButtonGoto;
        }
        UISprite sicon = transform.FindChild("DailyJob_1").GetComponent<UISprite>() as UISprite;
		sicon.atlas = ((GameObject)bundle_loader.LoadAtlas("etc")).GetComponent<UIAtlas>();
        sicon.spriteName = "DailyJob_1";
    }

    void Update()
    {
    }
    void ButtonGet(GameObject button)
    {
        // The request always carries 0, whatever _d.ID is; only the ID 1 row binds this handler.
        NetManage.Init().SendMsg_005_001(_on_005_001, 0);
    }
    void _on_005_001(int res, object o)
    {
        // On a non-zero res nothing changes, so the button stays claimable.
        if (0 != res) return;
        UIButton cb = transform.FindChild("check_button_1").GetComponent<UIButton>() as UIButton;
        cb.GetComponent<UISprite>().spriteName = "count_RED";
        cb.normalSprite = "count_RED";
        UIEventListener.Get(cb.gameObject).onClick = null;
        UILabel u = cb.FindChild("check_Label").GetComponent<UILabel>() as UILabel;
        u.text = game_global._string.UiString("249");
        Transform star = cb.FindChild("Sh_G");
        star.gameObject.SetActive(false);
        _parent.update_bar();
        _parent.sort_day();
    }
    void ButtonGoto(GameObject button)
    {
        // IDs 6 and 15 open dialogs over _parent, and ID 15 first requires level 20, otherwise
        // showing system error 12. All other IDs pass "achieve_goto" and _d to UIBase.addComa with
        // 0.5f and then close the parent.
        if(6 == _d.ID)
        {//give gold
            UI_Msgbox.MsgBox_MarkToGold(_parent);
        }
        else if(15 == _d.ID)
        {//salary
            if(PlayerData.Lv < 20)
            {
                game_global._string.NetError(_parent, "sys_err", 12);
            }
            else
            {
                UI_Msgbox.MsgBox_Mind(_parent);
            }
        }
        else
        {
		    UIBase.addComa("achieve_goto", _d, 0.5f);
		    _parent.ButtonClose (null);
        }
    }
}
