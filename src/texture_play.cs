/*
 * Plays a looping sprite animation, taking frames either from all textures under a Resources path
 * packed into one atlas, or by cutting _spriteTexture into a _rows by _cols grid. Apply builds the
 * frame list and must run before Update indexes it; Start calls it once. Atlases built from a path
 * are cached in a static dictionary keyed by the path, so objects naming the same path share
 * sprites. With _isDestroy set, the object destroys itself once the last frame is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class texture_play : MonoBehaviour {
    public string _path_sprite;
    public Vector2 _pivot = new Vector2(0.5f, 0.5f);
    public float _speed = 1f; //? 1 x2, x3 Multi

    public Texture2D _spriteTexture;
    public int _rows;
    public int _cols;
    public bool _isDestroy;

    ArrayList _sprites;
    SpriteRenderer _spriteRender;

    int _frameCount;
    float _rate;
    float _timeCount;

    /// <summary>
    /// Shared across all instances for the life of the program; entries are never removed.
    /// </summary>
    static Dictionary<string, ArrayList> _res = new Dictionary<string, ArrayList>();

    // Use this for initialization
    void Start() {
        _spriteRender = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
        Apply();
    }

    // Update is called once per frame
    void Update() {
        _timeCount += Time.deltaTime;
        // The whole frame set plays _speed times per second; e.g. 8 frames, _speed 2 and 0.3 s
        // elapsed give 4.8, so frame 4.
        int _index = (int)(_timeCount * _frameCount * _speed);
        _index %= _frameCount;

        _spriteRender.sprite = _sprites[_index] as Sprite;

        if (_isDestroy && _index == _frameCount - 1) {
            Destroy(gameObject);
        }
    }

    void Apply_CutTexture() {
        int i, j = 0;

        for (i = 0; i < _rows; i++) {
            for (j = 0; j < _cols; j++) {
                // Cells are added row by row from the texture's bottom, since sprite rects measure
                // y upward; each cell is width/_cols by height/_rows in integer division, e.g. 256
                // wide with 3 columns gives 85.
                Rect rect = new Rect(_spriteTexture.width / _cols * j, _spriteTexture.height / _rows * i, _spriteTexture.width / _cols, _spriteTexture.height / _rows);
                Sprite newSprite = Sprite.Create(_spriteTexture, rect, new Vector2(_pivot.x, _pivot.y));
                _sprites.Add(newSprite);
            }
        }
    }
    static ArrayList Apply_ResPath(string path, Vector2 _pivot) {
        string[] ss = new string[1];
        ss[0] = path;
        return Apply_ResPath(ss, _pivot);
    }
    /// <summary>
    /// Paths are joined with ';' into the cache key, and a cached list is returned without loading
    /// anything.
    /// </summary>
    static ArrayList Apply_ResPath(string[] ss, Vector2 _pivot) {
        string key_ = string.Empty;
        for (int i = 0; i < ss.Length; i++) {
            if (i == 0) {
                key_ = ss[i];
                continue;
            }

            key_ += ";";
            key_ += ss[i];
        }

        ArrayList _return = null;
        if (_res.TryGetValue(key_, out _return)) {
            return _return;
        }

        ArrayList list = new ArrayList();
        Object[] _tex;
        int count = 0;

        for (int i = 0; i < ss.Length; i++) {
            _tex = Resources.LoadAll(ss[i], typeof(Texture2D));
            count += _tex.Length;
            list.Add(_tex);
        }

        Texture2D[] tss = new Texture2D[count];
        count = 0;

        for (int i = 0; i < list.Count; i++) {
            _tex = ((Object[])list[i]);
            for(int j = 0; j < _tex.Length; j++) {
                tss[count] = _tex[j] as Texture2D;
                count ++;
            }
        }

        // PackTextures returns rects in 0 to 1 atlas units, so each is scaled by the atlas size
        // into pixels before making a sprite; packing uses no padding and a 2048 pixel limit.
        Texture2D atlas = new Texture2D(0, 0);
        Rect[] rs = atlas.PackTextures(tss, 0, 2048);
        ArrayList ls = new ArrayList();
        for (int i = 0; i < rs.Length; i++) {
            Rect r = rs[i];
            Rect real = new Rect(r.left * atlas.width, r.top * atlas.height,
                r.width * atlas.width, r.height * atlas.height);

            Sprite newSprite = Sprite.Create(atlas, real, new Vector2(_pivot.x, _pivot.y));
            ls.Add(newSprite);
        }

        _res.Add(key_, ls);
        return ls;
    }

    void Apply_PathSprite() {
        _sprites = Apply_ResPath(_path_sprite, _pivot);
    }

    public void Apply() {
        // Calling Apply again rebuilds the frames and restarts the animation from frame 0.
        _sprites = new ArrayList();

        if (!string.IsNullOrEmpty(_path_sprite)) {
            Apply_PathSprite();
        } else {
            Apply_CutTexture();
        }
        _frameCount = _sprites.Count;
        _rate = 1.0f / _frameCount;

        _timeCount = 0.0f;
    }
}
