/*
 * Runs a popup with three tab panels that share one layout: a list of fashion equipment rows, a
 * panel for single and ten-draw purchases, and a panel that converts chips of a chosen index.
 * Start wires the close and tab buttons, fills the fixed labels, builds the three panel objects,
 * calls on_init on each and then opens the first tab. Each tab click hides all panels and calls
 * on_change on the chosen one, which reactivates it and lets it refresh. Actions check the
 * player's balances locally, ask for confirmation where needed and send a network message whose
 * reply callback refreshes the panel.
 */
using UnityEngine;

public class msgbox_avater : msgbox_base
{

  /// <summary>
  /// Base for the three tab panels; transform and parent must be set before on_init or on_change is
  /// called, since both read them.
  /// </summary>
  private class view0
  {
    public Transform transform;
    public msgbox_avater parent;

    /// <summary>
    /// The default refresh only reactivates the panel; subclasses call this first and then update
    /// their contents.
    /// </summary>
    public virtual void on_change()
    {
      SetActive(true);
      return;
    }

    public virtual void on_init()
    {
    }

    public void SetActive(bool b)
    {
      transform.gameObject.SetActive(b);
    }
  }

  /// <summary>
  /// Holds the panels in tab order, so index 0 answers ToggleBT_1, 1 answers ToggleBT_2 and 2
  /// answers ToggleBT_3.
  /// </summary>
  private view0[] _view;


  // Use this for initialization
  void Start()
  {
    GameObject o;
    UILabel c;

    UIButton b = transform.FindChild("X_BT").GetComponent<UIButton>();
    UIEventListener.Get(b.gameObject).onClick = this.ButtonClose;

    o = transform.FindChild("ToggleBT_1").gameObject;
    UIEventListener.Get(o).onClick = this.ButtonView1;
    o = transform.FindChild("ToggleBT_2").gameObject;
    UIEventListener.Get(o).onClick = this.ButtonView2;
    o = transform.FindChild("ToggleBT_3").gameObject;
    UIEventListener.Get(o).onClick = this.ButtonView3;

    c = transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
    c.text = game_global._string.UiString("2769");
    c = transform.FindChild("ToggleBT_1").FindChild("Animation").FindChild("Check01_Label").GetComponent<UILabel>();
    c.text = game_global._string.Flog("231");
    c = transform.FindChild("ToggleBT_2").FindChild("Animation").FindChild("Check02_Label").GetComponent<UILabel>();
    c.text = game_global._string.Flog("228");
    c = transform.FindChild("ToggleBT_3").FindChild("Animation").FindChild("Check03_Label").GetComponent<UILabel>();
    c.text = game_global._string.Flog("229");
    c = transform.FindChild("View_1").FindChild("Color_point").FindChild("point02").FindChild("Label").GetComponent<UILabel>();
    c.text = game_global._string.Flog("232");
    c = transform.FindChild("View_3").FindChild("info_Label").GetComponent<UILabel>();
    c.text = game_global._string.Flog("230");

    // All three panels are created and initialised here, before any tab is shown, so on_change is
    // never reached on a panel that skipped on_init.
    _view = new view0[3];
    _view[0] = new view1();
    _view[0].transform = transform.FindChild("View_1");
    _view[0].parent = this;
    _view[1] = new view2();
    _view[1].transform = transform.FindChild("View_2");
    _view[1].parent = this;
    _view[2] = new view3();
    _view[2].transform = transform.FindChild("View_3");
    _view[2].parent = this;

    int i;
    for (i = 0; i < _view.Length; i++)
    {
      _view[i].on_init();
    }

    // Passing null selects the first tab at startup, by the same path as a click on ToggleBT_1.
    ButtonView1(null);
    game_global._teach.Start(gameObject.name, this);
  }
  /// <summary>
  /// Deactivates every panel so that only the one whose on_change runs next stays visible.
  /// </summary>
  void _hide_views()
  {
    int i;
    for (i = 0; i < _view.Length; i++)
    {
      _view[i].SetActive(false);
    }
  }
  void ButtonView3(GameObject button)
  {
    _hide_views();
    _view[2].on_change();
  }

