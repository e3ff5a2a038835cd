/*
 * Attaches to a game object but does nothing when it wakes.
 */
using UnityEngine;

public class test_lua : MonoBehaviour {


    void Awake()
    {

    }
}
