/*
 * Battle report dialog that lists two teams side by side, built from whichever of _rps (mail
 * battle report) or _rp2 (brigade PvP report) is set before Start. Start binds the close button,
 * sets the title and team names, and adjusts the win/lost badges from the result. It then
 * instantiates one obj_vs_ap row for each non-empty member into the scroll list. Side A rows sit
 * at x -131 and side B rows at x 156, each column stepping down 107 units per row. Finally the
 * scroll view is reset.
 */
using UnityEngine;
using System.Security;

public class msgbox_vs_list : msgbox_base
{
    public DataType.RMail_BattleReport _rps;
    public DataType.RBrigadePvpReport _rp2;
    void Start()
    {
        UIButton b = transform.FindChild("X_BT").GetComponent<UIButton>() as UIButton;
        UIEventListener.Get(b.gameObject).onClick = ButtonClose;

        //set label
        if (null != _rps)
        {
            UILabel ll = transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>()as UILabel;
            ll.text = game_global._string.UiString("273");
            ll = transform.FindChild("Topinfo").FindChild("Team_Label_1").GetComponent<UILabel>()as UILabel;
            ll.text = game_data.TeamName(_rps.ATeam);
            ll = transform.FindChild("Topinfo").FindChild("Team_Label_2").GetComponent<UILabel>()as UILabel;
            ll.text = game_data.TeamName(_rps.BTeam);
        }
        if (null != _rp2)
        {
            UILabel ll = transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>()as UILabel;
            ll.text = game_global._string.UiString("273.1");
            ll = transform.FindChild("Topinfo").FindChild("Team_Label_1").GetComponent<UILabel>()as UILabel;
            ll.text = _rp2.ATeam.BrigadeName;
            ll = transform.FindChild("Topinfo").FindChild("Team_Label_2").GetComponent<UILabel>()as UILabel;
            ll.text = _rp2.BTeam.BrigadeName;
        }

        //set win
        if (null != _rps && !_rps.AWin)
        {
            // The badges default to an A-wins layout. When A lost, the "Win" badge is recoloured
            // red and labelled "Lost", and the "lost" badge turns green and is labelled "Win", so
            // the two swap in place.
            UISprite ss = transform.FindChild("Topinfo").FindChild("Win").GetComponent<UISprite>()as UISprite;
            ss.color = new Color(0.9725490f, 0.2509804f, 0.2509804f);
            UILabel ll = transform.FindChild("Topinfo").FindChild("Win").FindChild("Label").GetComponent<UILabel>()as UILabel;
            ll.text = "Lost";

            ss = transform.FindChild("Topinfo").FindChild("lost").GetComponent<UISprite>()as UISprite;
            ss.color = new Color(30f / 255f, 255f / 255f, 0f);
            ll = transform.FindChild("Topinfo").FindChild("lost").FindChild("Label").GetComponent<UILabel>()as UILabel;
            ll.text = "Win";
        }
        if (null != _rp2)
        {
            // Winner 0 hides both badges, 1 keeps the default layout, and 2 swaps them as for a
            // lost mail report. Any other value leaves the defaults.
            if (_rp2.Winner == 0)
            {
                transform.FindChild("Topinfo").FindChild("Win").gameObject.SetActive(false);//   set false
                transform.FindChild("Topinfo").FindChild("lost").gameObject.SetActive(false);//   set false
            }
            if (_rp2.Winner == 1)
            {
            }
            if (_rp2.Winner == 2)
            {
                UISprite ss = transform.FindChild("Topinfo").FindChild("Win").GetComponent<UISprite>()as UISprite;
                ss.color = new Color(0.9725490f, 0.2509804f, 0.2509804f);
                UILabel ll = transform.FindChild("Topinfo").FindChild("Win").FindChild("Label").GetComponent<UILabel>()as UILabel;
                ll.text = "Lost";

                ss = transform.FindChild("Topinfo").FindChild("lost").GetComponent<UISprite>()as UISprite;
                ss.color = new Color(30f / 255f, 255f / 255f, 0f);
                ll = transform.FindChild("Topinfo").FindChild("lost").FindChild("Label").GetComponent<UILabel>()as UILabel;
                ll.text = "Win";
            }
        }

        //sroll
        UIScrollView box = transform.FindChild("Scroll_View").GetComponent<UIScrollView>()as UIScrollView;
        // The panel depth is set 3 above Plane(), so the list renders above the dialog's own
        // panel.
        box.GetComponent<UIPanel>().depth = Plane() + 3;
        Transform ct = box.FindChild("list");
        //init table
        Vector2 p = new Vector2(156, -107);
        int x = -131;
        GameObject prefab = (GameObject) bundle_loader.LoadUI("obj_vs_ap") as GameObject;//article for list
        // count increases only when a row is created, so skipped members leave no gaps. It is
        // reset to 0 before side B, so both columns start at the top.
        int count = 0;
        if (null != _rps)
        {
            int i;
            for (i = 0; i < _rps.ATeam.Member.Length; ++i)
            {
                // A member with ID 0 is an empty slot and gets no row.
                if (_rps.ATeam.Member[i].ID == 0)
                    continue;
                GameObject g = Instantiate(prefab) as GameObject;
                g.transform.parent = ct;//to table
                g.transform.localPosition = new Vector3(x, p.y * count, 1);//set position
                // Assigning transform.parent keeps the world transform, so local position and
                // scale are set explicitly afterwards.
                g.transform.localScale = new Vector3(1, 1, 1);
                itemVsAp ia = g.GetComponent<itemVsAp>()as itemVsAp;
                ia._d = _rps.ATeam.Member[i];
                // A row is marked as leader when its member ID equals the team's Leader ID.
                ia._isLeader = ia._d.ID == _rps.ATeam.Leader;
                ia._parent = this;
                ++count;
            }
            count = 0;
            for (i = 0; i < _rps.BTeam.Member.Length; ++i)
            {
                if (_rps.BTeam.Member[i].ID == 0)
                    continue;
                GameObject g = Instantiate(prefab) as GameObject;
                g.transform.parent = ct;//to table
                g.transform.localPosition = new Vector3(p.x, p.y * count, 1);//set position
                g.transform.localScale = new Vector3(1, 1, 1);
                itemVsAp ia = g.GetComponent<itemVsAp>()as itemVsAp;
                ia._d = _rps.BTeam.Member[i];
                ia._isLeader = ia._d.ID == _rps.BTeam.Leader;
                ia._parent = this;
                ++count;
            }
        }
        if (null != _rp2)
        {
            int i;
            // Uses the same layout as the mail report, but fills the row's _d2 instead of _d.
            for (i = 0; i < _rp2.ATeam.MemberS.Length; ++i)
            {
                if (_rp2.ATeam.MemberS[i].ID == 0)
                    continue;
                GameObject g = Instantiate(prefab) as GameObject;
                g.transform.parent = ct;//to table
                g.transform.localPosition = new Vector3(x, p.y * count, 1);//set position
                g.transform.localScale = new Vector3(1, 1, 1);
                itemVsAp ia = g.GetComponent<itemVsAp>()as itemVsAp;
                ia._d2 = _rp2.ATeam.MemberS[i];
                ia._isLeader = ia._d2.ID == _rp2.ATeam.Leader;
                ia._parent = this;
                ++count;
            }
            count = 0;
            for (i = 0; i < _rp2.BTeam.MemberS.Length; ++i)
            {
                if (_rp2.BTeam.MemberS[i].ID == 0)
                    continue;
                GameObject g = Instantiate(prefab) as GameObject;
                g.transform.parent = ct;//to table
                g.transform.localPosition = new Vector3(p.x, p.y * count, 1);//set position
                g.transform.localScale = new Vector3(1, 1, 1);
                itemVsAp ia = g.GetComponent<itemVsAp>()as itemVsAp;
                ia._d2 = _rp2.BTeam.MemberS[i];
                ia._isLeader = ia._d2.ID == _rp2.BTeam.Leader;
                ia._parent = this;
                ++count;
            }
        }
        // Runs after all rows exist, so the scroll view resets against the full list.
        box.ResetPosition();
    }

    void Update()
    {
        
    }
}
