using UnityEngine;

/// <summary>
/// Subclass of NGUI's UIScrollView that adds no behaviour of its own.
/// </summary>
public class uiscrollview_event : UIScrollView {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