  void ButtonView2(GameObject button)
  {
    _hide_views();
    _view[1].on_change();
  }


  void ButtonView1(GameObject button)
  {
    _hide_views();
    _view[0].on_change();
  }

  // Update is called once per frame
  void Update()
  {

  }

  /// <summary>
  /// Shows a 0 to 5 star rating by tinting the five child sprites named "Star (1)" to "Star (5)".
  /// </summary>
  public class star
  {
    public Transform transform;
    public void set(int lv)
    {
      Color no = new Color(0.337254912f, 0.337254912f, 0.337254912f);
      Color yes = new Color(1, 1, 1);

      string n;
      int i;
      // Every star is greyed first so that a lower level after a higher one leaves no stale white
      // stars; for lv 3, stars 1 to 3 end white and stars 4 and 5 grey.
      for (i = 0; i < 5; i++)
      {
        n = string.Format("Star ({0})", (i + 1).ToString());
        transform.FindChild(n).GetComponent<UISprite>().color = no;
      }

      for (i = 0; i < lv; i++)
      {
        n = string.Format("Star ({0})", (i + 1).ToString());
        transform.FindChild(n).GetComponent<UISprite>().color = yes;
      }
    }
  }

  /// <summary>
  /// One filter button in view1; its click asks the owning view1 to show the matching subset of
  /// rows.
  /// </summary>
  class point
  {
    public Transform transform;
    public view1 parent;

    public void enable(bool b)
    {
      // The base and color children are exclusive, so exactly one of them is visible for the
      // button's selected state.
      transform.FindChild("point_base").gameObject.SetActive(!b);
      transform.FindChild("point_color").gameObject.SetActive(b);
      // Assignment replaces any earlier handler, so calling enable repeatedly still leaves a
      // single click handler.
      UIEventListener.Get(transform.gameObject).onClick = this.on_click;
    }

    private void on_click(GameObject button)
    {
      parent.update_point(this);
    }
  }

  /// <summary>
  /// One row of the equipment list, bound to one fashion entry in _ref; parent is the popup used to
  /// open child dialogs and parent2 is the list panel refreshed after server replies.
  /// </summary>
  class equip
  {
    public Transform transform;
    public Avatar_Main.RFashionEQ _ref;
    public msgbox_avater parent;

    public view1 parent2;
    private star _star;
    private UIButton[] _btn;


    public void on_init()
    {
      // A row without an entry returns here, before its name, item grid, star and buttons are set
      // up.
      if (_ref == null)
        return;
      UILabel _l;
      _l = transform.FindChild("item_info_1").GetComponent<UILabel>();
      _l.text = _ref.Name;

      itemGrid _ig = transform.FindChild("obj_item").GetComponent<itemGrid>();
      _ig.update_depth(10);
      _ig.initialize_avater(_ref);

      _star = new star();
      _star.transform = transform.FindChild("Star");

      _btn = new UIButton[2];
      _btn[0] = transform.FindChild("check_button_1").GetComponent<UIButton>();
      _btn[1] = transform.FindChild("check_button_2").GetComponent<UIButton>();

      UIEventListener.Get(transform.FindChild("obj_item").FindChild("button").gameObject).onClick = this.on_info;
      // Initial fill of the parts that change with level and attachment state.
      update_update();
    }

