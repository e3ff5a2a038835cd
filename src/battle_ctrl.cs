/*
 * Plays a battle as a chain of named stages, each polled once per loop() call until it reports
 * that it is done. initialize_create instantiates the battle prefab, stores the controller in the
 * static _this and calls initialize, which loads timing settings and fills the stage table. Every
 * stage copies the table, the GameBattle and both battle_side objects from _this when it starts,
 * so loop() must not run before initialize_create. The top-level cycle runs firstUpdate,
 * wait_enemy, net_010_001, init_right, enemy_into, attack_play, attack_over and tank_clear, then
 * returns to wait_enemy. A stage can queue child stages that run one after another before its own
 * OnRun; the round, active and destination stages built from the fight XML use this to replay each
 * attack, while NextAttackInfo holds the next fight request and the server reply the network stage
 * waits on.
 */
using System.Security;
using Mono.Xml;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using static game_protocol;
using DataType;

public class battle_ctrl : MonoBehaviour
{
	/// <summary>
	/// _instance is the instantiated prefab root and _this is the controller on its "Ctrls" child.
	/// initialize_create sets both, and the static helpers and every stage read them.
	/// </summary>
	static public GameObject _instance=null;
	static public battle_ctrl _this=null;

	public hUITextList _textList=null;
	public UILabel _f_lab;

	/// <summary>
	/// Filled from the into_speed, into_delay and sway_speed attributes of playTime/tank_move in
	/// initialize. float.Parse throws if an attribute is missing, which stops initialize before any
	/// stage exists.
	/// </summary>
	public float _into_speed;
	public float _into_delay;
	public float _sway_speed;

	public battle_side _left;
	public battle_side _right;

	public GameBattle _gb=null;

	/// <summary>
	/// Config elements cached by initialize. The stages read playTime for their wait delays, and
	/// use the two sound elements for the file played on a death or a miss.
	/// </summary>
	protected SecurityElement _config = null;
	protected SecurityElement _config_playTime = null;
	protected SecurityElement _snd_die = null;
	protected SecurityElement _snd_miss = null;

	/// <summary>
	/// Each stage instance is created once here and reused every cycle. Stage.Start resets a reused
	/// instance's queue and timer.
	/// </summary>
	public Dictionary<string,Stage> _stage;
	Stage _currStage;

	void Start()
	{

	}

	/// <summary>
	/// Must run once before update_a. The attack_over entry is chosen here from _is_battle_server,
	/// so the mode at this call decides which ending stage the controller uses.
	/// </summary>
	public void initialize()
	{
		_gb= new GameBattle();

		_config = game_global._skill._l_config;
		_config_playTime = game_global.XmlGetChild(_config, "playTime");
		SecurityElement es;
		es = game_global.XmlGetChild(_config_playTime, "tank_move");
		_into_speed = float.Parse(es.Attribute("into_speed"));
		_into_delay = float.Parse(es.Attribute("into_delay"));
		_sway_speed = float.Parse(es.Attribute("sway_speed"));
		_snd_die = game_global._skill.GetSoundXml("die");
		_snd_miss = game_global._skill.GetSoundXml("miss");

		_stage = new Dictionary<string, Stage>();
		_stage.Add("firstUpdate",new Stage_FirstInit());
		_stage.Add("wait_enemy", new Stage_WaitEnemy());
		_stage.Add("net_010_001", new Stage_Net010_001());
		_stage.Add("init_right", new Stage_InitRight());
		_stage.Add("init_right_forTest", new Stage_InitRightForTest());
		_stage.Add("enemy_into", new Stage_EnemyInto());
		_stage.Add("attack_play", new Stage_AttackPlay());
		if (_is_battle_server)
		{
			_stage.Add("attack_over", new Stage_AttackOver_use_bs());
		}
		else
		{
			_stage.Add("attack_over", new Stage_AttackOver_not_bs());	
		}
		_stage.Add("attack_over_forTest", new Stage_AttackOverForTest());
		_stage.Add("tank_clear", new Stage_TankClear());

        // Start binds the stage to _this, so _this must already be set, as initialize_create does
        // before calling initialize.
        _currStage = _stage["firstUpdate"];
		_currStage.Start();
	}

	/// <summary>
	/// Looks in the left side first, so a GUID present on both sides resolves to the left tank.
	/// Otherwise it returns the right side's result, which may be null.
	/// </summary>
	battle_tank GetTank(string guid) {
		battle_tank r = _left.GetTank(guid);
		if (r!=null) {
			return r;
		}
		return _right.GetTank(guid);
	}


	/// <summary>
	/// One tick of the stage machine. When BeginRun returns 0, the stage's Next() is started at
	/// once, so the new stage first runs on the following tick.
	/// </summary>
	public void update_a()
	{
		if(_currStage == null)
		{
			return;
		}
		try{
			int res = _currStage.BeginRun();
			if(res == 0)
			{
				_currStage = _currStage.Next();
				_currStage.Start();
			}
		}
		catch(System.Exception e)
		{
			// GetFocusStage names the innermost running child, which points at the script that
			// threw. The machine then stops because _currStage is null, and the sides are not
			// updated on that tick. Only a call that sets _currStage again, such as
			// _on_err_010_021, restarts it.
			Debug.LogError("[Stage] "+_currStage.GetFocusStage().GetType().Name+" error!");
			DebugString(e.ToString());
			_currStage = null;
			return;
		}
		// Both sides update on every tick that did not throw, including ticks where the stage only
		// waits.
		_left.myUpdate ();
		_right.myUpdate ();
	}

	/// <summary>
	/// Restarts the cycle from wait_enemy whatever stage was running, dropping its queued children,
	/// then clears the handler stored in NetManage._on_010_021.
	/// </summary>
	void _on_err_010_021(int res, object o)
	{
		_currStage = _stage["wait_enemy"];
		_currStage.Start();
		NetManage.Init()._on_010_021 = null;
	}

	void Update()
	{
	}

	/// <summary>
	/// Base of every step. BeginRun returns 0 when the stage is done and 1 while it must be polled
	/// again, and OnRun overrides follow the same contract. Children added with AddScript form a
	/// first-in-first-out queue that is drained before the stage's own OnRun is reached. Next()
	/// names the stage that replaces a finished one; its default is null, which simply ends a child
	/// script.
	/// </summary>
	public class Stage
	{
		/// <summary>
		/// _tickCount holds the seconds since Start and is refreshed at the top of each BeginRun.
		/// Stage_ScriptDelay compares against it.
		/// </summary>
		protected float _tickStart;
		protected float _tickCount;

		protected Dictionary<string,Stage> _stage;

		protected GameBattle _gb;
		protected battle_side _left;
		protected battle_side _right;

		/// <summary>
		/// _child is the queue of scripts not yet started, _child_focus is the one now running, and
		/// _parent is the stage whose queue it came from.
		/// </summary>
		protected List<Stage> _child;
		protected Stage _child_focus;
		protected Stage _parent=null;

		public Stage GetFocusStage()
		{
			if(_child_focus!= null)
			{
				return _child_focus.GetFocusStage();
			}
			return this;
		}

