/*
 * Tutorial overlay that dims the screen, leaves a clear rectangular hole at _perspective, places a
 * pointing hand and adds BoxCollider2D areas on the background. Init_GameMark uses a large mask
 * with a centered hole, and Init_Talk sets up a dialogue with a flat dimmed texture and a next
 * button. Init_Teach and Init_Teach2 read _perspective, which the owner must set beforehand in
 * coordinates centered on the 640x1136 screen; a width of 0 means no hole and no hand.
 */
using UnityEngine;
using System;

public class itemTeach : itemBase
{
	/// <summary>
	/// Hole rectangle. Init_Teach and Init_Teach2 shift it into texture pixel coordinates while
	/// building the texture, then restore it.
	/// </summary>
	public Rect _perspective;

	/// <summary>
	/// Fills each of w*h pixels with SetPixel, so 640x1136 means 727,040 calls. Pixels inside
	/// _perspective (start inclusive, end exclusive) get alpha 0 and the rest get black at alpha a;
	/// Apply uploads the result.
	/// </summary>
	Texture2D set_texture(int w, int h, float a)
	{
		Texture2D t2d = new Texture2D(w, h, TextureFormat.ARGB32, false);
		{
			Color _color_one  = new Color( 0, 0, 0, a);
			Color _color_zero = new Color( 0, 0, 0, 0.0f);
			for( int y=0; y<h; ++y ) {
				for( int x=0; x<w; ++x ) {
					if( x >= _perspective.x && x < _perspective.x + _perspective.width
					&&	y >= _perspective.y && y < _perspective.y + _perspective.height )
					{
						t2d.SetPixel( x, y, _color_zero );
					} else {
						t2d.SetPixel( x, y, _color_one );
					}
				}
			}
			t2d.Apply();
		}
		return t2d;
	}
	
	Texture2D set_texture(int w,int h)
	{
		return set_texture( w, h, 0.5f);
	}
		
	public void Init_GameMark()
	{
		int w = 640, h = 1136;
		int tw= 1536, th= 2048;
		// With these sizes, x = 768 - 320 = 448 and y = 1024 - 568 = 456, which centers the
		// 640x1136 hole in the 1536x2048 mask.
		float x = tw / 2 - w/2;
		float y = th / 2 - h/2;
		
		_perspective = new Rect(x, y, w, h);
		Texture2D t2d = set_texture( tw, th );
		
		UITexture tex = transform.FindChild("background").GetComponent<UITexture>();
		tex.GetComponent<UIWidget>().SetRect( 0, 0, tw, th );
		tex.mainTexture = t2d;
		transform.FindChild("background").localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		transform.GetComponent<UIPanel>().depth = 200;
		transform.FindChild("NEW_Hand").gameObject.SetActive(false);
		transform.FindChild("mb_015").gameObject.SetActive(false);
	}
	
	public void SetString( string s ) {
		UILabel lb = transform.FindChild("mb_015").FindChild("CH_pic").FindChild("item_info_1").GetComponent<UILabel>();
		lb.text = game_global.update_new_line(s);
	}
	/// <summary>
	/// plane becomes the panel depth. A 1x1 half-transparent texture is stretched as a sliced
	/// sprite over 640x1136, and one full-screen collider covers the background.
	/// </summary>
	public void Init_Talk(int plane, UIEventListener.VoidDelegate on_back, UIEventListener.VoidDelegate on_next)
	{
		UISprite sp = transform.FindChild("mb_015").FindChild("CH_pic").FindChild("CH").GetComponent<UISprite>();
		game_data.icon_occupation( sp, PlayerData.Occupation );
		
		transform.FindChild("NEW_Hand").gameObject.SetActive(false);
		transform.GetComponent<UIPanel>().depth = plane;
		
		Texture2D t2d = new Texture2D(1, 1, TextureFormat.RGBA32, false);
		
		t2d.SetPixel(0, 0, new Color( 0,0,0,0.5f) );
		t2d.Apply();
		
		int w = 640, h = 1136;
		UITexture tex = transform.FindChild("background").GetComponent<UITexture>();
		tex.mainTexture = t2d;
		tex.SetDimensions( w, h );
		tex.type = UIBasicSprite.Type.Sliced;
		
		UIButton bt1 = transform.FindChild("mb_015").FindChild("Font_button").GetComponent<UIButton>();
		bt1.gameObject.SetActive(false);
		
		UIButton bt2 = transform.FindChild("mb_015").FindChild("Next_button").GetComponent<UIButton>();
		UIEventListener.Get( bt2.gameObject ).onClick = on_next;	
		
		Transform tr = transform.FindChild("background");
		BoxCollider2D collider = tr.gameObject.AddComponent<BoxCollider2D>();
		collider.size = new Vector2( w, h);
		collider.offset = new Vector2( 0, 0);
	}
	
	public void show_hand( bool b )
	{
		transform.FindChild("NEW_Hand").gameObject.SetActive( b );
	}
	