    void on_info(GameObject button)
    {
      msgbox_base m = UI_Msgbox.MsgBox_AvaterInfo(parent);
      ((msgbox_avater_info)m)._ref = _ref;
    }
    /// <summary>
    /// Refreshes the effect text, name, progress and stars from current data and rebinds the two
    /// buttons by level: at 0 only the second button shows, as create; from 1 to 4 the first shows
    /// attach or detach and the second shows upgrade; at 5 or above only the first shows.
    /// </summary>
    public void update_update()
    {
      UILabel _l;
      _l = transform.FindChild("item_info_2").GetComponent<UILabel>();
      _l.text = effect_string();

      _l = transform.FindChild("obj_item").FindChild("label").GetComponent<UILabel>();
      _l.text = game_data.Fash_equip_name(_ref);

      UISlider _pog = transform.FindChild("Control - Simple Progress Bar (1)").GetComponent<UISlider>();
      game_data.Fast_ProgressBar(_ref, _pog);

      int l = game_data.Fash_Level(_ref);
      _star.set(l);
      if (l == 0)
      {
        _btn[0].gameObject.SetActive(false);

        _btn[1].gameObject.SetActive(true);
        game_data.setButton_warning(_btn[1]);
        _btn[1].FindChild("check_Label").GetComponent<UILabel>().text = game_global._string.Flog("205");
        UIEventListener.Get(_btn[1].gameObject).onClick = this.on_create;
      }

      else if (l < 5)
      {
        update_btn0();

        _btn[1].gameObject.SetActive(true);
        game_data.setButton_warning(_btn[1]);
        _btn[1].FindChild("check_Label").GetComponent<UILabel>().text = game_global._string.Flog("207");
        UIEventListener.Get(_btn[1].gameObject).onClick = this.on_up;
      }
      else
      {
        update_btn0();
        _btn[1].gameObject.SetActive(false);
      }
    }

    private void update_btn0()
    {
      _btn[0].gameObject.SetActive(true);

      // An index of -1 is taken as not attached, so the button offers attaching; any other value
      // offers detaching.
      if (game_data.Fash_equip_idx(_ref) == -1)
      {
        game_data.setButton_blue(_btn[0]);
        _btn[0].FindChild("check_Label").GetComponent<UILabel>().text = game_global._string.Flog("206");
        UIEventListener.Get(_btn[0].gameObject).onClick = this.on_attach;
      }
      else
      {
        game_data.setButton_error(_btn[0]);
        _btn[0].FindChild("check_Label").GetComponent<UILabel>().text = game_global._string.Flog("210");
        UIEventListener.Get(_btn[0].gameObject).onClick = this.on_detach;
      }
    }

    /// <summary>
    /// Shared reply handler for create, upgrade, attach and detach; it refreshes every row of the
    /// list panel, not only this one.
    /// </summary>
    void _on_075_010(int res, object o)
    {
      parent2.on_change();
    }

    void on_create(GameObject button)
    {
      int need_c = PlayerData.FashionChip[_ref.Kind - 1];
      int need_f = game_data.Fash_stone(_ref);
      int need_g = game_data.Fash_gold(_ref);
      string log;
      // A zero stone cost stops the action with a message before any confirmation dialog is shown.
      if (need_f == 0)
      {
        log = game_global._string.Flog("227");
        game_global.fast_log(log, 1.0f, 0, 0);
        return;
      }
      log = game_global._string.Flog("209");
      // The confirmation text receives the stone cost and the gold cost as its two format
      // arguments.
      log = string.Format(log, need_f, need_g); ;

      // The request is sent only if the player confirms, through _on_create.
      UI_Msgbox.MsgBox_Talk(parent, null, log, this._on_create);

    }

    /// <summary>
    /// Runs after confirmation and re-reads costs and balances, so a change while the dialog was
    /// open is caught before sending.
    /// </summary>
    void _on_create()
    {
      // Chips are counted per kind with kind 1 stored at index 0, so Kind 3 reads FashionChip[2].
      int need_c = PlayerData.FashionChip[_ref.Kind - 1];
      int need_f = game_data.Fash_stone(_ref);
      int need_g = game_data.Fash_gold(_ref);
      string log;

      if (need_c < need_f)
      {
        log = game_global._string.Flog("208");
        game_global.fast_log(log, 1.0f, 0, 0);
        return;
      }
      if (PlayerData.GameGold < need_g)
      {
        log = game_global._string.Flog("069");
        game_global.fast_log(log, 1.0f, 0, 0);
        return;
      }
      // The entry ID is sent as a single byte; the success message is shown at once, before the
      // reply arrives.
      NetManage.Init().SendMsg_075_010(_on_075_010, (byte)_ref.ID);
      log = game_global._string.Flog("223");
      game_global.fast_log(log, 0, 1.0f, 0);
    }

