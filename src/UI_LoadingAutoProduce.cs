/*
 * Binds the Loading and Notices panel transforms by child name when the window initializes.
 */
using UnityEngine;

public class UI_LoadingAutoProduce : Window
{
    public Transform Loading;
    public Transform Notices;
    protected override void DoInit()
    {
        Loading = transform.Find("Loading").GetComponent<Transform>();
        Notices = transform.Find("Notices").GetComponent<Transform>();
    }
}
