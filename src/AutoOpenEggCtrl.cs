/*
 * Counts down eggs registered per big map and small scene, then opens them through
 * SceneThingManager. Init reads the per-egg delay from game settings and builds an empty inner
 * dictionary for every big map and small scene value below their Max entries. It then starts the
 * CutDown countdown with checkTime. Each time the countdown ends, Check subtracts checkTime from
 * every registered egg and opens those at or below zero. AddEgg and OpenEgg do nothing until Init
 * has built the dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoOpenEggCtrl : CutDown
{
    /// <summary>
    /// Remaining seconds per egg index, nested by big map then small scene. Init fills every enum
    /// pair, so the direct indexing in AddEgg, OpenEgg and Check finds a dictionary for any value
    /// below Max.
    /// </summary>
    private Dictionary<SceneThingManager.BigMapType, Dictionary<SceneThingManager.SmallSceneType, Dictionary<int, float>>> eggs;

    /// <summary>
    /// Seconds per countdown and also the amount taken from each egg per Check. With a 5 s delay,
    /// an egg goes 5 → 3 → 1 → -1 and opens on the third check.
    /// </summary>
    private float checkTime = 2f;

    private float openTime = 5f;

    private List<int> wouldOpenEggs = new List<int>();

    /// <summary>
    /// Scratch copy of one scene's egg indices. Check walks this copy instead of the dictionary,
    /// because OpenEgg removes entries while the loop runs.
    /// </summary>
    private List<int> keys = new List<int>();

    public void Init()
    {
        openTime = CTProjectEntry.gameSetting.autoOpenCD;
        eggs = new Dictionary<SceneThingManager.BigMapType, Dictionary<SceneThingManager.SmallSceneType, Dictionary<int, float>>>();
        int maxBigNum = (int)SceneThingManager.BigMapType.Max;
        int maxSmallNum = (int)SceneThingManager.SmallSceneType.Max;
        for (int i = 0; i < maxBigNum; i++)
        {
            eggs[(SceneThingManager.BigMapType)(i)] = new Dictionary<SceneThingManager.SmallSceneType, Dictionary<int, float>>();
            for (int j = 0; j < maxSmallNum; j++)
            {
                eggs[(SceneThingManager.BigMapType)(i)][(SceneThingManager.SmallSceneType)(j)] = new Dictionary<int, float>();
            }
        }
        // The interval is set before the first countdown, and openTime is read here, so eggs added
        // later use the configured delay.
        StartCutDown();
    }

    public void StartCutDown()
    {
        OnTimeEnd = (CutDown _cd) => {
            Check();
        };
        StartCutDown(checkTime, true);
    }

    public void AddEgg(SceneThingManager.BigMapType bmt, SceneThingManager.SmallSceneType sst, int ind)
    {
        if (eggs==null)
        {
            return;
        }
        // An index that is already present is not duplicated; its countdown restarts at the full
        // delay.
        eggs[bmt][sst][ind] = openTime;
    }

    private void OpenEgg(SceneThingManager.BigMapType bmt, SceneThingManager.SmallSceneType sst, int ind)
    {
        if (eggs == null)
        {
            return;
        }
        // Indices that were never added, or that were already opened, are ignored.
        if (eggs[bmt][sst].ContainsKey(ind))
        {
            SingerObject<SceneThingManager>.inst.OpenEgg(bmt, sst, ind, false);
            // Removal stops later checks from opening the same egg again.
            eggs[bmt][sst].Remove(ind);
        }
    }

    private void Check()
    {
        UtilsCollections.DicDoSomething(eggs, (SceneThingManager.BigMapType k, Dictionary<SceneThingManager.SmallSceneType, Dictionary<int, float>> v) => {
            UtilsCollections.DicDoSomething(v, (SceneThingManager.SmallSceneType k1, Dictionary<int, float> v1) => {
                if (wouldOpenEggs.Count>0)
                {
                    wouldOpenEggs.Clear();
                }
                if (keys.Count>0)
                {
                    keys.Clear();                    
                }
                // The keys are gathered first, then counted down below.
                UtilsCollections.DicDoSomething(v1, (int k2, float v2) => {
                    keys.Add(k2);
                });
                UtilsCollections.ListDoSomething(keys, (int k3, int ind) => {
                    v1[k3] -= checkTime;
                    if (v1[k3]<=0)
                    {
                        OpenEgg(k, k1, k3);
                    }
                });
            });
        });
    }
}