    /// <summary>
    /// Upgrading uses the same confirmation and cost path as creating.
    /// </summary>
    void on_up(GameObject button)
    {
      on_create(button);
    }

    /// <summary>
    /// Opens a target picker whose selection comes back through on_attack_set.
    /// </summary>
    void on_attach(GameObject button)
    {
      msgbox_base m = UI_Msgbox.MsgBox_AvaterTarget(parent);
      ((msgbox_avater_target)m)._call = this.on_attack_set;
    }


    /// <summary>
    /// No selection leaves everything unchanged; a player target sends 0 as the target byte and a
    /// soldier target sends its ID plus one, so soldier ID 4 sends 5.
    /// </summary>
    void on_attack_set(msgbox_avater_target mm)
    {
      msgbox_avater_target.target t = mm._target;
      if (t == null)
        return;
      if (t._ref_player != 0)
      {
        NetManage.Init().SendMsg_075_020(_on_075_010, (byte)_ref.ID, 0);
      }
      else
      {
        NetManage.Init().SendMsg_075_020(_on_075_010, (byte)_ref.ID, (byte)(t._ref_soldier.ID + 1));
      }
      string log = game_global._string.Flog("212");
      game_global.fast_log(log, 0, 1.0f, 0);
    }

    void on_detach(GameObject button)
    {
      // Detaching uses the same message as attaching, with the target byte fixed at 1.
      NetManage.Init().SendMsg_075_020(_on_075_010, (byte)_ref.ID, 1);
    }

    private string effect_string()
    {
      return game_data.Fash_EffectHelp(_ref);
    }



  }



  /// <summary>
  /// The equipment list tab: one row per fashion entry, filtered by seven buttons that show all
  /// rows, the rows in use, or the rows of one kind.
  /// </summary>
  private class view1 : view0
  {
    private UIScrollView _uv;
    private point[] _point;
    private equip[] _equip;


    public override void on_init()
    {
      base.on_init();
      _uv = transform.FindChild("Source_1").GetComponent<UIScrollView>();
      // The scroll panel is drawn two above the value from the popup's Plane(), keeping the list
      // above the popup base.
      _uv.gameObject.GetComponent<UIPanel>().depth = parent.Plane() + 2;

      // Seven filter buttons, found as the children "point01" to "point07".
      _point = new point[7];
      string n;
      Transform _t = transform.FindChild("Color_point");
      int i;
      for (i = 0; i < _point.Length; i++)
      {
        n = string.Format("point0{0}", i + 1);
        _point[i] = new point();
        _point[i].parent = this;
        _point[i].transform = _t.FindChild(n);
      }

      // The scene row list_INFO_1 serves as row 0 and as the template cloned for every further
      // entry, so FashionEQ needs at least one entry.
      _t = transform.FindChild("Source_1").FindChild("Sprite01");
      GameObject cl = _t.FindChild("list_INFO_1").gameObject;
      GameObject c;
      _equip = new equip[Avatar_Main._Instance.FashionEQ.Length];
      _equip[0] = new equip();
      _equip[0].transform = cl.transform;
      for (i = 1; i < Avatar_Main._Instance.FashionEQ.Length; i++)
      {
        _equip[i] = new equip();
        c = (GameObject)Instantiate(cl);
        _equip[i].transform = c.transform;
        // Clones are reparented beside the template and given its local scale so they match the
        // template row.
        _equip[i].transform.parent = cl.transform.parent;
        _equip[i].transform.localScale = cl.transform.localScale;

      }
      for (i = 0; i < _equip.Length; i++)
      {
        // Rows are stacked 152 units apart downward, so row 2 sits at y = -304.
        _equip[i].transform.localPosition = new Vector3(0, -152 * i, 0);
        _equip[i].parent = parent;
        _equip[i].parent2 = this;

        _equip[i]._ref = Avatar_Main._Instance.FashionEQ[i];
        _equip[i].on_init();
      }

      // Starts on filter 0, which shows every row.
      update_point(0);
    }

