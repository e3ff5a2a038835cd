/*
 * Popup with a title, a time label, a texture and a button. Start only wires the close button, and
 * the other fields stay unset until a caller runs Initialize, which looks them up by child name.
 */
using UnityEngine;

public class msgbox_board_4 : msgbox_base {

    public UILabel _title;
    public UILabel _time;
    public UITexture _texture;
    public UIButton _btn;

    public msgbox_board_4()
    {
    }

    public void Initialize()
    {
        _title  = transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
        _texture = transform.FindChild("Texture").GetComponent<UITexture>();
        _btn    = transform.FindChild("button_01").GetComponent<UIButton>();
        _time  = transform.FindChild("Label").GetComponent<UILabel>();
    }

    void Start()
    {
        UIButton b;

        b = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(b.gameObject).onClick = this.ButtonClose;
    }

    void Update()
    {

    }
}
