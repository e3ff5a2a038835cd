using System.Collections.Generic;
using UnityEngine;

// 頁面管理 (在 UI Root 上): 登記 bundle 讀出的頁面, 開關頁面, 傳遞 UIBase 的指令
public class UIManage : MonoBehaviour
{
    static Transform _root;
    static Dictionary<string, GameObject> _ui = new Dictionary<string, GameObject>();

    void Awake()
    {
        _root = transform;
        _ui.Clear();
    }

    void Update()
    {
        UIBase.DeliverComa();
    }

    // 頁面保留 Unity 的複製名稱 (例如 UI_Msgbox(Clone)): UI_Msgbox 以此名稱找自己
    public static void Instantiate_(string name, Object prefab)
    {
        if (prefab == null)
        {
            Debug.LogError("UIManage: no prefab " + name);
            return;
        }
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.transform.parent = _root;
        go.transform.localScale = new Vector3(1, 1, 1);
        _ui[name] = go;
    }

    // 還沒登記的頁面由 ui bundle 讀出
    public static void OpenUI(string name)
    {
        if (!_ui.ContainsKey(name))
            Instantiate_(name, bundle_loader.LoadUI(name));
        if (_ui.ContainsKey(name))
            _ui[name].SetActive(true);
    }

    public static void CloseUI(string name)
    {
        if (_ui.ContainsKey(name))
            _ui[name].SetActive(false);
    }
}
