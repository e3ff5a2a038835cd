/*
 * Keeps one fight-screen bar in step with a GameNpc. initialize binds the npc, finds the hp and sp
 * sliders and the Label child, and sets the level and name text once. Update then refreshes both
 * slider fractions every frame.
 */
using UnityEngine;
using static game_protocol;

// 戰鬥畫面的血條 (UI_Fight/HpBar/a,b/1..4)
public class HpBar : MonoBehaviour
{
	public GameNpc _npc;

	UISlider _hp;
	UISlider _sp;
	UILabel _name;

	public void initialize(GameNpc npc)
	{
		_npc = npc;
		// A null npc hides the bar and leaves the sliders unset; Update's null check then skips
		// every frame.
		if (_npc == null) {
			gameObject.SetActive(false);
			return;
		}
		_hp = transform.FindChild("hp").GetComponent<UISlider>();
		_sp = transform.FindChild("sp").GetComponent<UISlider>();
		_name = transform.FindChild("Label").GetComponent<UILabel>();
		_name.text = string.Format("LV{0} {1}", _npc.Lv(), _npc.Name());
		gameObject.SetActive(true);
		Update();
	}

	void Update()
	{
		if (_npc == null)
			return;
		_hp.value = ratio(_npc.Hp(), _npc.MaxHp());
		_sp.value = ratio(_npc.Sp(), _npc.MaxSp());
	}

	/// <summary>
	/// Gives 0 when max is 0 or below, and clamps a negative v to 0. For example, Hp 30 of 120
	/// gives 0.25, and Hp -5 gives 0.
	/// </summary>
	static float ratio(int v, int max)
	{
		if (max <= 0)
			return 0;
		return (float)Mathf.Max(0, v) / max;
	}
}