		/// <summary>
		/// Resets the timer, queue, focus and parent before calling OnStart. This lets a reused
		/// instance start clean and lets an override queue children with AddScript inside OnStart.
		/// Because _parent is cleared here, BeginRun sets a child's _parent only after calling its
		/// Start.
		/// </summary>
		public void Start()
		{
			_tickStart = Time.time;
			_tickCount =0;

			_stage = battle_ctrl._this._stage;
			_gb = battle_ctrl._this._gb;
			_left = battle_ctrl._this._left;
			_right = battle_ctrl._this._right;

			if(_child==null)
			{
				_child = new List<Stage>();
			}
			else
			{
				_child.Clear();
			}
			_child_focus = null;
			_parent = null;

			OnStart();
		}
		protected virtual void OnStart()
		{
		}

		protected virtual int OnRun()
		{
			return 0;
		}

		public virtual Stage Next()
		{
			return null;
		}

		/// <summary>
		/// Example: with children A then B queued, the first call starts A and runs it. When A
		/// returns 0 its Next() is null, so the next call starts B. After B finishes, the following
		/// call finds the queue empty and runs the stage's own OnRun. Any call that ran a child
		/// returns 1, so a parent never finishes on the same call as its last child.
		/// </summary>
		public int BeginRun()
		{
			_tickCount = Time.time - _tickStart;

			if(_child_focus ==null)
			{
				if(_child.Count!=0)
				{
					_child_focus =_child[0];
					_child_focus.Start();
					// Must come after Start, which clears _parent.
					_child_focus._parent = this;
					_child.RemoveAt(0);
				}
			}

			if(_child_focus!=null)
			{
				int res = _child_focus.BeginRun();
				if(res==0)
				{
					// A non-null Next() replaces the child directly, without going through the
					// queue.
					_child_focus = _child_focus.Next();
					if(_child_focus!=null)
					{
						_child_focus.Start();
						_child_focus._parent = this;
					}
				}
				return 1;
			}

			return OnRun();
		}

		protected battle_tank GetTank(string guid)
		{
			return battle_ctrl._this.GetTank(guid);
		}

		protected void AddStringReplaceLast(string s)
		{
			battle_ctrl._this.AddStringReplaceLast(s);
		}
		protected void AddString(string s)
		{
			battle_ctrl._this.AddString(s);
		}
		protected void AddScript (Stage se)
		{
			_child.Add(se);
		}
		/// <summary>
		/// Reads activeSelf of the controller's parent object. Stages use it to skip sounds and
		/// effects while still updating battle state.
		/// </summary>
		protected bool IsSelfActive()	// true 현재 배틀 이미지를 보고있는 상태
		{
			return battle_ctrl._this.transform.parent.gameObject.activeSelf;
		}
	}

    /// <summary>
    /// Sends the text both to the Unity log and to the on-screen list; update_a passes exception
    /// text through here.
    /// </summary>
    public void DebugString(string s)
	{
		Debug.Log(s);
		AddString(s);
	}

	/// <summary>
	/// Both text helpers do nothing until attach_textBox has supplied a list.
	/// </summary>
	public void AddStringReplaceLast(string s)
	{
		if(_textList==null)
		{
			return;
		}
		_textList.AddReplaceEnd(s);
	}
	public void AddString(string s)
	{
		if(_textList==null)
		{
			return;
		}
		// Forces the label to grow from its top-left corner before each line is added.
		if(_textList.textLabel.pivot!=UIWidget.Pivot.TopLeft)
		{
			_textList.textLabel.pivot = UIWidget.Pivot.TopLeft;
		}
		_textList.Add(s);
	}

	/// <summary>
	/// Loads the sysBattle asset, instantiates it and takes the battle_ctrl on its "Ctrls" child.
	/// _this must be set before initialize runs, because initialize starts a stage that reads
	/// _this.
	/// </summary>
	static public void initialize_create()
	{
		UnityEngine.Object o = bundle_loader.LoadDefault("sysBattle");
		_instance = UnityEngine.Object.Instantiate(o) as GameObject;
		Transform t = Extension.FindChild(_instance, "Ctrls");
		_this = t.GetComponent<battle_ctrl>();
		_this.initialize();
		_instance.gameObject.SetActive(true);
	}

	/// <summary>
	/// Dereferences _this, so it works only after initialize_create.
	/// </summary>
	static public void attach_textBox(hUITextList a)
	{
		_this._textList = a;
	}

	static public void loop()
	{
		_this.update_a();
	}

	/// <summary>
	/// Runs a delegate as a script step. The delegate's return value follows the OnRun contract: 0
	/// ends the step and non-zero repeats it on the next tick. With no delegate, the step ends at
	/// once.
	/// </summary>
	class Stage_ScriptCallback : Stage
	{
		public delegate int OnMessage(Stage_ScriptCallback m);
		public OnMessage _msg;
		public object _data;
		protected override int OnRun ()
		{
			if(_msg!=null)
			{
				return _msg(this);
			}
			return 0;
		}
	}

	/// <summary>
	/// Waits _delay seconds from its own Start. Example: started at Time.time 10 with _delay 1.5,
	/// it returns 1 until the elapsed time reaches 1.5, at 11.5.
	/// </summary>
	class Stage_ScriptDelay : Stage
	{
		public float _delay;
		protected override int OnRun ()
		{
			if(_tickCount < _delay)
			{
				return 1;
			}
			return 0;
		}
	}

	class Stage_FirstInit : Stage
	{
        protected override int OnRun()
        {
            if (PlayerData.Lv==0)//배틀씬에서 캐릭터 정보 없어서 전투연출 넘어가기 선처리(임시)
            {
                return 1;
            }
            return 0;
        }
        public override Stage Next()
		{
			return _stage["wait_enemy"];
		}
	}
	/// <summary>
	/// Counts down to PlayerData.NextFightTime using the server clock. It finishes only once the
	/// fight time is overdue by more than the playTime/wait_server delay.
	/// </summary>
	class Stage_WaitEnemy : Stage
	{
		int _a1;
		float _wait_delay;

		protected override void OnStart ()
		{
			base.OnStart ();
			SecurityElement e;
			e = game_global.XmlGetChild(battle_ctrl._this._config_playTime, "wait_server");
			// Stored negative so it can be compared with an overdue, negative TimeSpan. Example: a
			// delay that converts to 3 gives -3; a remaining time of -2 s shows 0 and keeps
			// waiting, while -4 s finishes the stage.
			_wait_delay = -1 * game_global.TimeStringToFloat(e.Attribute("delay"));
			// -1 marks that no line has been written yet during this wait.
			_a1 = -1;
		}

		protected override int OnRun ()
		{
			System.TimeSpan ts = PlayerData.NextFightTime - PlayerData.Init().ServerTime;
			int ts_ss;
			if(ts.TotalSeconds <0)
			{
				if (ts.TotalSeconds <_wait_delay)
				{
					return 0;
				}
				ts_ss = 0;
			}
			else
			{
				// The cast truncates, so 4.7 s remaining shows as 4.
				ts_ss =(int) ts.TotalSeconds;
			}
			string t = game_global._string.Get("battle.001");
			t = t.Replace("%time",ts_ss.ToString());
			// The first tick appends a new line. Later ticks replace that line only when the shown
			// second changes, and use the battle.100 text when it reaches 0.
			if(_a1==-1)
			{
				AddString(t);
			}
			else
			{
				if(_a1 !=ts_ss)
				{
					if(ts_ss==0)
					{
						AddStringReplaceLast(game_global._string.Get("battle.100"));
					}
					else
					{
						AddStringReplaceLast(t);
					}
				}
			}
			if(UI_Fight._rNum!=null)
			{
				UI_Fight._rNum.Set(ts_ss);
			}
			_a1 = ts_ss;
			return 1;
		}

