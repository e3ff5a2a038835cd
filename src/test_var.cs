using UnityEngine;

public class test_var : MonoBehaviour {

	// Use this for initialization
	void Start () {
        hvar k = new hvar();
        k.Parse("0.05");
        hval ha = k.Result(null);
        Debug.Log(ha._f);

        // The float overload of Random.Range can return both 0 and 1.
        float l = UnityEngine.Random.Range(0f, 1f);
        Debug.Log(l);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
