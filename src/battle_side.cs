/*
 * Runs one side of a battle: up to four tank slots, a camera and two scrolling ground layers whose
 * sprites are picked from the map's ground number. Start fills every slot with an empty
 * battle_tank. Initialize sets the camera position and the side's rotation, and tank placement in
 * CreateTank reads both, so Initialize has to run first. myUpdate drives each slot that holds an
 * npc. GetTank finds a tank by GUID, and Escape flags the living tanks to drive off.
 */
using UnityEngine;

using System.Security;

using static game_protocol;

public class battle_side : MonoBehaviour
{
	public Camera _camera;
	public Quaternion _rotate = new Quaternion();

	/// <summary>
	/// An x of -1 makes Initialize turn the side 180 degrees about Y; any other value leaves it
	/// unrotated. Tanks also branch on this value for offsets and effect angles.
	/// </summary>
	public Vector2 _direction = new Vector2(-1f, 0f);
	public float _speed = 1.0f;

	/// <summary>
	/// CreateTank fills these slots by npc position, so it expects at most four npcs, matching the
	/// four position rows in battle_tank.
	/// </summary>
	public battle_tank[] _tank = new battle_tank[4];
	public battle_ctrl _ctrl = null;
	
	private GameMap _map = null;
	private Sprite _pic_s;
	private Sprite _pic_b;
	
	#region MonoBehaviour

	void Start()
	{
		for(int i = 0; i < _tank.Length; i++)
		{
			_tank[i] = new battle_tank();
		}
	}

	void Update()
	{
	}

	#endregion

	#region private

	/// <summary>
	/// Builds the name from the ground number plus "_S" (Ground 205 gives "205_S") and falls back
	/// to a fixed sky sprite when the bundle has no such entry.
	/// </summary>
	private Sprite GetSpriteSky(Map_Main.RData _main)
	{
		int n = _main.Ground;
		string s =  n + "_S";

		Sprite o = bundle_loader.LoadMap(s) as Sprite;
		if(o == null)
		{
            o = bundle_loader.LoadMap("101_S") as Sprite;
        }

		return o;
	}
	private Sprite GetSpriteBackground(Map_Main.RData _main)
	{
		int n = _main.Ground;
		string s =  n + "_B";

		Sprite o = bundle_loader.LoadMap(s) as Sprite;
		if(o == null)
		{
            o = bundle_loader.LoadMap("101_B") as Sprite;
        }

		return o;
	}
	#endregion

	#region public

	public void Initialize(GameMap map)
	{
		_map = map;

		_pic_s = GetSpriteSky(_map._main);
		_pic_b = GetSpriteBackground(_map._main);

		// Facing left flips the side about Y. Tanks copy this rotation, and _translate steps their
		// x through it.
		if(_direction.x == -1f) { _rotate = Quaternion.Euler(new Vector3(0f, 180f, 0f));  }
		else { _rotate = Quaternion.Euler(new Vector3(0f, 0f, 0f)); }
		
		// camera
		_camera.transform.parent = this.transform;
		_camera.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z - 100);
		// The orthographic size is half the view height, so this makes the view twice the
		// background height; a background 5 units tall gives size 5 and a 10-unit view.
		_camera.orthographicSize = _pic_b.bounds.size.y * 2f * 0.5f;

		// background
		layel_move _move = this.gameObject.FindChild("ground_s").GetComponent<layel_move>();
		_move._direction = _direction;
		_move._camera = _camera;
		_move.GetComponent<SpriteRenderer>().sprite = _pic_s;
		// The far layer scrolls at half the side speed. Its offset is applied only when the speed
		// changes, so repeating Initialize with the same speed does not shift it again.
		float spd = _speed * 0.5f;
		if(_move._speed != spd)
		{
			_move._speed = spd;
			_move.transform.Translate(0, 1.75f, 1);
		}
		_move.initialize();

		_move = this.gameObject.FindChild("ground_b").GetComponent<layel_move>();
		_move._direction = _direction;
		_move._camera = _camera;
		_move.GetComponent<SpriteRenderer>().sprite = _pic_b;
		_move._speed = _speed;
		_move.initialize();
	}

	public void myUpdate()
	{
		foreach(battle_tank _tank in _tank)
		{
			if(_tank == null) { continue; }
			if(_tank._npc == null) { continue; }
			
			_tank.update(this);
		}
	}
	/// <summary>
	/// Clears only the npc references, so myUpdate, GetTank and Escape skip these slots afterwards;
	/// the tank GameObjects stay in place.
	/// </summary>
	public void myDestroy()
	{
		for(int i = 0; i < _tank.Length; i++)
		{
			battle_tank _tank = this._tank[i];
			if(_tank == null) { continue; }
			if(_tank._npc == null) { continue; }
			
			this._tank[i]._npc = null;
		}
	}
	
	/// <summary>
	/// Hides every slot first, then shows and rebuilds one slot per npc. The npc's array index
	/// becomes the tank's row.
	/// </summary>
	public void CreateTank(GameNpc[] npcs)
	{
		for(int i = 0; i < _tank.Length; i++) { _tank[i].enable(false); }

		for(int i = 0; i < npcs.Length; i++)
		{
			GameNpc npc = npcs[i];
			npc.Safe();

			_tank[i].enable(true);
			_tank[i].create(this, i, npc);
		}
	}

	public battle_tank GetTank(string guid)
	{
		foreach(battle_tank _tank in _tank)
		{
			if(_tank == null) { continue; }
			if(_tank._npc == null) { continue; }

			if(_tank._npc.GUID() == guid) return _tank;
		}
		return null;
	}
	
	/// <summary>
	/// Tanks at zero Hp are not flagged, so they stay on the death path in battle_tank.update.
	/// </summary>
	public void Escape()
	{
		foreach(battle_tank _tank in _tank)
		{
			if(_tank == null) { continue; }
			if(_tank._npc == null) { continue; }
			if(_tank._npc.Hp() != 0) _tank._escape = true;
		}
	}

	#endregion
}