		public override Stage Next()
		{
			return _stage["net_010_001"];
		}
	}

	class Stage_Debug_001 : Stage
	{
		protected override void OnStart ()
		{
			NetManage.Init().SendMsg_010_001(null);

			{
				var ss = new Stage_ScriptDelay();
				ss._delay = 10.0f;
				AddScript(ss);
			}
		}

		protected override int OnRun ()
		{
			NetManage.Init().SendMsg_010_002(null
				,true);
			return 0;
		}

		public override Stage Next ()
		{
			return _stage["wait_enemy"];
		}
	}

	/// <summary>
	/// _is_battle_server selects the request NextAttackInfo.Call sends and, in initialize, the
	/// attack_over stage. _nextAttackInfo is shared by whoever sets up the next fight and by the
	/// network and ending stages.
	/// </summary>
	static private bool _is_battle_server = true;
	static public NextAttackInfo _nextAttackInfo = new NextAttackInfo();
	/// <summary>
	/// A caller sets the fight kind with Type and its arguments with Push. Call sends the request
	/// and moves both into _currType and _currParams, and the reply handlers clear _waitResult and
	/// store the reply.
	/// </summary>
	public class NextAttackInfo
	{
		public int	_type;	// 0-일반 배틀 , 1-튜토리얼, 2-비밀번호, 3-언데드건너뛰기/업적, 4-보스
		public List<object> _data;
		/// <summary>
		/// _waitResult is 1 from Call until a successful reply arrives; Stage_Net010_001 waits on
		/// it.
		/// </summary>
		public int _waitResult;
		public int _currType;
		public object[] _currParams;

		public string _fightXml;

		public NextAttackInfo()
		{
			_type = 0;
			_data = new List<object>();
		}

		/// <summary>
		/// Changes nothing, not even the type, when there is no controller or no _f_lab label.
		/// Otherwise it shows the text and discards arguments pushed earlier, so Push must come
		/// after Type.
		/// </summary>
		public void Type(int t, string text)
		{
			if (_this==null || _this._f_lab==null)
			{
				return;
			}
			_this._f_lab.text = text;
			_type = t;
			_data.Clear();
		}
		/// <summary>
		/// Call unboxes arguments with exact casts, so each must be pushed with the type it
		/// expects. These are two bytes for type 1, a ushort then an int (1 means true) for type 2,
		/// an int for type 3, a byte for type 4, and a bool for type 5. A boxed int where a byte is
		/// expected makes the cast throw InvalidCastException.
		/// </summary>
		public void Push(object o)
		{
			_data.Add(o);
		}

		/// <summary>
		/// Every reply handler has the same shape: a non-zero result sends the request again
		/// through Call, and zero clears _waitResult so the network stage can continue.
		/// </summary>
		void _on_010_001(int res, object o)
		{
			if(res!=0)
			{
				Call();
				return;
			}
			_waitResult = 0;
		}

		void _on_010_020(int res, object o)
		{
			if(res!=0)
			{
				Call();
				return;
			}
			_waitResult = 0;
			// The reply is an object array whose first entry is the fight XML text; a copy is
			// saved to last_battle.xml.
			_fightXml = (string)(((object[])o)[0]); 
			bundle_loader.SaveFile("last_battle.xml", _fightXml);
		}

		void _on_015_060(int res, object o)
		{
			if(res!=0)
			{
				Call();
				return;
			}
			_waitResult = 0;
			// The reply object itself becomes _currParams[0]. _init_local reads it back as player
			// info for type 3, or as an object array for type 4.
			_currParams = new object[1];
			_currParams[0] = o;
		}

		void _035_020(int res, object o)
		{
			if(res!=0)
			{
				Call();
				return;
			}
			_waitResult = 0;
			_currParams = new object[1];
			_currParams[0] = o;
		}


		public void Call()
		{
			_waitResult = 1;

			// When this stays null, Stage_Net010_001 builds the fight locally instead of from XML.
			_fightXml = null;

			if (UI_Fight._instance!=null)
			{
				UI_Fight._instance.update_map_name();
			}

			// Types 5 and 6 have requests only in the battle-server branch.
			if (_is_battle_server)
			{
				// 배틀 서버 사용
				if(_type==0)
				{
					NetManage.Init().SendMsg_010_020_1(_on_010_020);
				}
				else if(_type==1)
				{
					NetManage.Init().SendMsg_010_020_2(_on_010_020
						,(byte)_data[0], (byte)_data[1]);
				}
				else if(_type==2)
				{
					NetManage.Init().SendMsg_010_020_3(_on_010_020
						,((int)_data[1]==1), (ushort)_data[0]);
				}
				else if(_type ==3)
				{
					NetManage.Init().SendMsg_010_020_4(_on_010_020, (int)_data[0]);
				}
				else if (_type == 4)
				{
					NetManage.Init().SendMsg_010_020_5(_on_010_020
						,(byte)_data[0]);
				}
				else if (_type == 5)
				{
					NetManage.Init().SendMsg_010_020_6(_on_010_020
						,(bool)_data[0]);
				}
				else if (_type == 6)
				{
					NetManage.Init().SendMsg_010_020_7(_on_010_020);
				}
			}
			else
			{
				// 배틀 서버 미사용
				if(_type==0)
				{
					NetManage.Init().SendMsg_010_001(_on_010_001);
				}
				else if(_type==1)
				{
					NetManage.Init().SendMsg_010_001(_on_010_001
						,(byte)_data[0], (byte)_data[1]);
				}
				else if(_type==2)
				{
					NetManage.Init().SendMsg_010_001(_on_010_001
						,((int)_data[1]==1), (ushort)_data[0]);
				}
				else if(_type ==3)
				{
					NetManage.Init().SendMsg_015_060(_on_015_060, (int)_data[0]);
						
				}
				else if (_type == 4)
				{
					NetManage.Init().SendMsg_035_020(_035_020
						,(byte)_data[0]);
				}
			}


			// After sending, the type resets to 0 and the pushed arguments move to _currParams.
			// The next fight is therefore an ordinary one unless Type is called again.
			_currType = _type;
			_type = 0;

			if(_data.Count!=0)
			{
				_currParams = new object[_data.Count];
				for(int iii=0;iii<_data.Count;++iii)
				{
					_currParams[iii] = _data[iii];
				}
			}
			_data.Clear();
			if (_this._f_lab!=null)
			{
				_this._f_lab.text = string.Empty;
			}
		}
	}


	/// <summary>
	/// Sends the next-fight request on start and polls until the reply arrives. It then builds the
	/// map, sides and tanks either from the fight XML or locally, and plays the fight so later
	/// stages can replay _gb._desc.
	/// </summary>
	class Stage_Net010_001 : Stage
	{
		protected override void OnStart ()
		{
			_nextAttackInfo.Call();
		}

