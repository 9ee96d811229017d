/*
 * Notice table: each row pairs an id with a cooldown and content, and the rows are loaded once
 * from Resources table/TableNotice via JsonUtility and cached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableNotice
{
    public int id;
    public int noticeCd;//公告cd
    public string content;//公告内容
}

[Serializable]
public class TableNoticeList
{
    public List<TableNotice> list;
    private static TableNoticeList _inst;
    public static TableNoticeList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableNotice");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableNoticeList>(textAsset.text);
                }
                else
                {
                    // When the asset is absent or empty, the cached list stays empty for the whole
                    // session.
                    _inst = new TableNoticeList();
                    _inst.list = new List<TableNotice>();
                }
            }
            return _inst;
        }
    }
}
