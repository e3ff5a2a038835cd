using UnityEngine;

public class test_mesh : MonoBehaviour {

	// Use this for initialization
	void Start () {
        MeshRenderer mr = GetComponent<MeshRenderer>();
        // Reading material clones the renderer's material; sharedMaterial avoids that copy.
        Texture t_ = mr.material.mainTexture;
        int ttt = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
