using UnityEngine;

/// <summary>
/// Adds no setup or per-frame work beyond what msgbox_base provides.
/// </summary>
public class msgbox_serverlist : msgbox_base
{

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
