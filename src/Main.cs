/*
 * Boots the scene and drives loading. Awake sets the static instance, attaches UIManage and
 * EventProcessor, and initializes networking and the SDK; Update pumps both every frame. When the
 * network layer raises _startLoader, Update clears it and runs StartLoadData through
 * MainCoroutine. That call needs Awake to have set _inst first.
 */
using System.Collections;
using UnityEngine;

// 場景的 Main 物件: 啟動網路, 每個畫面更新網路與 SDK, 讀取資料與頁面
public class Main : MonoBehaviour
{
    static Main _inst;
    static int _step = 0;

    void Awake()
    {
        _inst = this;
        // _step is static and outlives the scene, so it is reset here; otherwise a reloaded scene
        // would skip the first loading stage.
        _step = 0;
        GameObject.Find("UI Root(2dUI)").AddComponent<UIManage>();
        gameObject.AddComponent<EventProcessor>();
        NetManage.Init(PlayerData.Init(), Debug.Log);
        sdk_final._inst.main_init();
    }

    void Update()
    {
        NetManage.Update();
        sdk_final._inst.update();

        // 玩家資料來了: 讀其餘頁面
        if (NetManage.Init()._startLoader != 0)
        {
            // Clearing the flag before starting the coroutine means each raise starts exactly one
            // load.
            NetManage.Init()._startLoader = 0;
            MainCoroutine(StartLoadData());
        }
    }

    // 靜態程式碼的協程交給 Main 執行
    public static void MainCoroutine(IEnumerator routine)
    {
        _inst.StartCoroutine(routine);
    }

    // 第一次: 下載/讀取 bundle, 資料表, 字串, 戰鬥控制, 登入畫面; 之後 (玩家資料來了): 伺服器的檔案 (ServerEtc), 遊戲頁面, 沒有角色時建立角色, 通知 SDK 進入伺服器
    public static IEnumerator StartLoadData()
    {
        if (_step == 0)
        {
            // _step advances before the awaited work, so a call made while this stage is still
            // loading takes the next branch instead of repeating this one. Calls made after stage
            // 2 do nothing.
            _step = 1;
            yield return _inst.StartCoroutine(bundle_loader.initialize(_inst));
            // On a bundle error the stage stops here with _step already 1: nothing is attached,
            // and the next call runs the second stage.
            if (game_global._error != 0)
                yield break;
            bundle_loader.attach_to_dataManager();
            game_global._string = new game_global.GameString();
            game_global._skill = new game_global.GameSkill();
            game_global._help = new game_global.GameHelp();
            battle_ctrl.initialize_create();
            bundle_loader.attach_to_uiManager(0);
        }
        else if (_step == 1)
        {
            _step = 2;
            bundle_loader._server_etc = new bundle_loader.ServerEtc();
            yield return _inst.StartCoroutine(bundle_loader._server_etc.Start(_inst, UI_Login._serverName));
            bundle_loader.attach_to_uiManager(1);
            UIBase.addComa("player start", 0.01f);   // 下一個畫面: 頁面都已 Start
            if (!PlayerData.CompCraeteRole)
                UI_Msgbox.MsgBox_CreateRole(null);
            sdk_final._inst.enter_server();
        }
    }
}
