/*
 * Drives one tank's visuals in battle: its Spine skeleton object, its lasting effects (dust,
 * shadow, death fire, debuff smoke) and its short-lived effects (buffs, shots, hits, misses,
 * floating numbers). create places the tank in one of four rows facing the side's direction and
 * reuses the existing object while the skin id is unchanged. battle_side calls update each frame:
 * a living tank sways around its resting point, and a dead or escaping one drives along x. Effects
 * are parented to the tank and placed by bone offsets from get_bone_pos. _translate applies the
 * side's facing to x and y but keeps z in world depth.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Security;
using Spine;

using static game_protocol;

/// <summary>
/// 战斗系统，坦克
/// </summary>
public class battle_tank
{
	/// <summary>
	/// Row 0 to 3. It selects the position, the tank scale and the effect scales from the
	/// four-entry tables below.
	/// </summary>
	public int _index = 0;
	public GameObject _g = null;
	/// <summary>
	/// Start of both the intro-speed delay in update and the whole-second counter that drives
	/// update_second.
	/// </summary>
	public float _createTime = 0f;
	public int _lastUpdateSecondTime = 0;
	/// <summary>
	/// Resting point the tank sways around, recorded by reset_position.
	/// </summary>
	public Vector3 _srcPosition;
	/// <summary>
	/// Current sway target. Vector3.zero means none has been chosen yet, and update then leaves the
	/// tank still.
	/// </summary>
	public Vector3 _offsetMove;
	public SkeletonAnimation _sa = null;

	public battle_side _side;
	public GameNpc _npc;
	public bool _escape = false;

	public SecurityElement _sound = null;

	/// <summary>
	/// 坦克皮肤
	/// </summary>
	public int _tank_id;

	/// <summary>
	/// These effects live across create calls and are reparented onto whatever object _g holds.
	/// </summary>
	private GameObject _shadow;
	private GameObject _smoke;
	private GameObject _dieFire;
	private GameObject _debuff_smoke;

	#region public

	/// <summary>
	/// create_tank must run first, because smoke and shadow are parented to _g and placed from its
	/// bones. A reused tank may still carry the death fire or debuff smoke from an earlier fight,
	/// so both are hidden at the end.
	/// </summary>
	public void create(battle_side side, int index, GameNpc npc)
	{
		this._index = index;
		this._side = side;
		this._npc = npc;
		this._createTime = Time.time;
		this._lastUpdateSecondTime = (int)this._createTime;
		this._offsetMove = Vector3.zero;
		this._escape = false;

		this._sound = game_global._skill.GetSoundXml(npc.Tank_ID().ToString());

		create_tank();
		create_smoke();
		create_shadow();
		run_move();

		if(_dieFire != null) { _dieFire.SetActive(false); }
		if(_debuff_smoke != null) { _debuff_smoke.SetActive(false); }
	}
	public void enable(bool b)
	{
		if(_g != null) _g.SetActive(b);
	}
	/// <summary>
	/// _smoke is parented under _g, so destroying _g removes it; the reference is only cleared
	/// here.
	/// </summary>
	public void destroy()
	{
		if(this._debuff_smoke != null) { GameObject.Destroy(this._debuff_smoke); }
		if(this._dieFire != null) { GameObject.Destroy(this._dieFire); }
		if(this._shadow != null) { GameObject.Destroy(this._shadow); }

		if(this._g != null) { GameObject.Destroy(this._g); }

		this._dieFire = null;
		this._shadow = null;
		this._g = null;
		this._smoke = null;
		this._debuff_smoke = null;
	}

	#endregion


	#region private

	/// <summary>
	/// Steps x and y in the side-rotated frame, then z with identity rotation, so depth does not
	/// flip with facing. On a side turned 180 degrees, (2, 0, -20) moves world x by -2 and world z
	/// by -20. The original rotation is restored afterwards.
	/// </summary>
	public void _translate(GameObject g, Vector3 pos)
	{
		float z = pos.z;
		pos.Set(pos.x, pos.y, 0f);

		g.transform.rotation = this._side._rotate;
		g.transform.Translate(pos);
		Quaternion rot = g.transform.rotation;

		g.transform.rotation = Quaternion.Euler(Vector3.zero);
		pos.Set(0f, 0f, z);
		g.transform.Translate(pos);

		g.transform.rotation = rot;
	}
	
	/// <summary>
	/// Starts from the camera's x and y. Rows alternate x by plus or minus 0.25 plus a facing shift
	/// (0.25 facing left, 0.40 otherwise), rise from y -2 to -0.5 and move from z -20 to -14. Row 1
	/// facing left gives (0, -1.4, -18).
	/// </summary>
	private void reset_position()
	{
		Vector3 pos = new Vector3(this._side._camera.transform.position.x, this._side._camera.transform.position.y, 0f);
		this._g.transform.position = pos;

		float x = 0.25f, y, z = 0f;
		if(this._side._direction.x == -1f) { z = 0.25f; } else { z = 0.40f; }

		Vector3[] _temp = new Vector3[4];
		_temp[0] = new Vector3(x + z, -2f, -20f);
		_temp[1] = new Vector3(-x + z, -1.4f, -18f);
		_temp[2] = new Vector3(x + z, -0.9f, -16f);
		_temp[3] = new Vector3(-x + z, -0.5f, -14f);
		
		_translate(this._g, _temp[this._index]);
		this._srcPosition = this._g.transform.position;
		// The tank begins two units past its rest point along its facing. update_second sees it
		// more than 0.25 away and targets the rest point, so it drives in.
		_translate(this._g, new Vector3(2f, 0f, 0f));
	}
	private void create_tank()
	{
		float[] rangex = new float[4];
		rangex[0] = 1.1f;
		rangex[1] = 0.95f;
		rangex[2] = 0.83f;
		rangex[3] = 0.7f;

		float[] rangez = new float[4];
		rangez[0] = -20f;
		rangez[1] = -18f;
		rangez[2] = -16f;
		rangez[3] = -14f;
	
		Vector3 pos = new Vector3(this._side._camera.transform.position.x, this._side._camera.transform.position.y, 0f);
		int i = this._index;

		GameObject g;

		// A new object is built only when the skin id differs from the stored one; otherwise the
		// current _g is just repositioned. destroy drops the old effects so they are rebuilt on
		// the new skeleton.
		if(_tank_id != _npc.Tank_IDskin())
		{
			this.destroy();
			g = _npc.CreateTank();
			g.transform.parent = this._side.transform;
			g.transform.position = pos;
			g.transform.rotation = this._side._rotate;
			
			// Back rows are smaller: row 0 scales by 0.3 times 1.1, row 3 by 0.3 times 0.7.
			g.transform.localScale = new Vector3(0.3f * rangex[i], 0.3f * rangex[i], 1f);
		}
		else
		{
			g = this._g;
		}

		this._g = g;
		this._sa = this._g.GetComponent<SkeletonAnimation>();
		if(this._sa != null) {
			// Resets the near-zero time scale that run_dead leaves behind.
			this._sa.timeScale = 1.0f;
		}

		this._tank_id = _npc.Tank_IDskin();

		reset_position();
	}

	private void create_shadow()
	{
		if(_shadow != null)
		{
			_shadow.transform.parent = this._g.transform;
			return;
		}

		GameObject obj = bundle_loader.LoadEffect("shadow") as GameObject;

		_shadow = GameObject.Instantiate(obj) as GameObject;
		this._shadow.transform.parent = this._g.transform;
		this._shadow.transform.rotation = this._g.transform.rotation;
		this._shadow.transform.position = this._g.transform.position;
		this._shadow.transform.localScale = new Vector3(1f, 1f, 1f) * 4f;

		Vector2 pos = get_bone_pos("root");
		// Placed at the root bone and pushed 0.1 back in depth, behind the tank.
		_translate(_shadow, new Vector3(pos.x, pos.y, 0.1f));
	}
	private void create_smoke()
	{
		if(_smoke != null)
		{
			this._smoke.transform.parent = this._g.transform;
			return;
		}
		GameObject obj = bundle_loader.LoadEffect("DustStorm") as GameObject;
		_smoke = GameObject.Instantiate(obj) as GameObject;
		ParticleSystem ps = this._smoke.GetComponent<ParticleSystem>();
		// Stop then Play restarts the dust from its first frame.
		ps.Stop();
		ps.Play();

		this._smoke.transform.parent = this._g.transform;
		this._smoke.transform.rotation = this._g.transform.rotation;
		this._smoke.transform.position = this._g.transform.position;
		
		Vector2 pos = get_bone_pos("root");
		_translate(this._smoke, new Vector3(pos.x - 0.4f, pos.y, -1f));

		// Facing left (x -1) gives 90 degrees and facing right gives -90, so the dust trails
		// behind the tank.
		float rot = 90f * -this._side._direction.x;
		_smoke.transform.rotation = Quaternion.Euler(_g.transform.rotation.x, _g.transform.rotation.y, rot);
	}
	private void spawn_die()
	{
		GameObject obj = bundle_loader.LoadEffect("die") as GameObject;

		GameObject e1 = GameObject.Instantiate(obj) as GameObject;
		e1.transform.parent = this._g.transform;
		e1.transform.rotation = this._g.transform.rotation;
		e1.transform.position = this._g.transform.position;
		e1.transform.localScale = new Vector3(1f, 1f, 1f) * 6f;

		Vector2 pos = get_bone_pos("root");
		_translate(e1, new Vector3(pos.x, pos.y, -0.1f));
	}
	
	/// <summary>
	/// An existing effect is just reparented and toggled. It is built lazily, and only when
	/// enabling.
	/// </summary>
	public void enable_debuff_smoke(bool b)
	{
		if(_debuff_smoke != null)
		{
			this._debuff_smoke.transform.parent = this._g.transform;
			this._debuff_smoke.SetActive(b);
			return;
		}
		if(!b) { return; }

		GameObject obj = bundle_loader.LoadEffect("debuff_smoke") as GameObject;
		this._debuff_smoke = GameObject.Instantiate(obj) as GameObject;
		// Setting parent keeps world scale by changing localScale. Reassigning the prefab's local
		// scale afterwards makes the smoke scale with the tank.
		Vector3 scale = this._debuff_smoke.transform.localScale;
		
		this._debuff_smoke.transform.parent = this._g.transform;
		this._debuff_smoke.transform.rotation = this._g.transform.rotation;
		this._debuff_smoke.transform.position = this._g.transform.position;
		this._debuff_smoke.transform.localScale = scale;
		Vector2 pos = get_bone_pos("fire");
		_translate(this._debuff_smoke, new Vector3(pos.x, pos.y, -0.1f));
	}
	/// <summary>
	/// run_dead calls this every frame while the tank is dead. The early return on an active fire
	/// stops a new "die" burst from spawning each frame.
	/// </summary>
	private void create_die()
	{
		if(_dieFire != null)
		{
			if(this._dieFire.activeSelf) { return; }
			spawn_die();
			this._dieFire.transform.parent = this._g.transform;
			this._dieFire.SetActive(true);
			return;
		}

		spawn_die();

		GameObject obj = bundle_loader.LoadEffect("die_fire") as GameObject;
		_dieFire = GameObject.Instantiate(obj) as GameObject;
		this._dieFire.transform.parent = this._g.transform;
		this._dieFire.transform.rotation = this._g.transform.rotation;
		this._dieFire.transform.position = this._g.transform.position;

		Vector2 pos = get_bone_pos("down");
		_translate(this._dieFire, new Vector3(pos.x, pos.y, -0.1f));
	}
	
	private string random_attack_anime()
	{
		ArrayList list = new ArrayList();

		list.Add("01");
		list.Add("02");
		list.Add("03");
		list.Add("04");

		int r = UnityEngine.Random.Range(0, list.Count);

		return list[r] as string;
	}
	/// <summary>
	/// Reads the "neg" attribute as an integer; int.Parse throws if it is missing or not numeric.
	/// </summary>
	public void create_buff(SecurityElement bneg)
	{
		create_buff(int.Parse(bneg.Attribute("neg")));
	}
	/// <summary>
	/// neg 0 shows a buff at the "down" bone; any other value shows a debuff at the "root" bone.
	/// The prefab scale is multiplied by the row factor, so row 2 gets 0.8 times.
	/// </summary>
	public void create_buff(int neg)
	{
		Vector3[] scalex = new Vector3[4];
		scalex[0] = new Vector3(1f, 1f, 1f);
		scalex[1] = new Vector3(0.9f, 0.9f, 0.9f);
		scalex[2] = new Vector3(0.8f, 0.8f, 0.8f);
		scalex[3] = new Vector3(0.7f, 0.7f, 0.7f);

		String boneName = string.Empty;
		GameObject obj;

		if(neg == 0)
		{
			obj = bundle_loader.LoadEffect("buff") as GameObject;
			boneName = "down";
		}
		else
		{
			obj = bundle_loader.LoadEffect("debuff") as GameObject;
			boneName = "root";
		}

		GameObject skill_in = GameObject.Instantiate(obj, this._g.transform.position, this._g.transform.rotation) as GameObject;
		Vector3 src_scale = skill_in.transform.localScale;
		skill_in.transform.parent = this._g.transform;
		skill_in.transform.localScale = scalex[this._index].x * src_scale;
		skill_in.transform.position = this._g.transform.position;

		Vector2 pos = get_bone_pos(boneName);
		_translate(skill_in, new Vector3(pos.x, pos.y, -0.1f));
	}
	/// <summary>
	/// Skips tanks without a skeleton. The cannon effect plays one random non-looping attack
	/// animation and is removed after 2 s. Its dust flash, placed at the cannon's spot, is removed
	/// after 3 s.
	/// </summary>
	private void create_fired()
	{
		if(this._sa == null) { return; }

		Vector3[] list = new Vector3[4];
		list[0] = new Vector3(1f, 1f, 1f);
		list[1] = new Vector3(0.9f, 0.9f, 0.9f);
		list[2] = new Vector3(0.8f, 0.8f, 0.8f);
		list[3] = new Vector3(0.7f, 0.7f, 0.7f);

		GameObject obj = bundle_loader.LoadEffect("Super Cannon") as GameObject;

		GameObject temp = GameObject.Instantiate(obj, this._g.transform.position, this._g.transform.rotation) as GameObject;
		temp.transform.parent = this._g.transform;
		temp.transform.localScale = list[this._index] * 1f;
		
		SkeletonAnimation sa = temp.GetComponent<SkeletonAnimation>();
		sa.loop = false;
		sa.Reset();
		sa.AnimationName = random_attack_anime();
		
		Vector2 pos = get_bone_pos("attack");
		_translate(temp, new Vector3(pos.x, pos.y, -0.1f));

		GameObject.Destroy(temp, 2f);

		obj = bundle_loader.LoadEffect("DustStorm Fire") as GameObject;
		GameObject f = GameObject.Instantiate(obj) as GameObject;
		f.transform.parent = this._g.transform;
		f.transform.position = temp.transform.position;
		if(this._side._direction.x == 1f) {
			f.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
		}else{
			f.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
		}
		
		GameObject.Destroy(f, 3f);
	}

	/// <summary>
	/// Picks a point on an ellipse around the tank, twice as wide as it is tall, with a random size
	/// between 0.25 and 0.5. The mark is nudged behind the tank when above it and in front when
	/// below.
	/// </summary>
	public void create_miss()
	{
		float rand = Mathf.PI * UnityEngine.Random.Range(0f, Mathf.PI * 2);
		float range = UnityEngine.Random.Range(0.25f, 0.5f);
		
		float x = Mathf.Cos(rand) * range * 2f;
		float y = Mathf.Sin(rand) * range;
		
		Vector2 pos = new Vector2(this._g.transform.position.x + x, this._g.transform.position.y + y);
		float z = (pos.y > this._g.transform.position.y) ? 0.1f : -0.1f;

		Vector3 pos_up = new Vector3(pos.x, pos.y, this._g.transform.position.z + z);

		GameObject obj = bundle_loader.LoadEffect("miss") as GameObject;

		GameObject obj2 = GameObject.Instantiate(obj) as GameObject;
		obj2.transform.position = pos_up;

		obj = bundle_loader.LoadEffect("miss2") as GameObject;

		obj2 = GameObject.Instantiate(obj) as GameObject;
		obj2.transform.position = new Vector3(_g.transform.position.x, _g.transform.position.y, -50f);
		GameObject.Destroy(obj2, 2f);
	}

	private string random_hit()
	{
		string[] names = { "up", "down", "fire" };

		return names[UnityEngine.Random.Range(0, names.Length)];
	}
	
	/// <summary>
	/// Floating numbers sit at z -50, in front of every tank row (-20 to -14) and facing the camera
	/// at -100. They are green here, blue for SP and red for damage, and each is removed after 2 s.
	/// </summary>
	public void create_AddHp_number(int dmg)
	{
		GameObject obj = bundle_loader.LoadEffect("number") as GameObject;
		GameObject obj2 = GameObject.Instantiate(obj) as GameObject;
		
		obj2.transform.position = new Vector3(_g.transform.position.x, _g.transform.position.y, -50f);
		obj2.GetComponent<image_number>().Print(dmg, image_number.Color.GREEN);
		
		GameObject.Destroy(obj2, 2f);
	}
	
	public void create_AddSp_number(int dmg)
	{
		GameObject obj = bundle_loader.LoadEffect("number") as GameObject;
		GameObject obj2 = GameObject.Instantiate(obj) as GameObject;
		
		obj2.transform.position = new Vector3(_g.transform.position.x, _g.transform.position.y, -50f);
		obj2.GetComponent<image_number>().Print(dmg, image_number.Color.BLUE);
		
		GameObject.Destroy(obj2, 2f);
	}
	
	public void create_dmg_number(int dmg)
	{
		GameObject obj = bundle_loader.LoadEffect("number") as GameObject;
		GameObject obj2 = GameObject.Instantiate(obj) as GameObject;

		obj2.transform.position = new Vector3(_g.transform.position.x, _g.transform.position.y, -50f);
		obj2.GetComponent<image_number>().Print(dmg, image_number.Color.RED);

		GameObject.Destroy(obj2, 2f);
	}

	/// <summary>
	/// Not parented, so the hit keeps the prefab scale and stays where the tank was when struck, at
	/// a random one of three bones.
	/// </summary>
	public void create_hurt()
	{
		GameObject obj = bundle_loader.LoadEffect("hit") as GameObject;
		GameObject e1 = GameObject.Instantiate(obj) as GameObject;
		e1.transform.localScale = obj.transform.localScale;
		e1.transform.position = this._g.transform.position;
		e1.transform.rotation = this._g.transform.rotation;
		
		Vector2 pos = get_bone_pos(random_hit());
		_translate(e1, new Vector3(pos.x, pos.y, -0.1f));
	}

	private void run_move()
	{
		if(this._sa == null) { return; }

		this._sa.loop = true;
		this._sa.AnimationName = "run";
		this._sa.Reset();
	}
	/// <summary>
	/// A near-zero time scale holds the skeleton on its current pose until create_tank resets it to
	/// 1.
	/// </summary>
	private void run_dead()
	{
		create_die();

		if(this._sa == null) { return; }

		this._sa.loop = false;

		this._sa.timeScale = 0.0000001f;
	}
	/// <summary>
	/// animation_complete unsubscribes itself and returns to the run loop, so each attack plays
	/// once.
	/// </summary>
	public void run_attack()
	{
		if(this._sa != null)
		{
			this._sa.loop = false;
			this._sa.AnimationName = "attack";
			this._sa.Reset();

			this._sa.state.Complete += this.animation_complete;
		}
		
		create_fired();
	}

	/// <summary>
	/// Adds each bone's local X and Y, scaled by that bone's own scale, up to the root, then scales
	/// by the tank's localScale; bone rotation is not applied. A bone X of 10 under a parent X of 2
	/// at unit scales, on a tank scaled 0.33, gives 3.96. It returns zero when there is no
	/// skeleton.
	/// </summary>
	public Vector2 get_bone_pos(string name)
	{
		float x = 0f, y = 0f;

		for(Bone b = get_bone(name); b != null; b = b.parent)
		{
			x += b.X * b.scaleX;
			y += b.Y * b.scaleY;
		}
		return new Vector2(x * _g.transform.localScale.x, y * _g.transform.localScale.y);
	}
	private Bone get_bone(string name)
	{
		if(this._sa == null) { return null; }
		return this._sa.skeleton.FindBone(name);
	}

	/// <summary>
	/// When the tank is more than 0.25 from rest, for example during the intro, the target becomes
	/// the rest point. Otherwise the target is the rest point with x jittered by up to 0.25.
	/// </summary>
	private void update_second()
	{
		// 每秒更新一次随机漂浮

		float offset = 0.25f;

		this._offsetMove = new Vector3(_srcPosition.x + UnityEngine.Random.Range(-offset, offset), _srcPosition.y, _srcPosition.z);

		if(Vector3.Distance(_g.transform.position, this._srcPosition) > offset)
		{
			this._offsetMove = this._srcPosition;
		}
	}

	#endregion

	public void animation_complete(object sender, int trackIndex, int loopCount)
	{
		this._sa.state.Complete -= this.animation_complete;
		run_move();
	}
	/// <summary>
	/// Speed is the intro speed until _into_delay has passed, then the sway speed, in units per
	/// second scaled by the frame time. Dead and escaping tanks drive along their facing at the
	/// side's speed; a dead tank also calls run_dead every frame.
	/// </summary>
	public void update(battle_side side)
	{
		float speed = battle_ctrl._this._into_speed;
		if (Time.time >= _createTime + battle_ctrl._this._into_delay)
		{
			speed = battle_ctrl._this._sway_speed;
		}

		speed *= Time.deltaTime;
		
		if(_npc.Hp() == 0)
		{
			_translate(this._g, new Vector3(_side._speed * Time.deltaTime, 0f, 0f));
			run_dead();
			return;
		}
		if(this._escape)
		{
			_translate(this._g, new Vector3(_side._speed * Time.deltaTime, 0f, 0f));
			return;
		}

		// Each change in the whole-second count since create picks a new sway target.
		int _now = (int)(Time.time - this._createTime);
		if(_now != this._lastUpdateSecondTime)
		{
			this._lastUpdateSecondTime = _now;
			update_second();
		}

		if(this._offsetMove != Vector3.zero)
		{
			Vector3 m = Vector3.MoveTowards(this._g.transform.position, this._offsetMove, speed);
			this._g.transform.position = m;
		}
	}
}
