/*
 * Shows a detail popup for one fashion entry with its name, stars, image, progress, effect and
 * description. The _ref field must be set before Start runs, which the list row does right after
 * opening this popup.
 */
using UnityEngine;

public class msgbox_avater_info : msgbox_base
{
  public Avatar_Main.RFashionEQ _ref;

  // Use this for initialization
  void Start()
  {

    UIButton b = transform.FindChild("X_BT").GetComponent<UIButton>();
    UIEventListener.Get(b.gameObject).onClick = this.ButtonClose;

    UILabel l;
    l = transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
    l.text = game_global._string.Flog("213");



    l = transform.FindChild("Name_01").GetComponent<UILabel>();
    l.text = _ref.Name;
    msgbox_avater.star s = new msgbox_avater.star();
    s.transform = transform.FindChild("Star");
    s.set(game_data.Fash_Level(_ref));

    UITexture tex = transform.FindChild("TANK_INFO").FindChild("Tank").GetComponent<UITexture>();
    tex.mainTexture = game_global.create_tank_for_image2(_ref.MOB);
    // The texture widget is sized to the generated image's own width and height.
    tex.SetDimensions(tex.mainTexture.width, tex.mainTexture.height);

    UISlider pog = transform.FindChild("TANK_INFO").FindChild("Control - Simple Progress Bar").GetComponent<UISlider>();
    game_data.Fast_ProgressBar(_ref, pog);

    l = transform.FindChild("Yellow_info").FindChild("info_2").GetComponent<UILabel>();
    l.text = game_data.Fash_EffectHelp(_ref);


    l = transform.FindChild("View01").FindChild("Label_03").GetComponent<UILabel>();
    l.text = _ref.Discription;



  }
  // Update is called once per frame
  void Update()
  {

  }
}