		/// <summary>
		/// _gb._desc becomes the parsed XML root. Its map, group, init, battle and clearing
		/// children feed this stage and the later ones.
		/// </summary>
		void _init_fightXml()
		{
			SecurityParser x = new SecurityParser();
			x.LoadXml(_nextAttackInfo._fightXml);
			_gb._desc = x.ToXml();

			SecurityElement e_map = game_global.XmlGetChild(_gb._desc, "map");
			int map_id = int.Parse(e_map.Attribute("id"));
			if(map_id==0)
			{
				map_id=10101;
			}
			_gb._map.apply_map(map_id);
			_gb._map._fightKind = int.Parse(e_map.Attribute("kind"));

			// Sides are initialized with the map before any tank is created. Left gets group 0
			// from the XML's left element, and right gets group 1 from its right element.
			_left.Initialize(_gb._map);
			_right.Initialize(_gb._map);

			GameNpc[] gg;
			SecurityElement e_group = game_global.XmlGetChild(_gb._desc, "group");
			SecurityElement e_group0 = game_global.XmlGetChild(e_group, "left");
			_gb.init_npcs(e_group0);
			gg = _gb.Group(0);
			_left.CreateTank(gg);		// 아군

			SecurityElement e_group1 = game_global.XmlGetChild(e_group, "right");
			_gb.init_enemy(e_group1);
			gg = _gb.Group(1);
			_right.CreateTank(gg);		// 적군
		}

		/// <summary>
		/// Reads the values Call moved out, possibly replaced by a reply handler. Type 2 uses the
		/// pushed ushort and type 3 a player info reply. Type 4 uses a five-item array whose bool
		/// at index 2 chooses between the int at index 3 and the player info at index 0.
		/// </summary>
		void _init_local()
		{
			if(_nextAttackInfo._currType==2)
			{
				Confidential_Main.RData di = Confidential_Main.Data((ushort)_nextAttackInfo._currParams[0]);
				_gb._map.apply(di);
				_gb._map._fightKind = PlayerData.FightKind;
			}
			else if(_nextAttackInfo._currType==3)
			{
				_gb._map.apply((RNet_PlayerBaseInfo)_nextAttackInfo._currParams[0]);
				_gb._map._fightKind = 4;
			}
			else if(_nextAttackInfo._currType==4)
			{
				object[] aa = (object[])_nextAttackInfo._currParams[0];
				RNet_PlayerBaseInfo ob1 = (RNet_PlayerBaseInfo)aa[0];
				byte bb2 = (byte)aa[1];
				bool bb3 = (bool)aa[2];
				int bb4 = (int)aa[3];
				System.DateTime bb5 = (System.DateTime)aa[4];
				if (bb3)
				{
					//배틀서버미사용 이전 방식
					_gb._map.apply(bb4);
				}
				else
				{
					_gb._map.apply(ob1);
				}
				_gb._map._fightKind = 4;
			}
			else
			{
				_gb._map.apply();
				_gb._map._fightKind = PlayerData.FightKind;
			}

			_left.Initialize(_gb._map);
			_right.Initialize(_gb._map);
			GameNpc[] gg;

			_gb.init_npcs();
			gg = _gb.Group(0);
			_left.CreateTank(gg);		// 아군

			_gb.init_enemy();
			gg = _gb.Group(1);
			_right.CreateTank(gg);		// 적군
		}

		/// <summary>
		/// Resets all eight HP bars, then assigns left NPCs to slots from 0 and right NPCs to slots
		/// from 4. Each enemy also gets one text line with its level, name and max HP.
		/// </summary>
		void _init_play()
		{
			for(int iii=0;iii<8;++iii)
			{
				if(UI_Fight._hpBar!=null)
				{
					UI_Fight._hpBar[iii].initialize(null);
				}
			}
			GameNpc[] gg;
			GameNpc gn;

			gg = _gb.Group(0);
			for(int iii=0;iii<gg.Length;++iii)
			{
				gn = gg[iii];
				gn.Safe();

				if(UI_Fight._hpBar!=null)
				{
					UI_Fight._hpBar[iii].initialize(gn);
				}
			}

			string t1 = game_global._string.Get("battle.002");
			gg = _gb.Group(1);
			for(int iii=0;iii<gg.Length;++iii)
			{
				gn = gg[iii];
				gn.Safe();

				if(UI_Fight._hpBar!=null)
				{
					UI_Fight._hpBar[4+iii].initialize(gn);
				}

				string t2 = t1.Replace("%lv",gn.Lv().ToString());
				t2 = t2.Replace("%badman",gn.Name());
				t2 = t2.Replace("%hp",gn.MaxHp().ToString());
				AddString(t2);
			}

			SecurityElement e_init= game_global.XmlGetChild(_gb._desc, "init");
			// Each init/npc element is started directly rather than queued, so its on_vsc updates
			// apply at once and its OnRun is never called.
			ArrayList a_npc = game_global.XmlGetChilds(e_init, "npc");
			for(int iii=0;iii<a_npc.Count;++iii)
			{
				var ss1 = new Stage_InitNpc();
				ss1._froot = (SecurityElement)a_npc[iii];
				ss1.Start();
			}
		}

		protected override int OnRun ()
		{
			// Returns 1 until the reply arrives; the whole build then happens within a single
			// tick.
			if(_nextAttackInfo._waitResult!=0)
			{
				return 1;
			}

			_gb._map = new GameMap();
			if(_nextAttackInfo._fightXml!=null)
			{
				// fightXml 있을시
				_init_fightXml();
				_gb.PlayFightXml();
			}
			else
			{
				// fightXml 없을시
				_init_local();
				_gb.Play();
			}

			_init_play();

			string bgmN;
			// Fight kind 1 plays the map's own track, formatted to two digits (BGM 3 gives "M03");
			// every other kind plays M06.
			if(_gb._map._fightKind==1)
			{
				bgmN = "M"+_gb._map._main.BGM.ToString("D2");
			}
			else
			{
				bgmN = "M06";
			}
			game_global.SoundPlayBackground(bgmN);

			return 0;
		}

		public override Stage Next()
		{
			return _stage["init_right"];
		}
	}

	class Stage_InitRightForTest : Stage
	{
		/// <summary>
		/// Writes the fight description to battle_&lt;UTC ticks&gt;.xml and finishes on the same
		/// tick.
		/// </summary>
		protected override int OnRun ()
		{
			string fn = "battle_";
			fn +=System.DateTime.UtcNow.Ticks.ToString();
			fn += ".xml";
			game_global.write_file(fn, _gb._desc.ToString());
			return 0;
		}

		public override Stage Next()
		{
			return _stage["attack_over_forTest"];
		}
	}

	class Stage_InitRight : Stage
	{
		/// <summary>
		/// Finishes on its first tick; it only links net_010_001 to enemy_into.
		/// </summary>
		protected override int OnRun ()
		{
			return 0;
		}

		public override Stage Next()
		{
			return _stage["enemy_into"];
		}
	}

	class Stage_EnemyInto : Stage
	{
		float _t1;
		protected override void OnStart ()
		{
			base.OnStart();

			SecurityElement e;
			e = game_global.XmlGetChild(battle_ctrl._this._config_playTime, "wait_enemy_into");
			// An absolute deadline from the playTime/wait_enemy_into delay; OnRun compares it with
			// Time.time rather than with _tickCount.
			_t1 = Time.time+game_global.TimeStringToFloat(e.Attribute("delay"));
		}

