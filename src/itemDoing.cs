/*
 * Builds an event banner row from an XML element. Each part comes from its own child element and
 * is skipped when that child is absent: background image, type badge, title, remaining-time
 * subtitle and button. Colours are read as comma-separated float triples. The end time comes from
 * the parent element's "end" attribute. _isTimeout records whether the event has ended by server
 * time, and the button only shows a system message.
 */
using UnityEngine;
using System.Security;

public class itemDoing : itemBase
{
    public msgbox_gameBoard _parent;
    public bool _isTimeout;
    public void Attach(SecurityElement set_xml)
    {
        SecurityElement se;

        //set PIC
        se = game_global.XmlGetChild(set_xml, "background");
        if (null != se)
        {
            byte[] res;
            UITexture ut = transform.FindChild("PIC").GetComponent<UITexture>() as UITexture;
            res = bundle_loader.GetWWWEtc(se.Attribute("file_id"));
            // The texture is created at 576x148, but LoadImage replaces that size with the image's
            // own dimensions.
            Texture2D tt = new Texture2D(576, 148);
            tt.LoadImage(res);
            ut.mainTexture = tt;
        }
        //set TYPE_1
        se = game_global.XmlGetChild(set_xml, "type");
        if (null != se)
        {
            UILabel ut = transform.FindChild("Color_label_01").FindChild("S_Label").GetComponent<UILabel>()as UILabel;
            ut.text = se.Attribute("str");

            string s = se.Attribute("color");
            // Only three components are read, so "1,0.5,0" becomes Color(1, 0.5, 0) and alpha
            // stays 1.
            string[] sa = s.Split(',');
            UISprite us = transform.FindChild("Color_label_01").GetComponent<UISprite>()as UISprite;
            us.color = new Color(float.Parse(sa[0]), float.Parse(sa[1]), float.Parse(sa[2]));
        }
        //set TITLE_1
        se = game_global.XmlGetChild(set_xml, "title");
        if (null != se)
        {
            UILabel ut = transform.FindChild("Event_title").GetComponent<UILabel>()as UILabel;
            ut.text = se.Attribute("str");

            string s = se.Attribute("color");
            string[] sa = s.Split(',');
            ut.color = new Color(float.Parse(sa[0]), float.Parse(sa[1]), float.Parse(sa[2]));
        }
        //set SUBTITLE
        se = game_global.XmlGetChild(set_xml, "time");
        // Defaults to true, so a row without a "time" child counts as timed out.
        _isTimeout = true;
        if (null != se)
        {
            UILabel ut = transform.FindChild("SubTitle").GetComponent<UILabel>()as UILabel;

            string s = se.Attribute("color");
            string[] sa = s.Split(',');
            ut.color = new Color(float.Parse(sa[0]), float.Parse(sa[1]), float.Parse(sa[2]));

            // "end" must hold six comma-separated integers, read in order as year, month, day,
            // hour, minute and second.
            sa = set_xml.Attribute("end").Split(',');
            System.DateTime endT = new System.DateTime(int.Parse(sa[0]), int.Parse(sa[1]), int.Parse(sa[2]),
                int.Parse(sa[3]), int.Parse(sa[4]), int.Parse(sa[5]));
			// True when the end time is at or before server time. The span below is then zero or
			// negative and is still formatted.
			_isTimeout = !(endT > PlayerData.Init().ServerTime);
			System.TimeSpan span = endT - PlayerData.Init().ServerTime;
			string ss = string.Format(game_global._string.UiString("189"), span.Days, span.Hours, span.Minutes);
			ut.text = ss;
        }
        //SET BUTTON
        se = game_global.XmlGetChild(set_xml, "button");
        if (null != se)
        {
            UIButton ut = transform.FindChild("UI_button_1").GetComponent<UIButton>()as UIButton;
            UIEventListener.Get(ut.gameObject).onClick = ButtonEnter;
            UILabel ul = ut.FindChild("BT_Label").GetComponent<UILabel>()as UILabel;
            ul.text = se.Attribute("str");
        }
    }
    /// <summary>
    /// The handler ignores which button was clicked and always shows system error entry 3 on
    /// _parent.
    /// </summary>
    void ButtonEnter(GameObject button)
    {
        game_global._string.NetError(_parent, "sys_err", 3);
    }

    void Start()
    {
    }

    
    void Update()
    {
    }
}
