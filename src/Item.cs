/*
 * Serializable data row with an id, a name and a description.
 */
using UnityEngine;
using System;

[Serializable]
public class Item
{

    public int id;
    public string name;
    public string desc;
}