		protected override int OnRun ()
		{
			if(Time.time<_t1)
			{
				return 1;
			}
			return 0;
		}

		public override Stage Next()
		{
			return _stage["attack_play"];
		}
	}

	/// <summary>
	/// Replays one XML element: its GUID attribute picks the acting tank and NPC, run_dmg applies
	/// its state change and run_str prints its text. _userTank is null when neither side holds the
	/// GUID, so the visual calls check it.
	/// </summary>
	class Stage_ScriptXmlPlay : Stage
	{
		public SecurityElement _froot;
		public battle_tank _userTank;
		public GameNpc _userNpc;

		/// <summary>
		/// Returns the HP bar whose NPC is _userNpc, or null when the bars are absent or none
		/// matches.
		/// </summary>
		protected GameObject HpBar()
		{
			if(UI_Fight._hpBar!=null)
			{
				for(int iii=0;iii<8;++iii)
				{
					if(UI_Fight._hpBar[iii]._npc != _userNpc)
					{
						continue;
					}
					return UI_Fight._hpBar[iii].gameObject;
				}
			}
			return null;
		}

		protected override void OnStart()
		{
			base.OnStart();

			string guid = _froot.Attribute("GUID");
			_userTank = GetTank(guid);
			_userNpc = _gb.GetNpc(guid);
		}

		/// <summary>
		/// The first comma part of str is the text key. With a bid attribute, the text comes from
		/// that buff and the skill attribute supplies "id,level". Otherwise it comes from the
		/// parent active step's skill and level, so _parent must be a Stage_ScriptActive. A key
		/// missing from the skill's str element falls back to the global skill strings.
		/// </summary>
		void run_str()
		{
			string ss_source = _froot.Attribute("str");
			if(ss_source==null)
			{
				return;
			}
			string[] ss = ss_source.Split( new char[] { ',' } );
			string ss_key = ss[0];

			SecurityElement e_skill;
			string _val_bid = _froot.Attribute("bid");
			int act_id=1000;
			int act_lv=1;
			if(_val_bid!=null)
			{
				e_skill = game_global._skill.GetBuff(_val_bid);
				string[] ss_skill = _froot.Attribute("skill").Split( new char[] { ',' } );
				act_id = int.Parse(ss_skill[0]);
				act_lv = int.Parse(ss_skill[1]);
			}
			else
			{
				e_skill = ((Stage_ScriptActive)_parent)._skill;
				act_id = int.Parse(e_skill.Attribute("id"));
				act_lv = ((Stage_ScriptActive)_parent)._level;
			}

			string t1=null;
			SecurityElement e = game_global.XmlGetChild(e_skill, "str");
			if(e!=null)
			{
				e = game_global.XmlGetChild(e, ss_key);
				if(e!=null)
				{
					t1 = e.Attribute("val");
				}
			}
			if(t1==null)
			{
				t1 = game_global._skill.GetString(ss_key);
			}

			t1 = helpString(t1);
            t1 = game_data.skill_lv_date(t1, act_id, act_lv);
			// Splits on the two characters backslash and n, not on a real newline, and adds each
			// part as its own line.
			ss = t1.Split( new string[]{"\\n"}, System.StringSplitOptions.None);
			for(int iii=0;iii<ss.Length;++iii)
			{
				AddString(ss[iii]);
			}
		}

		/// <summary>
		/// The first part of update selects the effect. skill changes nothing, and buff adds the
		/// buff element to the NPC and its visual to the tank. Anything else applies the absolute
		/// hp and sp attributes, which are set even while the view is hidden, though numbers appear
		/// only while it is active.
		/// </summary>
		void run_dmg()
		{
			string up_code = _froot.Attribute("update");
			string[] ss0;
			ss0 = up_code.Split( new char[] { ',' } );
			string cc = ss0[0];
			if (cc=="skill")
			{
				return;
			}
			if (cc=="buff")
			{
				SecurityElement e_buff = game_global.XmlGetChild(_froot, "buff");
				_userNpc.AddBuff(e_buff);
				SecurityElement ee = game_global._skill.GetBuff(e_buff.Attribute("id"));
				if(_userTank!=null)
				{
					_userTank.create_buff(ee);
				}
				return ;
			}

			int sp_dmg = int.Parse(_froot.Attribute("dmg"));
			if(IsSelfActive())
			{
				if(_userTank!=null)
				{
					if (cc=="sp"&&sp_dmg>0)
					{
						_userTank.create_AddSp_number(sp_dmg);
					}
					if (cc=="hp")
					{
						if(sp_dmg>0)
						{
							_userTank.create_AddHp_number(sp_dmg);
						}
						else
						{
							// Damage arrives negative and is shown positive: dmg -35 shows 35, and
							// 0 shows nothing.
							sp_dmg *= -1;
							if(sp_dmg!=0)
							{
								_userTank.create_dmg_number(sp_dmg);
							}
						}
					}
				}	
			}
			_userNpc.Hp(int.Parse(_froot.Attribute("hp")));
			_userNpc.Sp(int.Parse(_froot.Attribute("sp")));

			// Checked after the new HP is applied, so the die sound plays on the step that brings
			// the NPC to 0.
			if(_userNpc.Hp()==0 && IsSelfActive())
			{
				game_global.SoundPlayOne(battle_ctrl._this._snd_die.Attribute("file"));
			}
		}

		protected override int OnRun ()
		{
			// run_dmg runs first, so when the text is added the NPC already holds its new HP and
			// SP.
			run_dmg();
			run_str();
			return 0;
		}

		/// <summary>
		/// Replaces the first {name} token with the same-named attribute of the custom child, then
		/// recurses until no complete token is left. Example: "hits {n} times" with custom n="3"
		/// gives "hits 3 times". A missing attribute passes null to Replace, which removes the
		/// token, so recursion still ends; without a custom child the text comes back unchanged.
		/// </summary>
		protected string helpStringCustom(string s)
		{
			int find_start = s.IndexOf('{');
			if(find_start==-1)
			{
				return s;
			}
			int find_end = s.IndexOf('}',find_start+1);
			if(find_end==-1)
			{
				return s;
			}
			
			SecurityElement e = game_global.XmlGetChild(_froot, "custom");
			if(e==null)
			{
				return s;
			}

			string s1 = s.Substring(find_start, find_end-find_start+1);
			string s2 = s.Substring(find_start+1, find_end-find_start-1);
			string custom_value = e.Attribute(s2);
			s = s.Replace( s1, custom_value );

			return helpStringCustom(s);
		}

		/// <summary>
		/// Fills %user, %parent, %skill (NULL when the parent has no skill), %dmg as an absolute
		/// value, and %round. The XML counts rounds from 0, so val "0" shows 1. Round() resolves
		/// only when the parent is a Stage_ScriptActive inside a Stage_ScriptRound.
		/// </summary>
		protected string helpString(string s)
		{
			s = s.Replace("%user",_userNpc.Name());
			var par = (Stage_ScriptActive)_parent;
			if(par!=null)
			{
				s = s.Replace("%parent",par._userNpc.Name());
				if(par._skill!=null)
				{
					s = s.Replace("%skill",par._skill.Attribute("name"));
				}
				else
				{
					s = s.Replace("%skill","NULL");
				}
			}
			int dmg_v = int.Parse(_froot.Attribute("dmg"));
			if(dmg_v<0)
			{
				dmg_v *= -1;
			}
			s = s.Replace("%dmg", dmg_v.ToString());
			
			int round_v = int.Parse(((Stage_ScriptActive)_parent).Round());
			s = s.Replace("%round", (round_v+1).ToString());

			s=helpStringCustom(s);

			return s;
		}
	}

