/*
 * Disk cache for downloaded pictures. A dictionary maps each source address to a file-safe key,
 * and the bytes are stored in "<key>.byte" files in a "_RankPicture" folder under persistent data.
 * Init must run before GetPicture or Add, because it creates the folder and loads the dictionary.
 * Save writes the dictionary back only if Add ran since the last Init.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PictureCache : SingerObject<PictureCache>
{
    public Dictionary<string, string> _pirctures;
    private string CacheName = Application.persistentDataPath + "/_RankPicture";
    bool IsDateChange = false;

    public void Init()
    {
        IsDateChange = false;
        if (!Directory.Exists(CacheName))
        {
            Directory.CreateDirectory(CacheName);
        }
        _pirctures = UtilsTableData.GetStringStringDatasFromCache(CacheName);
    }

    public bool Save()
    {
        if (IsDateChange)
        {
            UtilsTableData.SaveDatas<string, string>(CacheName, _pirctures);
            return true;
        }
        return false;
    }
    public void Add(string _key, byte[] _data)
    {
        string unityKey = _key.Replace();
        IsDateChange = true;
        _pirctures[_key] = unityKey;
        // An existing file is kept, so adding the same address again does not overwrite bytes
        // already on disk.
        if (!File.Exists(CacheName + "/" + unityKey + ".byte"))
        {
            FileStream fs = File.Create(CacheName + "/" + unityKey + ".byte");
            fs.Close();
            File.WriteAllBytes(CacheName + "/" + unityKey + ".byte", _data);
        }

    }
    public byte[] GetPicture(string _key)
    {
        // Returns null when the address was never added or its file no longer exists.
        if (_pirctures.ContainsKey(_key) && File.Exists(CacheName + "/" + _pirctures[_key] + ".byte"))
        {
            return File.ReadAllBytes(CacheName + "/" + _pirctures[_key] + ".byte");
        }
        return null;
    }
}

public static class StringExtention
{
    public static string Replace(this string s)
    {
        // These calls use the two-argument string.Replace, not this one-argument extension, so the
        // method does not call itself.
        return s.Replace("http://", string.Empty).Replace("https://", string.Empty).Replace("/", "_");
    }
}
