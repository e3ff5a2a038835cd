/*
 * Base for list rows: on Awake it hands its GameObject to game_global.set_change_language.
 */
using UnityEngine;

public class itemBase : UnityEngine.MonoBehaviour
{
    void Awake()
    {
        game_global.set_change_language(this.gameObject);
    }
}