	public void Init_Teach(int plane)
	{
		int w = 640, h = 1136;

		
		// The hand is placed 75% across and 25% up the hole.
		if( _perspective.width == 0.0f ) {
			show_hand(false);
		} else {
			transform.FindChild("NEW_Hand").localPosition = new Vector3(	_perspective.x + _perspective.width*0.75f,
											_perspective.y + _perspective.height*0.25f , 1.0f);
		}
		
		transform.FindChild("mb_015").gameObject.SetActive(false);
		
		if( _perspective.width != 0.0f ) {
			Rect p = _perspective;
			// Converts from centered to texture coordinates; for example, x = -100 becomes 220 and
			// y = 0 becomes 568.
			_perspective = new Rect( p.x + w/2, p.y + h/2, p.width, p.height );
			
			Texture2D t2d = null;
			// When the hand is hidden the mask uses alpha 0, so nothing is dimmed.
			if(transform.FindChild("NEW_Hand").gameObject.activeSelf) {
				t2d = set_texture(w, h);
			} else {
				t2d = set_texture(w, h, 0.0f );
			}
			
			UITexture tex = transform.FindChild("background").GetComponent<UITexture>();
			tex.GetComponent<UIWidget>().SetRect( 0, 0, w, h );
			tex.mainTexture = t2d;
			
			// Restored to centered coordinates because the collider math below uses them.
			_perspective = p;
			transform.FindChild("background").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		transform.GetComponent<UIPanel>().depth = plane;
		
		Transform tr = transform.FindChild("background");
		
		// Four colliders surround the hole (below, left, right, above) and none covers it.
		// Example: a hole at x -50, y 0, 100x100 gives sizes 640x568, 270x100, 270x100 and
		// 640x468, centered at y -284, x -185, x 185 and y 334.
		if(transform.FindChild("NEW_Hand").gameObject.activeSelf) {
			int x_f = - w/2, y_f = -h/2;

			BoxCollider2D collider = tr.gameObject.AddComponent<BoxCollider2D>();
			collider.size = new Vector2( w, Mathf.Abs(_perspective.y - y_f));
			collider.offset = new Vector2( 0, collider.size.y / 2 - h/2 );
			
			BoxCollider2D collider2 = tr.gameObject.AddComponent<BoxCollider2D>();
			collider2.size = new Vector2( Mathf.Abs(_perspective.x - x_f), _perspective.height);
			collider2.offset = new Vector2( collider2.size.x / 2 - w/2, collider2.size.y / 2 + _perspective.y );
			
			BoxCollider2D collider3 = tr.gameObject.AddComponent<BoxCollider2D>();
			collider3.size = new Vector2( w - (collider2.size.x +  _perspective.width ), _perspective.height);
			collider3.offset = new Vector2( _perspective.x + _perspective.width + collider3.size.x/2, collider2.size.y / 2 + _perspective.y );

			BoxCollider2D collider4 = tr.gameObject.AddComponent<BoxCollider2D>();
			collider4.size = new Vector2( w, h - (collider.size.y + collider2.size.y ));
			collider4.offset = new Vector2( 0, collider4.size.y/2 + _perspective.y + _perspective.height);

		} else {
			tr.GetComponent<UIWidget>().SetDimensions(w, h);
			BoxCollider2D collider = tr.gameObject.AddComponent<BoxCollider2D>();
			collider.size = new Vector2( w, h);
			collider.offset = new Vector2( 0, 0);
			
			UIEventListener.Get( collider.gameObject ).onClick = on_bc;	
			transform.FindChild("Label").gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Unlike Init_Teach, the hand goes to the center of the hole, the mask is always dimmed at
	/// 0.5, and one full-screen collider is added even when there is a hole.
	/// </summary>
	public void Init_Teach2( int plane )
	{
		int w = 640, h = 1136;

		if( _perspective.width == 0.0f ) {
			show_hand(false);
		} else {
			transform.FindChild("NEW_Hand").localPosition = new Vector3(	_perspective.x + _perspective.width/2,
											_perspective.y + _perspective.height/2 , 1.0f);
		}
		
		transform.FindChild("mb_015").gameObject.SetActive(false);
		
		if( _perspective.width != 0.0f ) {
			Rect p = _perspective;
			_perspective = new Rect( p.x + w/2, p.y + h/2, p.width, p.height );
			
			Texture2D t2d = null;
			{
				t2d = set_texture(w, h);
			}
			
			UITexture tex = transform.FindChild("background").GetComponent<UITexture>();
			tex.GetComponent<UIWidget>().SetRect( 0, 0, w, h );
			tex.mainTexture = t2d;
			
			_perspective = p;
			transform.FindChild("background").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		transform.GetComponent<UIPanel>().depth = plane;
		
		Transform tr = transform.FindChild("background");
		
		{
		
			tr.GetComponent<UIWidget>().SetDimensions(w, h);
			BoxCollider2D collider = tr.gameObject.AddComponent<BoxCollider2D>();
			collider.size = new Vector2( w, h);
			collider.offset = new Vector2( 0, 0);
			
			UIEventListener.Get( collider.gameObject ).onClick = on_bc;	

			UILabel lb = transform.FindChild("Label").GetComponent<UILabel>();
			lb.gameObject.SetActive(true);
			lb.text = game_global._string.UiString("2662");
   			lb.color = new Color(1,1,1);
		}
	}
	
	void on_bc( GameObject button )
	{
		
	}
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
}