    public override void on_change()
    {
      base.on_change();

      // Guards a refresh that arrives before on_init has built the rows.
      if (_equip == null)
        return;

      int i;
      for (i = 0; i < _equip.Length; i++)
      {
        _equip[i].update_update();
      }
    }

    private void disable_all()
    {
      int i;
      for (i = 0; i < _point.Length; i++)
      {
        _point[i].enable(false);
      }
    }

    /// <summary>
    /// Finds the button's index by reference and applies that filter; a button not in the array
    /// changes nothing.
    /// </summary>
    public void update_point(point p)
    {
      int i;
      for (i = 0; i < _point.Length; i++)
      {
        if (p != _point[i])
          continue;
        update_point(i);
        break;
      }
    }
    /// <summary>
    /// Hides every row, then picks a set: index 0 gives all rows, 1 the rows in use, and 2 to 6 the
    /// rows of kind idx minus 1, so button index 3 shows kind 2.
    /// </summary>
    public void update_point(int idx)
    {
      disable_all();
      _point[idx].enable(true);

      int i, j;
      for (i = 0; i < _equip.Length; i++)
      {
        _equip[i].transform.gameObject.SetActive(false);
      }
      equip[] eq = null;
      if (idx == 0)
        eq = _equip;
      else if (idx == 1)
        eq = get_used();
      else
        eq = get_color(idx - 2 + 1); ;

      // The chosen arrays are filled from the front with nulls after, so the first null ends the
      // list; shown rows are restacked from the top with no gaps.
      for (i = 0; i < eq.Length; i++)
      {
        if (eq[i] == null)
          break;
        eq[i].transform.localPosition = new Vector3(0, -152 * i, 0);
        eq[i].transform.gameObject.SetActive(true);
      }

      // Scrolls back to the start because the number of visible rows may have changed.
      _uv.ResetPosition();
    }

    ///[0=공통][1=장착아바타][2=1번색][3=2번색][4=3번색][5=4번색]
    ///[6=5번색]
    private equip[] get_used()
    {
      // Slot 0 takes the player's own entry, then each open mercenary's entry follows; idx
      // advances only on a match, so there are no holes before the first null.
      equip[] e = new equip[7];
      int idx = 0;

      e[idx] = get_ref(PlayerData.FashionEQ);
      if (e[idx] != null)
        idx++;


      int i;
      for (i = 0; i < PlayerData.MercenaryS.Mercenary.Length; i++)
      {
        if (!PlayerData.MercenaryIsOpen((byte)i))
          continue;
        e[idx] = get_ref(PlayerData.MercenaryS.Mercenary[i].FashionEQ);
        if (e[idx] != null)
          idx++;
      }
      return e;
    }

