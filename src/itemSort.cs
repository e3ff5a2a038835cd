/*
 * Shows the top entry of one ranking category (power by vehicle type, or level) in a row with a
 * look button. Results are cached per mode in static arrays shared by every instance, together
 * with the time they were fetched. On Start, TryGetData reuses a cache entry younger than 10
 * seconds. Otherwise it sends a request and hides the row; the reply callback fills the cache,
 * redraws the labels and shows the row again.
 */
using UnityEngine;

public class itemSort : itemBase
{
	public enum Mode {	M_POWER = 0,
		M_WarChariot		, // 裝甲
		M_TankDestroyer		, // 坦克 
		M_SelfPropelledGuns , // 自走 
		M_LV				, // 等級 
		M_MAX
	};

	/// <summary>
	/// All three arrays are indexed by (int)Mode. _t holds the Time.time of the last fetch, and 0
	/// means that mode was never fetched.
	/// </summary>
	public static RNet_PowerRankS[] _power_r = new RNet_PowerRankS[(int)Mode.M_MAX];
	public static RNet_ExpRankS[]	_exp_r   = new RNet_ExpRankS[  (int)Mode.M_MAX];
	static float[] _t = new float[(int)Mode.M_MAX];

	public delegate void OnEvent(itemSort p);
	public OnEvent _event = null;
	
	public Mode _M = Mode.M_POWER;

	/// <summary>
	/// Only stores the mode. Call it before Start, because Start reads _M to choose the data to
	/// fetch.
	/// </summary>
	public void SetMode(Mode m)
	{
		_M = m;
	}
	
	void Start() {
		Transform tr = transform.FindChild("LOOK_button");
		UIEventListener.Get( tr.gameObject ).onClick = ButtonClick;
		TryGetData();
	}
	
	void update_update()
	{
		UISprite hp = transform.FindChild("Ranking_01").GetComponent<UISprite>();
		hp.atlas = ((GameObject)bundle_loader.LoadAtlas("etc")).GetComponent<UIAtlas>();
		
		if( _M == Mode.M_POWER		) hp.spriteName = "Ranking_05";
		else if( _M == Mode.M_WarChariot		) hp.spriteName = "Ranking_01";
		else if( _M == Mode.M_TankDestroyer	) hp.spriteName = "Ranking_02";
		else if( _M == Mode.M_SelfPropelledGuns) hp.spriteName = "Ranking_03";
		else if( _M == Mode.M_LV			) hp.spriteName = "Ranking_06";
		string txt1 = string.Empty;
		string txt2 = string.Empty;
		string txt3 = string.Empty;
		
		// The level ranking reads the exp cache; every other mode reads the power cache.
		if( _M == Mode.M_LV ) {
			RNet_ExpRankS _exp = _exp_r[(int)_M];
			// An empty default entry is used when there is no data, so the labels are still
			// formatted instead of throwing.
			RNet_ExpRank d = new RNet_ExpRank();
			if( _exp != null && _exp.Data != null && _exp.Data.Length > 0) {
				d = _exp.Data[0];
			}
			// The title string id is offset by the mode index; for example, M_LV (4) gives "2542".
			int id = 2538 + (int)_M;
			txt1 = game_global._string.UiString(id.ToString());
			txt1 = string.Format("{0} {1}", txt1, d.Nick );
			
			txt2 = game_global._string.UiString("170");
			// The shown figure is game_data.total_exp computed from the entry's level and exp.
			txt2 = string.Format("{0}.{1}", txt2, game_data.total_exp( d.Lv, d.Exp));
		} else {
			RNet_PowerRankS _power = _power_r[(int)_M];
			RNet_PowerRank d = new RNet_PowerRank();
			if( _power != null && _power.Data != null && _power.Data.Length > 0) {
				d = _power.Data[0];
			}
			int id = 2538 + (int)_M;
			txt1 = game_global._string.UiString(id.ToString());
			txt1 = string.Format("{0} {1}", txt1, d.Nick );
			
			txt2 = game_global._string.UiString("028");
			txt2 = string.Format("{0}{1}", txt2, d.Power );
		}
		
		UILabel lb = transform.FindChild("item_info_1").GetComponent<UILabel>();
		lb.text = txt1;
		
		lb = transform.FindChild("item_info_2").GetComponent<UILabel>();
		lb.text = txt2;
		
		lb = transform.FindChild("item_info_3").GetComponent<UILabel>();
		lb.text = txt3;
	}
	
	void ButtonClick( GameObject button ) {
		if( _event != null ) {
			_event.Invoke(this);
		}
	}
	void Update() {
		
	}
	
	/// <summary>
	/// A nonzero result is ignored and the row stays hidden. The payload array holds the mode byte,
	/// then the power, exp and challenge rankings.
	/// </summary>
	void _on_001_220( int res, object o )
	{
		if( res != 0 ) {
		  return;
		}
		object[] p = (object[])o;
		RNet_PowerRankS pr = (RNet_PowerRankS)p[1];
		RNet_ExpRankS   er = (RNet_ExpRankS  )p[2];
		RNet_ChallengeRankS c = (RNet_ChallengeRankS)p[3];

		byte m = (byte)p[0];
		// The cache slot is chosen by the mode echoed in the reply, not by this row's _M.
		_power_r[m] = pr;
		_exp_r[m] = er;
		_t[m] = Time.time;
		update_update();
		this.gameObject.SetActive(true);
	}
	
	void TryGetData()
	{
		float t = _t[(int)_M];
		// Example: fetched at 100 s and checked at 105 s gives 5 < 10, so the cached data is
		// redrawn. The t != 0 check sends never-fetched modes to the network.
		if( Time.time - t < 10.0f && t != 0.0f) {
			update_update();
			return ;
		}
		NetManage.Init().SendMsg_001_220( _on_001_220, (byte)_M );
		// The row stays hidden until _on_001_220 succeeds.
		this.gameObject.SetActive(false);
	}
}
