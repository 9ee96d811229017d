using UnityEngine;

/// <summary>
/// What the game's Unity scene held: the UI root with its camera, the entry object with
/// CTProjectEntry and CKGame, the ad manager with its two networks, and the callback, daily
/// record and leaderboard objects. The tests boot the game through this same setup.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        var uiRoot = new GameObject("UI Root");
        var cam = new GameObject("Camera");
        cam.transform.SetParent(uiRoot.transform, false);
        cam.AddComponent<Camera>();
        cam.AddComponent<UICamera>();

        new GameObject("Common_Callback").AddComponent<Common_Callback>();
        new GameObject("CacheDate").AddComponent<CacheDate>();
        new GameObject("DalnobexAdsMain").AddComponent<DalnobexAdsMain>();
        var ads = new GameObject("Ads_Manager");
        var manager = ads.AddComponent<Ads_Manager>();
        manager.admob_Main = ads.AddComponent<Admob_Main>();
        manager.vungle_Main = ads.AddComponent<Vungle_Main>();

        new GameObject("GameEntry").AddComponent<CTProjectEntry>();
    }
}
