/*
 * Defines one guide step, with trigger, handling and skip fields, and lazily loads every step from
 * Resources table/TableGuide via JsonUtility, caching the list statically.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TableGuide
{
    public int id;
    public int trigger_type;
    public int handle_type;
    /// <summary>
    /// Trigger and handle values are stored as strings, two of each, while the trigger_type and
    /// handle_type fields are ints.
    /// </summary>
    public string trigger_value1;
    public string trigger_value2;
    public string handle_value1;
    public string handle_value2;
    public int can_skip;//注释:跳过引导跳转到的步骤
    public int step_id;//注释:跳转到的步骤
    public int breakBack;//注释:1为back按钮隐藏后显示，0为back按钮隐藏时隐藏
}

[Serializable]
public class TableGuideList
{
    public List<TableGuide> list;
    private static TableGuideList _inst;
    public static TableGuideList inst
    {
        get
        {
            if (_inst == null)
            {
                TextAsset textAsset = Resources.Load<TextAsset>("table/TableGuide");
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableGuideList>(textAsset.text);
                }
                else
                {
                    // If the asset is missing or blank, an empty list is created and cached for
                    // the session.
                    _inst = new TableGuideList();
                    _inst.list = new List<TableGuide>();
                }
            }
            return _inst;
        }
    }
}