    /// <summary>
    /// Maps an entry ID to its row; 0 means nothing equipped and returns null, as does an ID with
    /// no matching row.
    /// </summary>
    public equip get_ref(int id)
    {
      if (id == 0)
        return null;
      for(int i =0;i<_equip.Length;i++)
      {
        if (_equip[i]._ref == null)
          continue;
        if (_equip[i]._ref.ID == id)
          return _equip[i];
      }
      return null;
    }
    /// <summary>
    /// Collects rows whose entry has the given Kind into an array as long as the row list, leaving
    /// the remaining slots null.
    /// </summary>
    private equip[] get_color(int kind)
    {
      equip[] e = new equip[_equip.Length];
      int cnt = 0;

      for (int i = 0; i < _equip.Length; i++)
      {
        if (_equip[i]._ref == null)
          continue;
        if (_equip[i]._ref.Kind != kind)
          continue;
        e[cnt++] = _equip[i];
      }

      return e;
    }
  }
  ///아바타 뽑기
  private class view2 : view0
  {
    private UIScrollView _uv;
    /// <summary>
    /// Binds the single-draw and ten-draw buttons and fills their price labels; the single-draw
    /// label is set only here, while the ten-draw label is rebuilt after every reply.
    /// </summary>
    public override void on_init()
    {
      base.on_init();
      _uv = transform.FindChild("Source_3").GetComponent<UIScrollView>();
      _uv.gameObject.GetComponent<UIPanel>().depth = parent.Plane() + 2;

      GameObject gc = transform.FindChild("Source_3").FindChild("Base01").FindChild("INFO_button_Y").gameObject;
      UIEventListener.Get(gc).onClick = on_get_one;

      gc = transform.FindChild("Source_3").FindChild("Base02").FindChild("INFO_button_Y").gameObject;
      UIEventListener.Get(gc).onClick = on_get_ten;

      string log = game_global._string.Flog("214");
      log = string.Format(log, Avatar_Main._Instance.BuyPrice.OneDrawPrice);

      UILabel lb = transform.FindChild("Source_3").FindChild("Base01").FindChild("item_info_1").GetComponent<UILabel>();
      lb.text = log;
      update_update();
    }

    /// <summary>
    /// Builds the ten-draw label from its price plus one of two extra lines chosen by flag 131.
    /// </summary>
    void update_update()
    {
      string log = game_global._string.Flog("215");
      log = string.Format(log, Avatar_Main._Instance.BuyPrice.TenDrawPrize);
      log += "\n";

      if (PlayerData.FlagS_Infinity(131))
        log += game_global._string.Flog("217");
      else
        log += game_global._string.Flog("216");

      UILabel lb = transform.FindChild("Source_3").FindChild("Base02").FindChild("item_info_1").GetComponent<UILabel>();
      lb.text = log;
    }
    /// <summary>
    /// Reply handler for both draw kinds; it only refreshes the ten-draw label.
    /// </summary>
    void _on_075_030(int res, object o)
    {
      update_update();
    }

    void on_get_ten(GameObject button)
    {
      string log;
      // Cash is checked before the confirmation, so an unaffordable draw never opens the dialog.
      if (PlayerData.Cash < Avatar_Main._Instance.BuyPrice.TenDrawPrize)
      {
        log = game_global._string.Flog("078");
        game_global.fast_log(log, 1.0f, 0, 0);
        return;
      }

      log = game_global._string.Flog("218");
      log = string.Format(log, Avatar_Main._Instance.BuyPrice.TenDrawPrize);
      UI_Msgbox.MsgBox_Talk(parent, null, log, this.on_get_ten);
    }
    /// <summary>
    /// Confirmation callback for the ten draw, an overload of the click handler; it sends draw type
    /// 1.
    /// </summary>
    void on_get_ten()
    {
      string log = game_global._string.Flog("226");
      game_global.fast_log(log, 0, 1.0f, 0);
      NetManage.Init().SendMsg_075_030(_on_075_030, 1);
    }

    void on_get_one(GameObject button)
    {
      string log;
      if (PlayerData.Cash < Avatar_Main._Instance.BuyPrice.OneDrawPrice)
      {
        log = game_global._string.Flog("078");
        game_global.fast_log(log, 1.0f, 0, 0);
        return;
      }

      log = game_global._string.Flog("218");
      log = string.Format(log, Avatar_Main._Instance.BuyPrice.OneDrawPrice);
      UI_Msgbox.MsgBox_Talk(parent, null, log, this._on_get_one_ok);
    }
    /// <summary>
    /// Confirmation callback for the single draw, which sends draw type 0.
    /// </summary>
    void _on_get_one_ok()
    {
      NetManage.Init().SendMsg_075_030(_on_075_030, 0);
    }

  }

