using UnityEngine;

public class msgbox_actlvup : msgbox_base
{
	public UILabel _txt1;
	public UIButton _btn1;
	/// <summary>
	/// given pic.
	/// </summary>
	public UITexture _pic1;
	
	/// <summary>
	/// dynamic attach pic.
	/// </summary>
	public UITexture _pic2;

	// Use this for initialization
	/// <summary>
	/// for parent/root call. -- dynamic box.
	/// public in BLOCK.
	/// </summary>
	public void Initialize ()
	{
		// Initialize must run before AddPic or AttachPic, because both read _pic2, which is only
		// looked up here.
		_txt1 = this.transform.FindChild("Top_info").FindChild("info_2").GetComponent<UILabel>();
		_txt1.text = string.Empty;
		_btn1 = this.transform.FindChild("Top_info").FindChild("info_2").FindChild("button_01").GetComponent<UIButton>();
		
		_pic1 = this.transform.FindChild("Top_info").FindChild("Texture").GetComponent<UITexture>();
		
		_pic2 = this.transform.FindChild("Info_List_10713").FindChild("Texture").GetComponent<UITexture>();
		// The list panel sits three depth steps above Plane(), so the offset moves whenever
		// Plane() changes.
		this.transform.FindChild("Info_List_10713").GetComponent<UIPanel>().depth = Plane() + 3;
	}
	
	public void AddPic(float x, float y)
	{
		GameObject po = this.transform.FindChild("Info_List_10713").FindChild("sym").gameObject;
		// The "sym" child is a template that stays in place; each call adds one more activated
		// copy under the same parent.
		GameObject game = (GameObject)GameObject.Instantiate(po);
		game.transform.parent = po.transform.parent;
		game.transform.localScale = po.transform.localScale;
		// x moves the copy right and y moves it down from _pic2, e.g. _pic2 at (10, 20) with x=5,
		// y=30 gives (15, -10).
		game.transform.localPosition = new Vector3(_pic2.transform.localPosition.x + x, _pic2.transform.localPosition.y - y, 0);
		game.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Attachs the pic.
	/// public in BLOCK.
	/// </summary>
	/// <param name='pic_path'>
	/// Pic_path.
	/// </param>
	public void AttachPic(string pic_path)
	{
		// The widget and its collider are resized to the loaded texture's pixel size.
		_pic2.mainTexture = (Texture)bundle_loader.LoadEtc(pic_path);
		_pic2.SetDimensions(_pic2.mainTexture.width, _pic2.mainTexture.height);
		BoxCollider2D col = _pic2.GetComponent<BoxCollider2D>();
		col.size = new Vector2(_pic2.mainTexture.width, _pic2.mainTexture.height);
		// The offset (w/2, -h/2) moves the box centre right and down from the widget origin, e.g.
		// 200x100 gives (100, -50); odd sizes round down.
		col.offset = new Vector2(_pic2.mainTexture.width/2, (_pic2.mainTexture.height/2) * -1);
	}
	
	void Start ()
	{
		//back patch
		UIButton bt = this.transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
