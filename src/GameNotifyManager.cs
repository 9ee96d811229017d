/*
 * Picks a random row from the notice table and reads its cooldown and content. For the row with id
 * 1 it also fetches the current per-second income text.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameNotifyManager : SingerObject<GameNotifyManager>
{
    public void Init()
    {
        List<TableNotice> notifies = TableNoticeList.inst.list;
    }
    public void Notify()
    {
        int max = TableNoticeList.inst.list.Count;
        // The int overload of Random.Range excludes max, so ind stays within 0..Count-1. The table
        // therefore needs at least one row.
        int ind = UnityEngine.Random.Range(0, max);
        int cd = TableNoticeList.inst.list[ind].noticeCd;
        string content = TableNoticeList.inst.list[ind].content;
        if (TableNoticeList.inst.list[ind].id == 1)
        {
            string incomePerSec = GetMoneyManager.inst.GetMoneyPerSecond(false);
        }
    }
}