  ///초월
  private class view3 : view0
  {
    /// <summary>
    /// The two item grids show the selected chip index and the next one.
    /// </summary>
    itemGrid[] _ig;
    /// <summary>
    /// Selected chip index from 0 to 3, used by both conversion buttons and by the reply refresh.
    /// </summary>
    int _f_idx;
    public override void on_init()
    {
      base.on_init();

      GameObject d = transform.FindChild("UI_WarBT_1").gameObject;
      UIEventListener.Get(d).onClick = this.on_chang1;

      d = transform.FindChild("UI_WarBT_2").gameObject;
      UIEventListener.Get(d).onClick = this.on_chang2;

      d = transform.FindChild("UI_WarBT_3").gameObject;
      UIEventListener.Get(d).onClick = this.on_chang3;

      d = transform.FindChild("UI_WarBT_4").gameObject;
      UIEventListener.Get(d).onClick = this.on_chang4;


      d = transform.FindChild("WarView01").FindChild("Base2").FindChild("UI_button_Y").gameObject;
      UIEventListener.Get(d).onClick = this.on_normal_change;

      d = transform.FindChild("WarView01").FindChild("Base3").FindChild("UI_button_Y").gameObject;
      UIEventListener.Get(d).onClick = this.on_double_change;

      _ig = new itemGrid[2];

      itemGrid ig = transform.FindChild("WarView01").FindChild("obj_item (1)").GetComponent<itemGrid>();
      ig.update_depth(8);
      _ig[0] = ig;

      ig = transform.FindChild("WarView01").FindChild("obj_item (2)").GetComponent<itemGrid>();
      ig.update_depth(8);
      _ig[1] = ig;
      // Opens on chip index 0 so the labels are filled before any tab is clicked.
      on_chang1(null);

    }

    /// <summary>
    /// Normal conversion needs enough chips of the selected index and enough gold, and sends mode 0
    /// with the index plus one, so index 2 sends 3.
    /// </summary>
    void on_normal_change(GameObject button)
    {
      Avatar_Main.RTransChip t = Avatar_Main._Instance.TransChip[_f_idx];

      string log;
      if (t.Need_Chip > PlayerData.FashionChip[_f_idx])
      {
        log = game_global._string.Flog("208");
        game_global.fast_log(log, 1.0f, 0, 0);
        return;
      }

      if (t.Need_Gold > PlayerData.GameGold)
      {
        log = game_global._string.Flog("077");
        game_global.fast_log(log, 1.0f, 0, 0);
        return;
      }

      NetManage.Init().SendMsg_075_040(_on_075_040, 0, (byte)(_f_idx + 1));
    }

    /// <summary>
    /// Double conversion checks chips and cash instead of gold and sends mode 1 with the same index
    /// byte.
    /// </summary>
    void on_double_change(GameObject button)
    {
      Avatar_Main.RTransChip t = Avatar_Main._Instance.TransChip[_f_idx];

      string log;
      if (t.Need_Chip > PlayerData.FashionChip[_f_idx])
      {
        log = game_global._string.Flog("208");
        game_global.fast_log(log, 1.0f, 0, 0);
        return;
      }

      if (t.Need_Cash > PlayerData.Cash)
      {
        log = game_global._string.Flog("078");
        game_global.fast_log(log, 1.0f, 0, 0);
        return;
      }

      NetManage.Init().SendMsg_075_040(_on_075_040, 1, (byte)(_f_idx + 1));
    }


