/*
 * Holds references to the pictures, text and button of a level-up window, and lets its caller
 * place a loaded picture and clone sym markers over it. Initialize must run before AttachPic or
 * AddPic, since both use _pic3. Initialize also raises the Info_List_10713 panel depth to three
 * above this box's plane. Start only wires the close button.
 */
using System;
using UnityEngine;

public class msgbox_lvupg : msgbox_base
{
    public UITexture _pic1;
    public UITexture _pic2;
    public UITexture _pic3;

    public UILabel _txt;

    public UIButton _btn;
    public UILabel _btn_txt;

    public msgbox_lvupg()
    {
    }

    public void Initialize()
    {
        _pic1 = base.transform.FindChild("UI_10719_1").FindChild("Texture").GetComponent<UITexture>();
        _pic2 = base.transform.FindChild("Texture").GetComponent<UITexture>();
        _pic3 = base.transform.FindChild("Info_List_10713").FindChild("Texture").GetComponent<UITexture>();

        _txt = base.transform.FindChild("info_2 (1)").GetComponent<UILabel>();
        _btn = base.transform.FindChild("info_2 (1)").FindChild("button_01").GetComponent<UIButton>();
        _btn_txt = _btn.FindChild("Save_Label").GetComponent<UILabel>();

        base.transform.FindChild("Info_List_10713").GetComponent<UIPanel>().depth = this.Plane() + 3;
    }

    public void SetEnable(bool b)
    {
        base.transform.FindChild("Texture").FindChild("sym").gameObject.SetActive(b);
    }

    /// <summary>
    /// Clones the sym object under Info_List_10713 and places the copy relative to _pic3, adding x
    /// and subtracting y, so a positive y moves it down. With _pic3 at (10, -20), AddPic(5, 8) puts
    /// the copy at (15, -28). Each call activates one more copy.
    /// </summary>
    public void AddPic(float x, float y)
    {
        GameObject obj_old = base.transform.FindChild("Info_List_10713").FindChild("sym").gameObject;
        GameObject obj_new = UnityEngine.Object.Instantiate<GameObject>(obj_old);
        obj_new.transform.parent = obj_old.transform.parent;
        obj_new.transform.localScale = obj_old.transform.localScale;
        obj_new.transform.localPosition = new UnityEngine.Vector3(this._pic3.transform.localPosition.x + x, this._pic3.transform.localPosition.y - y, 0f);
        obj_new.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sizes the widget and its BoxCollider2D to the texture's pixel size. The offset (w/2, -h/2)
    /// places the collider over the area running right and down from the transform, so a 200x100
    /// texture gives (100, -50). Integer halving drops the remainder for odd sizes.
    /// </summary>
    public void AttachPic(string pic_path)
    {
        _pic3.mainTexture = (Texture)bundle_loader.LoadEtc(pic_path);
        _pic3.SetDimensions(_pic3.mainTexture.width, _pic3.mainTexture.height);

        BoxCollider2D c = _pic3.GetComponent<BoxCollider2D>();
        c.size = new UnityEngine.Vector2((float)_pic3.mainTexture.width, (float)_pic3.mainTexture.height);
        c.offset = new UnityEngine.Vector2((float)(_pic3.mainTexture.width / 2), (float)(_pic3.mainTexture.height / 2 * -1));
    }

    private void Start()
    {
        UIButton button = base.transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(button.gameObject).onClick = ButtonClose;
    }

    private void Update()
    {
    }

}