	class Stage_ScriptDest : Stage_ScriptXmlPlay
	{
		/// <summary>
		/// After the base effect it adds hit feedback, only while the view is active, a tank exists
		/// and update is exactly hp. A miss flag does not end it: a negative dmg still plays hurt,
		/// shakes the target's HP bar and plays the attacker's hit sound taken from the parent
		/// step's tank.
		/// </summary>
		protected override int OnRun ()
		{
			base.OnRun();

			if(!IsSelfActive())
			{
				return 0;
			}
			if(_userTank==null)
			{
				return 0;
			}


			string up_code = _froot.Attribute("update");
			if(up_code!="hp")
			{
				return 0;
			}
			string miss_code = _froot.Attribute("is_miss");
			if(miss_code =="True" || miss_code =="true")
			{
				game_global.SoundPlayOne(battle_ctrl._this._snd_miss.Attribute("file"));
				_userTank.create_miss();
			}

			int dmg_v = int.Parse(_froot.Attribute("dmg"));
			if(dmg_v>= 0)
			{
				return 0;
			}
			_userTank.create_hurt();

			GameObject gb1 = HpBar();
			if(gb1!=null)
			{
				iTween.ShakePosition(gb1,new Vector3(0.01f,0.01f),1);
			}

			Stage_ScriptActive pp = (Stage_ScriptActive)_parent;
			if(pp!=null && pp._userTank!=null)
			{
				game_global.SoundPlayOne(pp._userTank._sound.Attribute("hit"));	
			}

			return 0;
		}
	}

	class Stage_InitNpc : Stage_ScriptXmlPlay
	{
		/// <summary>
		/// Used by _init_play: applies each on_vsc child to the NPC when started, and its OnRun
		/// finishes immediately.
		/// </summary>
		protected override void OnStart ()
		{
			base.OnStart();
			ArrayList aa = game_global.XmlGetChilds(_froot, "on_vsc");
			for (int jjj = 0; jjj < aa.Count; ++jjj)
			{
				_userNpc.Apply_Vsc_Update((SecurityElement)aa[jjj]);
			}
		}

		protected override int OnRun ()
		{
			return 0;
		}
	}

	class Stage_ScriptActive : Stage_ScriptXmlPlay
	{
		public SecurityElement _skill;
		public int _level;

		/// <summary>
		/// Queues, in this order, each on_start element and then each buff element, each followed
		/// by its configured delay, then a callback that launches the attack. The destination hits
		/// are queued by that callback, so they run last, and OnRun runs after all of them.
		/// </summary>
		protected override void OnStart()
		{
			SecurityElement e;
			Stage_ScriptDelay ss;
			ArrayList aa;
			
			e = game_global.XmlGetChild(battle_ctrl._this._config_playTime, "wait_active_start");
			aa = game_global.XmlGetChilds(_froot, "on_start");
			for(int jjj=0;jjj<aa.Count;++jjj)
			{
				var s1 = new Stage_ScriptXmlPlay();
				s1._froot = (SecurityElement)aa[jjj];
				AddScript(s1);
				ss = new Stage_ScriptDelay();
				ss._delay = game_global.TimeStringToFloat(e.Attribute("delay"));
				AddScript(ss);
			}

			e = game_global.XmlGetChild(battle_ctrl._this._config_playTime, "wait_active_buff");
			aa = game_global.XmlGetChilds(_froot, "buff");
			for(int jjj=0;jjj<aa.Count;++jjj)
			{
				var s1 = new Stage_ScriptXmlPlay();
				s1._froot = (SecurityElement)aa[jjj];
				AddScript(s1);
				ss = new Stage_ScriptDelay();
				ss._delay = game_global.TimeStringToFloat(e.Attribute("delay"));
				AddScript(ss);
			}

			var ss1 = new Stage_ScriptCallback();
			ss1._msg = OnCall_StartAttack;
			AddScript(ss1);

			string[] ss_temp;
			// A missing or empty skill attribute is read as "1000,1". The part before the comma
			// looks up the skill, and the part after it is the level.
			string ss4 = _froot.Attribute("skill");
			if(ss4==null)
			{
				ss4 = "1000,1";
			}
			else if(ss4==string.Empty)
			{
				ss4 = "1000,1";
			}
			ss_temp=ss4.Split(new char[]{','});
            _skill = game_global._skill.GetSkill(ss_temp[0]);
			_level = int.Parse(ss_temp[1]);

			// Resolves the GUID after the queue is built; no queued script runs before the next
			// BeginRun, so this order is harmless.
			base.OnStart();
		}
		
		/// <summary>
		/// Advances the NPC's buffs first, even when the action does not attack. A check of "0" or
		/// an empty dest list ends it with no attack. Otherwise, while the view is active, it plays
		/// the fire sound, the attack animation and the HP bar pulse. It then appends a delay plus
		/// a Stage_ScriptDest per dest to this step's queue, behind the callback.
		/// </summary>
		int OnCall_StartAttack(Stage_ScriptCallback m)
		{
			GameObject gb1;
			Stage_ScriptDelay ss;
			ArrayList aa;
			SecurityElement e;
			int jjj;

			e = game_global.XmlGetChild(battle_ctrl._this._config_playTime, "wait_active_dest");
			_userNpc.BuffNext();

			string check_d = _froot.Attribute("check");
			if(check_d=="0")
			{
				return 0;
			}

			aa = game_global.XmlGetChilds(_froot, "dest");
			if(aa.Count==0)
			{
				return 0;
			}

			if(IsSelfActive() && _userTank!=null)
			{
			//공격하는 소리
                game_global.SoundPlayOne(_userTank._sound.Attribute("fire"));
				_userTank.run_attack();

				gb1 = HpBar();
				if(gb1!=null)
				{
					iTween.ScaleFrom(gb1,new Vector3(1.2f,1.2f),0.5f);
				}
			}
			for(jjj=0;jjj<aa.Count;++jjj)
			{
				ss = new Stage_ScriptDelay();
				ss._delay = game_global.TimeStringToFloat(e.Attribute("delay"));
				AddScript(ss);
				var s1 = new Stage_ScriptDest();
				s1._froot = (SecurityElement)aa[jjj];
				AddScript(s1);
			}

			return 0;
		}

		/// <summary>
		/// Requires this step's parent to be a Stage_ScriptRound, and returns that round's raw val
		/// attribute.
		/// </summary>
		public string Round()
		{
			return ((Stage_ScriptRound)_parent).Round();
		}

		protected override int OnRun ()
		{
			// Runs once every child has finished, so the smoke reflects the buffs as they stand
			// after the attack.
			if(IsSelfActive() && _userTank!=null)
			{
				_userTank.enable_debuff_smoke( _userNpc.TestBuffNeg(1) );
			}

			return 0;
		}
	}

// round 는 active(여러개) hit(여러개)

