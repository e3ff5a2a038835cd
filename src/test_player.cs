/*
 * Debug helper that puts j equipment entries with random item ids at the front of the player's
 * equipment box and moves the existing entries after them.
 */
using UnityEngine;


public static class test_player{
    public static void random_item(int j)
    {
        var d_eb = PlayerData.ItemData.EquipBox;
        // Example: 3 old items and j = 2 give 5 slots, with the new items in slots 0 and 1 and the
        // old ones in slots 2 to 4.
        PlayerData.ItemData.EquipBox = new DataType.REquip[d_eb.Length + j];
        for (int i = 0; i < j; ++i)
        {
            DataType.REquip tmp_reeq = new DataType.REquip();
            tmp_reeq.Ind = (ushort)(1000 + i);
            tmp_reeq.Item_ID = _random_item();
            PlayerData.ItemData.EquipBox[i] = tmp_reeq;
        }

        for (int i = 0; i < d_eb.Length; ++i)  
            PlayerData.ItemData.EquipBox[i + j] = d_eb[i];
    }

    private static int _random_item()
    {
        var rangeitem = new Vector2[]
        {
            new Vector2(1011001,1011082),
            new Vector2(1012001,1012070),
            new Vector2(1013001,1013070),

            new Vector2(1021001,1021070),
            new Vector2(1022001,1022070),
            new Vector2(1023001,1023070),

            new Vector2(1030001,1030072),

            new Vector2(1040001,1040070),

            new Vector2(1050001,1050070),

            new Vector2(1060001,1060070),

            new Vector2(1070001,1070070),

            new Vector2(1080001,1080070),

            new Vector2(1090001,1090070),

            new Vector2(1100001,1100070),
        };
        // Every range is equally likely, whatever its size.
        int j = Random.Range(0, rangeitem.Length);
        // The int overload of Random.Range excludes its upper bound, so the last id of the chosen
        // range is never produced.
        return Random.Range((int)rangeitem[j].x, (int)rangeitem[j].y);
    }
}
