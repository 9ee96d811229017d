/*
 * Loads the Item table once from the Resources text asset table/Item, parses it with JsonUtility
 * into list, and keeps the result in a static field for every later caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ItemList
{
    public List<Item> list;
    private static ItemList _inst;
    public static ItemList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/Item");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<ItemList>(textAsset.text);
                }
                else
                {
                    // A missing or empty asset yields an empty, non-null list, and that result is
                    // cached too, so it is not retried this session.
                    _inst = new ItemList();
                    _inst.list = new List<Item>();
                }
            }
            return _inst;
        }
    }
}
