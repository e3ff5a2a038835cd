/*
 * Exchange window with a one-exchange button and an all-exchanges button. It shows the amounts
 * from must_mark and must_gold, both tiered by today's CASH_2_GOLD day flag count, plus the number
 * of exchanges left in FreeUseCashBuyGameGold. _buy checks the remaining count and Cash before
 * each request, and every reply redraws the labels through update_update.
 */
using UnityEngine;

public class msgbox_markToGold : msgbox_base
{
    public msgbox_markToGold()
    {
    }

    private void Start()
    {
        UIButton button = base.transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(button.gameObject).onClick = ButtonClose;

        button = base.transform.FindChild("button_01").GetComponent<UIButton>();
        UIEventListener.Get(button.gameObject).onClick = this.ButtonAll;

        button = base.transform.FindChild("button_03").GetComponent<UIButton>();
        UIEventListener.Get(button.gameObject).onClick = this.ButtonOne;

        this.update_update();
    }

    private void update_update()
    {
        UILabel label = base.transform.FindChild("INFO_02").FindChild("info_1").GetComponent<UILabel>();
        label.text = string.Format("{0} {1}", must_mark(), game_global._string.UiString("122"));
        label = base.transform.FindChild("INFO_02").FindChild("info_2").GetComponent<UILabel>();
        label.text = string.Format("{0} {1}", must_gold(), game_global._string.UiString("121"));

        string text = game_global._string.UiString("212");
        text = string.Format(text, PlayerData.FreeUseCashBuyGameGold);
        text = game_global.update_new_line(text);

        label = base.transform.FindChild("INFO_03").FindChild("info_1").GetComponent<UILabel>();
        label.text = text;
    }

    /// <summary>
    /// Per-level rate chosen by today's exchange count: 0–2 gives 2000, 3–9 gives 3500, 10–29 gives
    /// 5000, 30–59 gives 7000, and 60 or more gives 15000. At count 5 and level 30 the result is
    /// 3500 × 30 = 105000.
    /// </summary>
    private int must_gold()
    {
        int cnt = PlayerData.DayFlagS_Temporary((int)PlayerData.DAY_FLAG.CASH_2_GOLD);
        int per = 0;
        if (cnt <= 2)
            per = 2000;
        else if (cnt <= 9)
            per = 3500;
        else if (cnt <= 29)
            per = 5000;
        else if (cnt <= 59)
            per = 7000;
        else
            per = 15000;
        return (PlayerData.Lv * per);
    }

    /// <summary>
    /// Uses the same count tiers as must_gold, returning 20, 50, 100, 200, and then 500 from count
    /// 60 on. _buy compares this value with PlayerData.Cash.
    /// </summary>
    private int must_mark()
    {
        int cnt = PlayerData.DayFlagS_Temporary((int)PlayerData.DAY_FLAG.CASH_2_GOLD);
        if (cnt <= 2)
            return 20;
        else if (cnt <= 9)
            return 50;
        else if (cnt <= 29)
            return 100;
        else if (cnt <= 59)
            return 200;
        else
            return 500;
    }

    private void Update()
    {
    }

    /// <summary>
    /// With no exchanges left it still calls _buy once so the player sees the error. Otherwise it
    /// calls _buy up to FreeUseCashBuyGameGold times, stopping and redrawing at the first refusal.
    /// The bound is read again on every iteration.
    /// </summary>
    private void ButtonAll(GameObject button)
    {
        if (PlayerData.FreeUseCashBuyGameGold == 0)
        {
            this._buy();
            return;
        }
        for (int i = 0; i < PlayerData.FreeUseCashBuyGameGold; ++ i)
        {
            bool bSucc = this._buy();
            if (bSucc == false)
            {
                this.update_update();
                return;
            }
        }
    }

    private void ButtonOne(GameObject button)
    {
        this._buy();
    }

    /// <summary>
    /// Returns true once the request is sent, not once it succeeds. Reports error 1 when no
    /// exchanges remain and error 2 when Cash is below must_mark.
    /// </summary>
    private bool _buy()
    {
        if (PlayerData.FreeUseCashBuyGameGold == 0)
        {
            game_global._string.NetError(this, "sys_err", 1);
            return false;
        }
        else if (PlayerData.Cash < this.must_mark())
        {
            game_global._string.NetError(this, "sys_err", 2);
            return false;
        }
        NetManage.Init().SendMsg_100_001(this._on_100_001, (int)DataType.BUYING_SELLED_ITEM.BUY_EXCHANGE_GAMEGOLD_ITEM);
        return true;
    }

    /// <summary>
    /// Redraws the labels whatever res is.
    /// </summary>
    private void _on_100_001(int res, object o)
    {
        update_update();
    }
}
