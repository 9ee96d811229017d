using UnityEngine;
using System;

public class Common_Callback : MonoBehaviour
{
    public static Common_Callback instance;

    public Action OnRankinglistCallback;

    public Action OnCallback;

    private void Start()
    {
        // The static instance is set in Start, so it stays null until this object's first frame.
        instance = this;
    }

    private void Update()
    {

    }

    void OnCall()
    {

    }

}
