/*
 * Shows a titled text box whose body sits in a scroll view. Start fills the title and body from
 * _title and _label, sets the scroll view panel depth two above Plane(), binds the close button,
 * and makes the other button run _enter before closing.
 */
using UnityEngine;

public class msgbox_textex : msgbox_base
{
    public string _label;		// 對白

    public string _title;		// 標題名稱

    public delegate void callback_enter();					// delegate protocal
    public callback_enter _enter;

    void Start()
    {
        UILabel l;
        l = transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>();
        l.text = _title;

        l = transform.FindChild("Scroll View").FindChild("Label").GetComponent<UILabel>();
        l.text = _label;

        transform.FindChild("Scroll View").GetComponent<UIPanel>().depth = Plane() + 2;

        UIButton bt = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonClose;

        bt = transform.FindChild("UI_count_button").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonEnter;
    }

    public void ButtonEnter(GameObject button)
    {
        if (_enter != null)
            _enter();
        // The callback runs before the box closes.
        ButtonClose(null);
    }

    void Update()
    {
        
    }
}
