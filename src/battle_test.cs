using UnityEngine;


/// <summary>
/// Holds a map number and a player text asset; Start and Update do nothing.
/// </summary>
public class battle_test : MonoBehaviour
{
	// mapNo
	public int _mapNo = 0;

	// playerData的数据
	public TextAsset _player_text = null;

	// 是否重新开始了
	int _is_play;

	#region private

	void initialize()
	{
	}
	#endregion

	#region MonoBehaviour
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
	#endregion
}
