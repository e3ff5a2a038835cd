/*
 * Base for one entry on the notice bar. It is a plain class that drives a Transform handed to it.
 * Apply binds the Transform, sends its click to the virtual OnClick, then calls the virtual
 * OnApply, where subclasses decide visibility and content. Helpers set the entry's label, icon and
 * highlight children by fixed child names.
 */
using UnityEngine;

/** 開機公告欄的内容
 */
public class item_main_va {
	protected Transform transform;
	protected Transform _tf;
	
	/// <summary>
	/// Minutes are not zero-padded: 0 days 5 h 7 min gives "5:7", and 2 days 5 h 7 min gives "2",
	/// the day unit, then "5:7".
	/// </summary>
	protected string StdTimeString(System.TimeSpan ts){
		string rets;
		if (ts.Days>0){
			rets = string.Format("{0}{1}{2}:{3}", ts.Days, game_global._string.UiString("2584"), ts.Hours, ts.Minutes);
		}else{
			rets = string.Format("{0}:{1}", ts.Hours, ts.Minutes);
		}
		return rets;
	}
	
	/// <summary>
	/// Matches on the runtime class name, such as "item_main_va3". Null slots are skipped, and null
	/// is returned when nothing matches.
	/// </summary>
	public static item_main_va Get(item_main_va[] aa, string name){
		for (int ii=0; ii<aa.Length; ii++){
			if (aa[ii]==null){
				continue;
			}
			if (aa[ii].Name() == name){
				return aa[ii];
			}
		}
		return null;
	}
	
	public string Name(){
		return GetType().Name;
	}
	
	public Transform Instance(){
		return _tf;
	}
	
	public bool IsValid(){
		// Subclasses deactivate the object in OnApply when the entry should not show, so this
		// reports whether it is on display.
		return _tf.gameObject.activeSelf;
	}
	
	/// <summary>
	/// The copy becomes a sibling of the original, but no item_main_va is bound to it. Apply must
	/// be called on it before its click does anything.
	/// </summary>
	public Transform Clone(){
		GameObject retgo = GameObject.Instantiate((GameObject)_tf.gameObject);
		retgo.transform.parent = _tf.parent;
		retgo.transform.localPosition = _tf.localPosition;
		retgo.transform.localScale = _tf.localScale;
		return retgo.transform;
	}
	
	protected RNet_ServerActive get_rsa(int id){
		return game_data.get_rsa(id);
	}
	protected void set_text(string s){
		UILabel tmpla = _tf.FindChild("01_Label").GetComponent<UILabel>();
		tmpla.text = s;
	}
	protected void set_icon(string s){
		UISprite tmpsp = _tf.FindChild("01_TOPGIFT_1").GetComponent<UISprite>();
		tmpsp.spriteName = s;
	}
	protected void enable_shiny(){
		_tf.FindChild("Shiny_G 1").gameObject.SetActive(true);
		_tf.FindChild("light").gameObject.SetActive(false);
	}
	protected void enable_light(){
		_tf.FindChild("Shiny_G 1").gameObject.SetActive(false);
		_tf.FindChild("light").gameObject.SetActive(true);
	}
	
	/** 套用外部
	 */
	public void Apply(Transform o){
		transform = o;
		_tf = transform;
		// Subclasses may replace this onClick in OnApply, and OnClick is then bypassed.
		UIEventListener.Get(_tf.gameObject).onClick = OnButton;
		OnApply();
	}
	
	void OnButton(GameObject button){
		OnClick();
	}
	protected virtual void OnClick(){
	}
	
	protected virtual void OnApply(){
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
}