	class Stage_ScriptRound : Stage
	{
		public SecurityElement _froot;
		ArrayList _aa2;

		/// <summary>
		/// Queues one Stage_ScriptActive per active element, run in XML order.
		/// </summary>
		protected override void OnStart ()
		{
			_aa2 = game_global.XmlGetChilds(_froot, "active");
			for(int jjj=0;jjj<_aa2.Count;++jjj)
			{
				var ss = new Stage_ScriptActive();
				ss._froot = (SecurityElement)_aa2[jjj];
				AddScript(ss);
			}
		}

		/// <summary>
		/// Runs after all actions; an escape round adds the battle.045 line, and other modes add
		/// nothing.
		/// </summary>
		protected override int OnRun ()
		{
			string modeA = _froot.Attribute("mode");
			switch(modeA)
			{
			case "escape" :
				AddString( game_global._string.Get("battle.045") );
				break;
			}
			return 0;
		}

		public string Round()
		{
			return _froot.Attribute("val");
		}
	}

	class Stage_AttackPlay : Stage
	{
		/// <summary>
		/// Queues one Stage_ScriptRound per battle/round element of _gb._desc, replaying the fight
		/// in order. After the last round, both sides run Escape, right first.
		/// </summary>
		protected override void OnStart()
		{
			ArrayList a_round;

			SecurityElement xml_battle = game_global.XmlGetChild(_gb._desc, "battle");
			a_round = game_global.XmlGetChilds(xml_battle, "round");
			for(int jjj=0;jjj<a_round.Count;++jjj)
			{
				var ss = new Stage_ScriptRound();
				ss._froot = (SecurityElement)a_round[jjj];
				AddScript(ss);
			}
		}

		protected override int OnRun ()
		{
			_right.Escape();
			_left.Escape();
			return 0;
		}

		public override Stage Next()
		{
			return _stage["attack_over"];
		}
	}

	class Stage_AttackOverForTest : Stage
	{
		int _res;
		/// <summary>
		/// Sends 010_002 with false, then waits until the callback stores a result; -1 marks that
		/// none has arrived.
		/// </summary>
		protected override void OnStart ()
		{
			NetManage.Init().SendMsg_010_002(_on_010_002
				,false);
			_res = -1;
		}

		void _on_010_002(int res, object o)
		{
			_res = res;
		}

		protected override int OnRun ()
		{
			if(_res==-1)
			{
				return 1;
			}
			return 0;
		}

		public override Stage Next()
		{
			return _stage["tank_clear"];
		}
	}

	class Stage_AttackOver_not_bs : Stage
	{
		int _res;
		/// <summary>
		/// Takes the result from clearing/val, and a missing element counts as "0". Type 3 finishes
		/// at once with no request, and type 4 reports through 035_030. Every other type reports
		/// through 010_002, with true only for "0". OnRun waits while _res is -1, until a callback
		/// stores the server result.
		/// </summary>
		protected override void OnStart ()
		{
			SecurityElement ee = game_global.XmlGetChild(_gb._desc, "clearing");
			if(ee==null)
			{
				ee = new SecurityElement("clearing");
				ee.AddAttribute("val", "0");
			}
			string cc = ee.Attribute("val");
			if(IsSelfActive() && cc=="0")
			{
				//val 에따른 승리 FX 출력
				game_global.SoundPlayOneXml("boss_win");
			}

			// In the tutorial (type 1), a win sets _teach to s15 and any other result sets it to
			// s6.
			if(battle_ctrl._nextAttackInfo._currType==1)
			{
				if(cc=="0")
				{
					game_global._teach.set("s15");
				}
				else
				{
					game_global._teach.set("s6");
				}
			}

			if(battle_ctrl._nextAttackInfo._currType==3)
			{
				// 언데드 건너뛰기
				if(cc=="0")
				{
					AddString( game_global._string.Get("battle.039"));
				}
				else if(cc=="1")
				{
					AddString( game_global._string.Get("battle.040"));
				}
					
				_res = 0;
				return;
			}

			if(battle_ctrl._nextAttackInfo._currType==4)
			{
				// 던젼
				if(cc=="0")
				{
					AddString( game_global._string.Get("battle.039"));
				}
				else if(cc=="1")
				{
					AddString( game_global._string.Get("battle.040"));
				}

				NetManage.Init().SendMsg_035_030(_on_035_030
					, cc=="0");
				_res = -1;
				return;
			}

			switch(cc)
			{
			case "0":
				//승리 경험치, 골드, 보상, 체력출력(출력확인완료)
				AddString( game_global._string.Get("battle.039"));
				{
					NetManage.Init().SendMsg_010_002(_on_010_002
						,true);
				}
				break;
			case "-1":
			// Any value other than "0", including -1 and 1, is reported as a loss.
			case "1":
				//패배, 체력출력(출력확인완료)
			default:
				AddString( game_global._string.Get("battle.040"));
				NetManage.Init().SendMsg_010_002(_on_010_002
					,false);
				break;
			}

			_res = -1;
		}

		void _on_035_030(int res, object o)
		{
			_res = res;
		}

		/// <summary>
		/// Reward lines appear only on a win. Zero experience, gold and reputation, and drop items
		/// with ID 0, are skipped. Storing res ends the wait in OnRun.
		/// </summary>
		void _on_010_002(int res, object o)
		{
			RNet_OverFight rr = (RNet_OverFight)o;
			if(rr.Win)
			{
				if(rr.Exp!=0)
				{
					string s;
					s = game_global._string.Get("battle.041");
					s = s.Replace("%EXP", rr.Exp.ToString());
					AddString(s);
				}
				if(rr.GameGold!=0)
				{
					string s;
					s = game_global._string.Get("battle.042");
					s = s.Replace("%money", rr.GameGold.ToString());
					AddString(s);
				}
				for(int iii=0;iii<rr.DropItem.Length;++iii)
				{
					RNet_DropItem dd = rr.DropItem[iii];
					if(dd.ID ==0)
					{
						continue;
					}
					string s;
					s = game_global._string.Get("battle.043");
					s = s.Replace("%item", game_data.object_name(dd));
					AddString(s);
				}
				if(rr.Reputation!=0)
				{
					string s;
					s = game_global._string.Get("battle.047");
					s = s.Replace("%reputation", rr.Reputation.ToString());
					AddString(s);
				}
			}
			_res = res;
		}

		void _on_020_001(int res, object o)
		{
			if(res!=0)
			{
				return;
			}
			if(PlayerData.Record_EquipBox.NewDelList.Count >0)
			{
				for(int jjj=0;jjj<PlayerData.Record_EquipBox.NewDelList.Count;++jjj)
				{
					REquip equip_01 = PlayerData.Record_EquipBox.NewDelList[jjj];
					string eN_0 = Equip_Main.Data(equip_01.Item_ID).Name;
					AddString(string.Format(game_global._string.UiString("327"),eN_0));
				}
			}
		}

		protected override int OnRun ()
		{
			if(_res==-1)
			{
				return 1;
			}
			return 0;
		}

		public override Stage Next()
		{
			return _stage["tank_clear"];
		}
	}

