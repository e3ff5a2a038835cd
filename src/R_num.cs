/*
 * Shows an integer on the UILabel of the same object, replacing its previous text.
 */
using UnityEngine;

// 戰鬥畫面的倒數秒數 (UI_Fight/Rnum)
public class R_num : MonoBehaviour
{
	public void Set(int value)
	{
		GetComponent<UILabel>().text = value.ToString();
	}
}
