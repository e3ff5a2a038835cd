/*
 * Cycles the button's normal sprite through _spriteName, one step every _time seconds.
 */
using UnityEngine;

public class ngui_sprite_change : MonoBehaviour {
    public float _time = 0.5f;
    public string[] _spriteName;
    UIButton _b;

    float _t;
    int _n;

    // Use this for initialization
    void Start() {
        _b = GetComponent<UIButton>();
        _n = 0;
        _t = 0;
    }

    // Update is called once per frame
    void Update() {
        if (Time.time < _t) return;
        if (_spriteName == null || _spriteName.Length == 0) return;
        _t = Time.time + _time;

        // _n is raised before indexing, and the first swap happens at once since _t starts at 0,
        // so three names show in the order 1, 2, 0, 1 and so on.
        _n++;
        string s = _spriteName[(_n % _spriteName.Length)];
        _b.normalSprite = s;
    }
}
