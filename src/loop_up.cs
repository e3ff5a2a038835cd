/*
 * Starts the object at zero scale, then each frame grows it by 0.8 × _speed units per second on
 * every axis while fading the sprite's alpha by 0.25 × _speed per second.
 */
using UnityEngine;

public class loop_up : MonoBehaviour {
    public float _speed = 10f;
    private SpriteRenderer _renderer;

    // Use this for initialization
    void Start() {
        _renderer = GetComponent<SpriteRenderer>();
        transform.localScale = new Vector3(0f, 0f, 0f);
    }

    // Update is called once per frame
    void Update() {
        float scale = Time.deltaTime * _speed *0.8f;
        transform.localScale += new Vector3(scale, scale, scale);
        scale *= 0.2f;

        // Alpha is clamped at zero; with _speed 10 a fully opaque sprite fades out in 0.4 seconds.
        float a = (_renderer.color.a - (Time.deltaTime * 0.25f * _speed));
        if (a < 0f) a = 0;
        _renderer.color = new Color(_renderer.color.r, _renderer.color.g, _renderer.color.b, a);
    }
}
