using System;
using UnityEngine;

/// <summary>
/// The program's entry, held by the scene. On start it runs DoInit, then FirstInit on the very
/// first launch only. Progress is saved through DoSave, when CanSave allows, as the game goes to
/// the background or closes. The back key reaches the top window's DoPauseKey.
/// </summary>
public class ProjectEntry : MonoBehaviour
{
    private static ProjectEntry _inst;
    public static ProjectEntry inst
    {
        get { return _inst; }
    }

    public Func<bool> CanSave;

    public virtual bool IsGuiding
    {
        get { return false; }
    }

    public bool IsTest
    {
        get { return false; }
    }

    private string FirstInitKey
    {
        get { return Application.productName + "_FirstInit"; }
    }

    void Start()
    {
        _inst = this;
        DoInit();
        if (PlayerPrefs.GetInt(FirstInitKey, 0) == 0)
        {
            FirstInit();
            PlayerPrefs.SetInt(FirstInitKey, 1);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Window top = SingerObject<WindowManager>.inst.topWindow;
            if (top != null)
            {
                top.DoPauseKey();
            }
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Save();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }

    void Save()
    {
        if (CanSave == null || CanSave())
        {
            DoSave();
        }
    }

    protected virtual void DoInit()
    {
    }

    protected virtual void FirstInit()
    {
    }

    protected virtual void DoSave()
    {
    }
}
