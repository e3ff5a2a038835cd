/*
 * Lists active buffs in a scroll view. Every timed buff from PlayerData comes first, then the
 * server activities from the network manager whose ID is 3 or less. Both sets share one row
 * counter, so the second continues below the first in 180-unit steps.
 */
using UnityEngine;

public class msgbox_buff : msgbox_base {

	public msgbox_buff()
    {
    }
	
	void Start () 
    {
        UIButton    b;
        UIScrollView s;
        Transform   src;
        Vector2     pad;
        GameObject  origin;
        GameObject  g;

        b           = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(b.gameObject).onClick = this.ButtonClose;

        s           = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        s.GetComponent<UIPanel>().depth = Plane() + 2;
        src         = s.FindChild("Sprite");
        pad         = new Vector2(0, -180);
        origin      = (GameObject)bundle_loader.LoadUI("obj_buff");
        itemBuff it;

        // Without timed buff data the box returns here and shows no rows at all, server ones
        // included.
        if (PlayerData.TimeBufAddS == null)
            return;

        int ind     = 0;
        for (int i = 0; i < PlayerData.TimeBufAddS.DataS.Length; i++)
        {
            g           = (GameObject)GameObject.Instantiate(origin);
            g.transform.parent = src;
            g.transform.localPosition = new Vector3(0, pad.y * ind, 1);
            g.transform.localScale = new Vector3(1, 1, 1);

            it          = g.GetComponent<itemBuff>();
            it.Initialize();
            it.Apply(PlayerData.TimeBufAddS.DataS[i]);
            it.rename();

            ind++;
        }

        RNet_ServerActive[] rr  = NetManage.Init()._001_103_d;
        if (rr != null)
        {
            for (int i = 0; i < rr.Length; i++)
            {
                // Only activities with ID up to 3 get a row. Skipped ones leave no gap, because
                // ind is not advanced for them.
                if (rr[i].ID > 3)
                    continue;

                g           = (GameObject)GameObject.Instantiate(origin);
                g.transform.parent = src;
                g.transform.localPosition = new Vector3(0, pad.y * ind, 1);
                g.transform.localScale = new Vector3(1, 1, 1);

                it          = g.GetComponent<itemBuff>();
                it.Initialize();
                it.Apply(rr[i]);
                ind++;
            }
        }
	}
	
	void Update () 
    {
	}
}
