using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one item per datum, each a copy of the item template under this object. A new copy gets
/// OnInitItemEvent once; on every SetData each shown item gets OnDisplayItemEvent with its datum,
/// after the grid has laid them out. Items past the data are hidden; a click on an item gives its
/// index to OnClickEvent.
/// </summary>
public class ListView : MonoBehaviour
{
    public GameObject item;
    public Action<ListItem> OnInitItemEvent;
    public Action<ListItem, object> OnDisplayItemEvent;
    public Action<int> OnClickEvent;
    private List<ListItem> items = new List<ListItem>();

    public UIGrid grid
    {
        get { return GetComponent<UIGrid>(); }
    }

    public void SetData<T>(List<T> datas)
    {
        UtilsGameObject.SetActive(item, false);
        int count = datas == null ? 0 : datas.Count;
        while (items.Count < count)
        {
            GameObject go = UtilsGameObject.Clone(item, false);
            UtilsGameObject.SetParent(go, gameObject);
            go.name = string.Empty + items.Count;
            ListItem it = UtilsGameObject.MayComponent<ListItem>(go);
            items.Add(it);
            UtilsNGUI.SetOnClick(go, (_go) =>
            {
                UtilsEvent.Excute(OnClickEvent, GetItemIndex(it));
            });
            UtilsGameObject.SetActive(go, true);
            UtilsEvent.Excute(OnInitItemEvent, it);
        }
        for (int i = 0; i < items.Count; i++)
        {
            UtilsGameObject.SetActive(items[i], i < count);
        }
        if (grid != null)
        {
            grid.Reposition();
        }
        for (int i = 0; i < count; i++)
        {
            UtilsEvent.Excute(OnDisplayItemEvent, items[i], datas[i]);
        }
    }

    public ListItem GetListItem(int index)
    {
        return UtilsCollections.GetByIndex(items, index);
    }

    public List<ListItem> GetLitems()
    {
        return items;
    }

    public int GetItemIndex(ListItem it)
    {
        return items.IndexOf(it);
    }
}
