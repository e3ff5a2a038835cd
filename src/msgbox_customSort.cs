/*
 * Holds a list of itemSortCustom entries supplied by the caller in _item before Start. Detail
 * resolves the three buttons, the title and the two info labels so the caller can fill them. Start
 * stacks the entries under the scroll view's Sprite, 182 units apart.
 */
using UnityEngine;
using DataType;

public class msgbox_customSort : msgbox_base
{
	public UIButton[]	_btn;
	public UILabel		_title;
	public UILabel[]	_info;
	
	public itemSortCustom[] _item;
	
	public msgbox_customSort() {
		
	}
	
	/// <summary>
	/// Public and not called from Start, so the fields stay null until a caller runs it.
	/// </summary>
	public void Detail ()
	{
		_btn = new UIButton[3];
		_btn [0] = transform.FindChild ("UI_count_button").GetComponent <UIButton> ();
		_btn [1] = transform.FindChild ("UI_count_button (1)").GetComponent <UIButton> ();
		_btn [2] = transform.FindChild ("UI_count_button (2)").GetComponent <UIButton> ();
		
		_title = transform.FindChild ("Title_base 1").FindChild ("title_Label").GetComponent <UILabel> ();
		
		_info = new UILabel[2];
		_info [0] = transform.FindChild ("Top_info").FindChild ("info_1").GetComponent <UILabel> ();
		_info [1] = transform.FindChild ("Top_info").FindChild ("info_2").GetComponent <UILabel> ();
	}

	private void Start ()
	{
		UIButton btn;
		btn = transform.FindChild ("X_BT").GetComponent <UIButton> ();
		UIEventListener.Get (btn.gameObject).onClick = ButtonClose;
		
		// Places the scroll panel three above Plane() so the entries draw over the box.
		transform.FindChild ("Scroll View").GetComponent <UIPanel>().depth = Plane () + 3;
		
		Vector3 p1 = new Vector3 ( 0f , 0f , 0f );
		Vector3 p2 = new Vector3 ( 0f , -182f , 0f );
		Transform parent = transform.FindChild ("Scroll View").FindChild ("Sprite");
		// With no _item set, the list stays empty.
		if ( _item != null) {
			for (int i=0; i<_item.Length; i++) {
				itemSortCustom o = _item [i];
				o.transform.parent = parent;
				// Entry i sits at y = -182 × i; for example, entry 2 is at -364.
				o.transform.localPosition = new Vector3 (p1.x, p1.y + i * p2.y, p1.z);
				o.transform.localScale = new Vector3 (1.00f, 1.00f, 1f);
			}
		}
	}
	
	private void Update ()
	{
	}

}