    /// <summary>
    /// After a conversion reply the current index is drawn again so counts and colors use the new
    /// balances.
    /// </summary>
    void _on_075_040(int res, object o)
    {
      on_chang(_f_idx);
    }
    /// <summary>
    /// Stores the index and redraws both boxes: the reward range from the first and last entries of
    /// the Num table, the chip need against the chip count, and the gold or cash need against the
    /// balance, each red when short and white otherwise.
    /// </summary>
    private void on_chang(int ch_idx)
    {

      _f_idx = ch_idx;
      Avatar_Main.RTransChip t = Avatar_Main._Instance.TransChip[ch_idx];

      _ig[0].initialize_fastStone(ch_idx);
      _ig[1].initialize_fastStone(ch_idx + 1);
      string log;
      UILabel l;
      // Text keys are built from numbers: for ch_idx 2 this line reads key "203", while the
      // chip-need line reads "202".
      log = game_global._string.Flog((200 + ch_idx + 1).ToString());
      l = transform.FindChild("WarView01").FindChild("Base2").FindChild("L_info_2").GetComponent<UILabel>();
      l.text = string.Format("{0} : {1}-{2}",log,
          Avatar_Main._Instance.NormalTransChipGet.Num[0].Get,
          Avatar_Main._Instance.NormalTransChipGet.Num[Avatar_Main._Instance.NormalTransChipGet.Num.Length - 1].Get);

      l = transform.FindChild("WarView01").FindChild("Base2").FindChild("L_info_3").GetComponent<UILabel>();
      l.text = game_global._string.Flog("219");

      l = transform.FindChild("WarView01").FindChild("Base2").FindChild("L_info_4").GetComponent<UILabel>();
      int need_c = t.Need_Chip;
      int have_c = PlayerData.FashionChip[ch_idx];
      log = game_global._string.Flog((200+ch_idx).ToString());
      l.text = string.Format(game_global._string.Flog("220"), log, need_c, have_c);
      if (need_c > have_c)
        l.color = new Color(1, 0, 0);
      else
        l.color = new Color(1, 1, 1);


      l = transform.FindChild("WarView01").FindChild("Base2").FindChild("L_info_5").GetComponent<UILabel>();
      log = game_global._string.Flog("221");
      log = string.Format(log, t.Need_Gold, PlayerData.GameGold);
      l.text = log;
      if (t.Need_Gold > PlayerData.GameGold)
        l.color = new Color(1, 0, 0);
      else
        l.color = new Color(1, 1, 1);




      l = transform.FindChild("WarView01").FindChild("Base3").FindChild("L_info_2").GetComponent<UILabel>();
      l.text = string.Format("{0} : {1}-{2}",game_global._string.Flog((200 + ch_idx+1).ToString()),
          Avatar_Main._Instance.DoubleTransChipGet.Num[0].Get,
          Avatar_Main._Instance.DoubleTransChipGet.Num[Avatar_Main._Instance.DoubleTransChipGet.Num.Length - 1].Get);

      l = transform.FindChild("WarView01").FindChild("Base3").FindChild("L_info_3").GetComponent<UILabel>();
      l.text = game_global._string.Flog("219");

      l = transform.FindChild("WarView01").FindChild("Base3").FindChild("L_info_4").GetComponent<UILabel>();
      need_c = t.Need_Chip;
      have_c = PlayerData.FashionChip[ch_idx];
      log = game_global._string.Flog((200 + ch_idx).ToString());
      l.text = string.Format(game_global._string.Flog("220"), log, need_c, have_c);
      if (need_c > have_c)
        l.color = new Color(1, 0, 0);
      else
        l.color = new Color(1, 1, 1);


      l = transform.FindChild("WarView01").FindChild("Base3").FindChild("L_info_5").GetComponent<UILabel>();
      log = game_global._string.Flog("222");
      log = string.Format(log, t.Need_Cash, PlayerData.Cash);
      l.text = log;
      if (t.Need_Cash > PlayerData.Cash)
        l.color = new Color(1, 0, 0);
      else
        l.color = new Color(1, 1, 1);

    }
    /// <summary>
    /// The four tab buttons select chip indices 0 to 3.
    /// </summary>
    void on_chang1(GameObject button)
    {
      on_chang(0);
    }
    void on_chang2(GameObject button)
    {
      on_chang(1);
    }
    void on_chang3(GameObject button)
    {
      on_chang(2);
    }
    void on_chang4(GameObject button)
    {
      on_chang(3);
    }
  }
}
