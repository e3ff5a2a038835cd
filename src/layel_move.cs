/*
 * Scrolls a sprite endlessly by pairing it with a clone placed edge to edge, moving both by the
 * same step each frame and moving whichever one leaves the camera view to the other side of its
 * partner. initialize builds the clone once, Start calls it only when a sprite is already set, and
 * Update does nothing until that has happened.
 */
using UnityEngine;

public class layel_move : MonoBehaviour {
    public Camera _camera;

    public Vector3 _movement;
    public float _speed = 1f;

    public bool _loop = true;

    /// <summary>
    /// The partner copy created by initialize; Update moves it together with this object.
    /// </summary>
    GameObject _next;
    /// <summary>
    /// Set true once initialize has run; Update returns early until then.
    /// </summary>
    bool is_ = false;

    public Vector2 _direction = new Vector2(-1f, 0f);

    /// <summary>
    /// A second call after setup only copies the current sprite onto the partner, so a sprite swap
    /// keeps both halves matching.
    /// </summary>
    public void initialize() {
        if (is_) {
            if (_next != null) {
                _next.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;
            }
            return;
        }

		// _loop is cleared during Instantiate so the copy inherits false: the copy then creates no
		// clone of its own in initialize and never moves itself in Update, while this object
		// restores true afterwards.
		if (_loop) {
            _loop = false;

            _next = Instantiate(gameObject, this.transform.localPosition, transform.rotation) as GameObject;
            ToContinue(this.gameObject, _next.gameObject);
            if (transform.parent) {
                _next.transform.parent = this.transform.parent;
                _next.transform.localScale = this.transform.localScale;
            }
            _loop = true;
        }

        if (_camera == null) {
            _camera = Camera.main;
        }

        is_ = true;
    }
    void Start() {
        if (GetComponent<SpriteRenderer>().sprite != null) {
            initialize();
        }
    }

    void Update() {
        if (is_ == false) return;
        if (_loop == false) return;

        Vector3 neo = new Vector3();
        neo.x = _speed * _direction.x;
        neo.y = _speed * _direction.y;
        neo.z = 0f;

        neo *= Time.deltaTime;

        _movement = neo;
        transform.Translate(neo);
        _next.transform.Translate(neo);

        // With _direction (-1,0) everything moves left; when this sprite leaves the view it is
        // placed one width to the right of _next, so the pair keeps rolling.
        if (gameObject.GetComponent<Renderer>().IsVisibleFrom(_camera) == false) {
            ToContinue(_next.gameObject, gameObject.gameObject);
        }

        if (_next.gameObject.GetComponent<Renderer>().IsVisibleFrom(_camera) == false) {
            ToContinue(gameObject.gameObject, _next.gameObject);
        }
    }
    /// <summary>
    /// Places b one rendered width of a away from a along x: to a's right when moving left
    /// (direction.x &lt; 0), otherwise to a's left, so b always trails a.
    /// </summary>
    void ToContinue(GameObject a, GameObject b) {
        if (_direction.x < 0) {
            Vector3 p = a.transform.localPosition + new Vector3(a.GetComponent<Renderer>().bounds.size.x, 0, 0);
            b.transform.localPosition = p;
        }
        else {
            Vector3 p = a.transform.localPosition - new Vector3(a.GetComponent<Renderer>().bounds.size.x, 0, 0);
            b.transform.localPosition = p;
        }
    }
}
