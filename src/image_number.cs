/*
 * Writes a number into the object's UILabel and tints it pure red, green or blue.
 */
using UnityEngine;

// 戰鬥中飄出的數字 (effect "number"): 紅=傷害 綠=回血 藍=回SP
public class image_number : MonoBehaviour
{
	public enum Color { RED, GREEN, BLUE };

	public void Print(int value, Color c)
	{
		UILabel label = GetComponent<UILabel>();
		label.text = value.ToString();
		switch (c) {
		// UnityEngine.Color is written out in full because the nested enum Color hides it.
		case Color.RED:		label.color = new UnityEngine.Color(1, 0, 0);	break;
		case Color.GREEN:	label.color = new UnityEngine.Color(0, 1, 0);	break;
		case Color.BLUE:	label.color = new UnityEngine.Color(0, 0, 1);	break;
		}
	}
}
