/*
 * Mail window with two tabs over one scroll view. Start builds one list item per entry in
 * PlayerData.MailS and files it in the personal list (Kind 6) or the system list (any other Kind).
 * Switching tabs hides both lists and shows the chosen one, which becomes _f. Update writes the
 * size of _f into the page label every frame. reset_mail removes a deleted mail's item from _f and
 * closes the gap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class msgbox_mail : msgbox_base
{
    private UIScrollView _uv;
    private UILabel _txtPage;
    private List<itemMail> _sys;
    private List<itemMail> _my;
    /// <summary>
    /// List on the current tab. ButtonSysMail in Start sets it before the first Update reads it.
    /// </summary>
    private List<itemMail> _f;
    private List<RNet_Friend> _sends;

    public msgbox_mail()
    {
    }

    private void Start()
    {
        UIButton button = base.transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(button.gameObject).onClick = ButtonClose;

        Transform trans = base.transform.FindChild("ToggleBT_1");
        UIEventListener.Get(trans.gameObject).onClick = this.ButtonSysMail;
        trans = base.transform.FindChild("ToggleBT_2");
        UIEventListener.Get(trans.gameObject).onClick = this.ButtonMyMail;

        trans = base.transform.FindChild("letter_button");
        UIEventListener.Get(trans.gameObject).onClick = this.ButtonWrite;

        trans = base.transform.FindChild("Front_button");
        UIEventListener.Get(trans.gameObject).onClick = this.ButtonFront;

        trans = base.transform.FindChild("Next_button");
        UIEventListener.Get(trans.gameObject).onClick = this.ButtonNext;

        this._uv = base.transform.FindChild("View_mail_1").GetComponent<UIScrollView>();
        this._uv.GetComponent<UIPanel>().depth = this.Plane() + 3;

        this._txtPage = base.transform.FindChild("Black_base").FindChild("Count_Label").GetComponent<UILabel>();

        this._sys = new List<itemMail>();
        this._my = new List<itemMail>();
        for (int i = 0; i < PlayerData.MailS.Count; ++i)
        {
            RNet_SystemMail m = PlayerData.MailS[i];
            itemMail li = this.addMail();
            li._parent = this;
            li.SetIcon(m);
            if (m.Kind == 6)
                this._my.Add(li);
            else
                this._sys.Add(li);
            // addMail placed the item by the total count across both tabs. This line overrides
            // that with the item's index in its own list, 183 units apart, so the third system
            // mail sits at y -366.
            List<itemMail> ls = (m.Kind == 6) ? this._my : this._sys;
            li.transform.localPosition = new Vector3(0f, -183f * (ls.Count - 1), 1f);
        }

        // Opens on the system tab, which also sets _f for Update.
        this.ButtonSysMail(null);
    }

    private void Update()
    {
        this._txtPage.text = string.Format(game_global._string.UiString("204"), this._f.Count);
    }

    private void ButtonNext(GameObject button)
    {
        // Next and Front scroll by the same amount in opposite directions.
        this._uv.Scroll(-4f);
    }

    private void ButtonFront(GameObject button)
    {
        this._uv.Scroll(4f);
    }

    private void ButtonWrite(GameObject button)
    {
        msgbox_base msg = UI_Msgbox.MsgBox_FriendList(this);
    }

    private void enableList(List<itemMail> ms, bool enable)
    {
        if (ms == null)
            return;
        for (int i = 0; i < ms.Count; ++i)
        {
            ms[i].gameObject.SetActive(enable);
        }
    }

    private void disableAll()
    {
        this.enableList(this._sys, false);
        this.enableList(this._my, false);
    }

    private void ButtonMyMail(GameObject button)
    {
        this.disableAll();
        this._f = this._my;
        this.enableList(this._f, true);
        this._uv.ResetPosition();
    }

    private void ButtonSysMail(GameObject button)
    {
        this.disableAll();
        this._f = this._sys;
        this.enableList(this._f, true);
        this._uv.ResetPosition();
    }

    /// <summary>
    /// Counts every itemMail under Sprite01, inactive ones included, so items of both tabs are
    /// counted.
    /// </summary>
    private int countMail()
    {
        GameObject origin = this._uv.FindChild("Sprite01").gameObject;
        itemMail[] sp = origin.GetComponentsInChildren<itemMail>(true);
        return sp.Length;
    }

    /// <summary>
    /// Instantiates the obj_mail prefab under Sprite01, 183 units below the previous item count, at
    /// unit scale, and initialises it. Start then repositions it.
    /// </summary>
    private itemMail addMail()
    {
        GameObject origin = this._uv.FindChild("Sprite01").gameObject;

        Vector2 size = new Vector2(0f, -183f);
        int cnt = this.countMail();

        GameObject newbie = (GameObject)bundle_loader.LoadUI("obj_mail");

        GameObject obj = UnityEngine.Object.Instantiate(newbie) as GameObject;

        obj.transform.parent = origin.transform;
        obj.transform.localPosition = new Vector3(0f, size.y * cnt, 1f);
        obj.transform.localScale = new Vector3(1, 1, 1);

        itemMail itm = obj.GetComponent<itemMail>();
        itm._Initialize();

        return itm;
    }

    /// <summary>
    /// Does nothing while PlayerData.MailS still holds a mail with the item's ROWID. Otherwise the
    /// item is destroyed, it is removed from the current tab's list, and every item after it moves
    /// up 183 units: an item at -549 moves to -366. An item not found in _f leaves idx equal to the
    /// list's count, so nothing moves.
    /// </summary>
    public void reset_mail(itemMail re)
    {
        for (int i = 0; i < PlayerData.MailS.Count; ++i)
        {
            RNet_SystemMail m = PlayerData.MailS[i];
            if (m.ROWID == re._mail.ROWID)
            {
                return;
            }
        }

        int idx = 0;
        for (; idx < this._f.Count; ++idx)
        {
            itemMail p = this._f[idx];
            if (p != re)
                continue;
            UnityEngine.Object.Destroy(re.gameObject);
            this._f.Remove(p);
            break;
        }
        Vector2 size = new Vector2(0f, -183f);
        
        for (int i = idx; i < this._f.Count; ++i)
        {
            itemMail p = this._f[i];
            p.transform.localPosition = new Vector3(0f, p.transform.localPosition.y - size.y, 1f);
        }
    }
}
