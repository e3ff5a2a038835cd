/*
 * Shows one career achievement row with its name, description, reward text and a claim button.
 * check_update loads the data for _id, reads from PlayerData whether the reward was taken or can
 * be taken, and set_button chooses one of three button states. Claiming sends message 005_003 with
 * _id, and the reply asks _parent to re-sort the career list.
 */
using UnityEngine;
using System.Security;

public class itemCareer : itemBase
{
    public int _id;
    public msgbox_achieve _parent;
    public Achievement_Main.RData _d;
    public MissionReward_main.RData _reward;
    Transform _star;
    UIButton _btn;
    public bool _isGet;
    public bool _isCheck;

    void Start()
    {
    }

    public void check_update()
    {
        // Start does nothing, so this method must run first: set_button depends on _btn and _star,
        // which are set here. The reward is looked up through the reward ID that PlayerData gives
        // for this achievement, not through _id directly.
        _d = Achievement_Main.Data(_id);
        //calcu reward
        _reward = MissionReward_main.Data(PlayerData.Achievement_RewardID(_id));

        UILabel u = transform.FindChild("item_info_1").GetComponent<UILabel>() as UILabel;
        u.text = _d.Name;
        u = transform.FindChild("item_info_2").GetComponent<UILabel>() as UILabel;
        u.text = _d.Explain;
        u = transform.FindChild("item_info_3").GetComponent<UILabel>() as UILabel;
        string stxt = game_global._string.UiString("227");
        stxt += "\n";
        // The reward text is wrapped in a colour tag, so it displays in a different colour from
        // the heading above it.
        stxt += string.Format("[b5d45d]{0}[-]", game_data.GetRewardString(_reward));
        u.text = stxt;
        UIButton cb = transform.FindChild("check_button_1").GetComponent<UIButton>() as UIButton;
        _btn = cb;
        _star = _btn.FindChild("Sh_G (1)");
        
        _isGet = PlayerData.Achievement_getReward(_id);
        _isCheck = PlayerData.Achievement_CanGetReward(_id);
        set_button();
    }
    void set_button()
    {
        // _isGet is checked first, so a reward already taken shows label 255 even if it could also
        // be claimed. Only the claimable state shows the star and binds a click handler.
        if (_isGet)
        {        
            _btn.GetComponent<UISprite>().spriteName = "count_RED";
            _btn.normalSprite = "count_RED";
            UILabel ul = _btn.FindChild("check_Label").GetComponent<UILabel>()as UILabel;
            ul.text = game_global._string.UiString("255");
            _star.gameObject.SetActive(false);
            UIEventListener.Get(_btn.gameObject).onClick = null;
        }
        else if (_isCheck)
        {
            game_data.setButton_warning(_btn);
            UILabel ul = _btn.FindChild("check_Label").GetComponent<UILabel>()as UILabel;
            ul.text = game_global._string.UiString("203");
            _star.gameObject.SetActive(true);
            UIEventListener.Get(_btn.gameObject).onClick = ButtonEnter;
        }
        else
        {
            _btn.GetComponent<UISprite>().spriteName = "count_RED";
            _btn.normalSprite = "count_RED";
            UILabel ul = _btn.FindChild("check_Label").GetComponent<UILabel>()as UILabel;
            ul.text = game_global._string.UiString("256");
            _star.gameObject.SetActive(false);
            UIEventListener.Get(_btn.gameObject).onClick = null;
        }
    }
    /// <summary>
    /// The handler ignores res and o, so the parent re-sorts after any reply.
    /// </summary>
    void _on_005_003(int res, object o)
    {
        _parent.sort_career();
    }
    void ButtonEnter(GameObject button)
    {
        NetManage.Init().SendMsg_005_003(_on_005_003, _id);
    }
    void Update()
    {
    }
}