	class Stage_AttackOver_use_bs : Stage
	{
		/// <summary>
		/// Sends 010_021 in every case and, outside the tutorial, follows a successful reply with
		/// 010_004. Reward text is printed from NetManage's stored 010_021 result. OnRun returns 0
		/// at once, so the cycle moves on without waiting and the reward lines are added whenever
		/// the reply arrives.
		/// </summary>
		protected override void OnStart ()
		{

			SecurityElement ee = game_global.XmlGetChild(_gb._desc, "clearing");
			if(ee==null)
			{
				ee = new SecurityElement("clearing");
				ee.AddAttribute("val", "0");
			}
			string cc = ee.Attribute("val");
			if(IsSelfActive() && cc=="0")
			{
				//val 에따른 승리 FX 출력
				game_global.SoundPlayOneXml("boss_win");
			}

			if(battle_ctrl._nextAttackInfo._currType==1)
			{
				NetManage.Init().SendMsg_010_021(
					(int res, object obj)=>{
						_on_010_002(0, null);
					}
					);

			}
			else
			{
				// 보상, 추가보상, 상자, 실패보상, 평판
				NetManage.Init().SendMsg_010_021(
					(int res, object obj)=>{
						if (res==0)
						{
							NetManage.Init().SendMsg_010_004(null);
						}
						_on_010_002(0, null);
					}
					);
			}


			if(battle_ctrl._nextAttackInfo._currType==1)
			{
				if(cc=="0")
				{
					game_global._teach.set("s15");
				}
				else
				{
					game_global._teach.set("s6");
				}
			}

			if(battle_ctrl._nextAttackInfo._currType==3)
			{
				// 언데드 건너뛰기
				if(cc=="0")
				{
					AddString( game_global._string.Get("battle.039"));
				}
				else if(cc=="1")
				{
					AddString( game_global._string.Get("battle.040"));
				}

				return;
			}

			if(battle_ctrl._nextAttackInfo._currType==4)
			{
				// 던젼
				if(cc=="0")
				{
					AddString( game_global._string.Get("battle.039"));
				}
				else if(cc=="1")
				{
					AddString( game_global._string.Get("battle.040"));
				}

				return;
			}

			switch(cc)
			{
			case "0":
				//승리 경험치, 골드, 보상, 체력출력(출력확인완료)
				AddString( game_global._string.Get("battle.039"));
				
				break;
			case "-1":
			case "1":
				//패배, 체력출력(출력확인완료)
			default:
				AddString( game_global._string.Get("battle.040"));
				
				break;
			}

		}
		
		void _on_010_002(int res, object o)
		{
			// Reads the stored reply rather than the arguments, which both callbacks pass as 0 and
			// null; nothing is printed while the stored reply is null.
			RNet_OverFight rr = NetManage.Init()._010_021_d;
			if (rr==null)
			{
				return;
			}
			if(rr.Win)
			{
				if(rr.Exp!=0)
				{
					string s;
					s = game_global._string.Get("battle.041");
					s = s.Replace("%EXP", rr.Exp.ToString());
					AddString(s);
				}
				if(rr.GameGold!=0)
				{
					string s;
					s = game_global._string.Get("battle.042");
					s = s.Replace("%money", rr.GameGold.ToString());
					AddString(s);
				}
				for(int iii=0;iii<rr.DropItem.Length;++iii)
				{
					RNet_DropItem dd = rr.DropItem[iii];
					if(dd.ID ==0)
					{
						continue;
					}
					string t1;
					// Drop IDs 1 to 3 use keys counted from battle.070: ID 2 gives 70+2-1 = 71, so
					// battle.071, formatted with Capacity. Other drops use battle.043 when BoxKind
					// is 0, and otherwise keys counted from battle.080, so BoxKind 2 gives
					// battle.081.
					if(dd.ID >=1 && dd.ID<=3)
					{
						int ttt1 = 70+dd.ID;
						ttt1--;
						t1 = string.Format("battle.0{0}",ttt1);
					    t1 = game_global._string.Get(t1);
						t1 = string.Format(t1, dd.Capacity);
					}
					else if(dd.BoxKind==0)
					{
						t1 = game_global._string.Get("battle.043");
						t1 = t1.Replace("%item", game_data.object_name(dd));
					}
					else
					{
						int ttt1 = 80+dd.BoxKind;
						ttt1--;
						t1 = string.Format("battle.0{0}",ttt1);
					    t1 = game_global._string.Get(t1);
						t1 = string.Format(t1, game_data.object_name(dd));
					}
					AddString(t1);
					if (dd.IsSell)
					{
						t1 = game_global._string.Get("battle.048");
						t1 = t1.Replace("%item", game_data.object_name(dd));
						AddString(t1);
					}
				}

				// Each non-zero OpenFail_Box entry adds the line keyed by its index from
				// battle.060, so index 2 gives battle.062.
				for(int iii=0;iii<rr.OpenFail_Box.Length;++iii)
				{
					if(rr.OpenFail_Box[iii]==0)
					{
						continue;
					}
					string t1;

					int ttt1 = 60+iii;
					t1 = string.Format("battle.0{0}",ttt1);
				    t1 = game_global._string.Get(t1);
					AddString(t1);
				}

				if(rr.Reputation!=0)
				{
					string s;
					s = game_global._string.Get("battle.047");
					s = s.Replace("%reputation", rr.Reputation.ToString());
					AddString(s);
				}
			}
		}
		
		void _on_020_001(int res, object o)
		{
			if(res!=0)
			{
				return;
			}
			if(PlayerData.Record_EquipBox.NewDelList.Count >0)
			{
				for(int jjj=0;jjj<PlayerData.Record_EquipBox.NewDelList.Count;++jjj)
				{
					REquip equip_01 = PlayerData.Record_EquipBox.NewDelList[jjj];
					string eN_0 = Equip_Main.Data(equip_01.Item_ID).Name;
					AddString(string.Format(game_global._string.UiString("327"),eN_0));
				}
			}
		}

		protected override int OnRun ()
		{
			return 0;
		}

		public override Stage Next()
		{
			return _stage["tank_clear"];
		}
	}

	class Stage_TankClear : Stage
	{
		Stage_ScriptDelay _delay;
		Stage_ScriptCallback _call_a;

		/// <summary>
		/// Waits the playTime/wait_exit delay, then a callback destroys both sides' tanks, and the
		/// cycle returns to wait_enemy. The two script instances are created once and reused; Start
		/// clears the queue, so each cycle queues them again.
		/// </summary>
		protected override void OnStart ()
		{
			if(_delay==null)
			{
				_delay = new Stage_ScriptDelay();
			}
			if(_call_a==null)
			{
				_call_a = new Stage_ScriptCallback();
			}
			SecurityElement e;
			e = game_global.XmlGetChild(battle_ctrl._this._config_playTime, "wait_exit");
			_delay._delay = game_global.TimeStringToFloat(e.Attribute("delay"));
			AddScript(_delay);
			_call_a._msg = OnCall_A;
			AddScript(_call_a);
		}

		int OnCall_A(Stage_ScriptCallback m)
		{
			_right.myDestroy();
			_left.myDestroy();
			return 0;
		}

		public override Stage Next()
		{
			return _stage["wait_enemy"];
		}
	}
}
