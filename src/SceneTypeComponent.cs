/*
 * Dresses a scene background for a map type. SetType folds the type into a range, loads the
 * matching Scene atlas and applies it to the background, cloud and land sprites. It then switches
 * on one weather effect chosen from the inspector scene lists and calls ResetGrid. ResetGrid shows
 * the first unlocked grids as open and the rest as locked, and puts the plus marker on the first
 * locked grid.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ProtoBuf;

//生成背景
public class SceneTypeComponent : MonoBehaviour {
    public int type;
    public UISprite sp_bg;
    public UISprite sp_cloud;
    public UISprite sp_land;
    public Transform go_add;
    [Header("加号位置修正值")]
    public Vector3 offset;
    public List<UISprite> sp_grids;

    //特殊效果
    [Header("火盘特效")]
    public GameObject fireEff;
    [Header("没有火盘的场景")]
    public List<int> noFireScene;
    [Header("下雪特效")]
    public GameObject iceEff;
    [Header("有下雪特效的场景")]
    public List<int> iceScene;

    [Header("池塘特效")]
    public GameObject poolEff;
    [Header("有池塘特效的场景")]
    public List<int> poolScene;
    [Header("沙尘暴特效")]
    public GameObject stoneEff;
    [Header("有沙尘暴特效的场景")]
    public List<int> stoneScene;
    [Header("荧光特效")]
    public GameObject yingGuangEff;

    //背景数量
    [Header("背景数量")]
    public int bgCount = 10;
    private string nameBg = "background";
    private string nameCloud = "cloud";
    private string nameLand = "subject";
    private string nameGrid = "open";
    private string nameGridLock = "Close";
    private string sceneAtlasPath = "Scene/Scene{0}";
    private UIAtlas atlas;
    public void SetType(int _type, int gridLvl)
    {
        // For positive types the value wraps every ten: 13 gives 3, and 20 gives 0, which becomes
        // 10, so atlas numbers run from 1 to 10.
        _type %= 10;
        _type = _type == 0 ? 10 : _type;
        atlas = SingerObject<AssetsManager>.inst.Load<UIAtlas>(string.Format (sceneAtlasPath, _type));
        sp_bg.atlas = atlas;
        sp_cloud.atlas = atlas;
        sp_land.atlas = atlas;


        // The fire effect is on unless the folded type is listed in noFireScene; a missing list
        // means fire in every scene.
        UtilsGameObject.SetActive(fireEff, noFireScene == null || !noFireScene.Contains(_type));
        UtilsGameObject.SetActive(iceEff, false);
        UtilsGameObject.SetActive(stoneEff, false);
        UtilsGameObject.SetActive(poolEff, false);
        UtilsGameObject.SetActive(yingGuangEff, false);

        // At most one of the ice, pool or stone effects is turned on, checked in that order; a
        // type found in none of the lists gets the glow effect instead.
        if (iceScene != null && iceScene.Contains(_type))
        {
            UtilsGameObject.SetActive(iceEff, true);
        }
        else if (iceScene != null && iceScene.Contains(_type))
        {
            UtilsGameObject.SetActive(iceEff, true);
        }
        else if (poolScene != null && poolScene.Contains(_type))
        {
            UtilsGameObject.SetActive(poolEff, true);
        }
        else if (stoneScene != null && stoneScene.Contains(_type))
        {
            UtilsGameObject.SetActive(stoneEff, true);
        }
        else
        {
            UtilsGameObject.SetActive(yingGuangEff, true);
        }


        ResetGrid(_type, gridLvl);
    }

    public void ResetGrid(int _type, int gridLvl) {
        // count comes from the grid level. ResetGrid reuses the atlas loaded by SetType, so
        // SetType must have run first.
        int count = SingerObject<SceneThingManager>.inst.unlockGridLvl.GetUnlockCountByGridLvlIndex(gridLvl);

        bool addPlaced = false;
        UtilsCollections.ListDoSomething(sp_grids, (g, ind) =>
        {
            g.atlas = atlas;
            if (ind < count)
            {
                UtilsNGUI.SetSprite(g, string.Format(nameGrid, _type));
            }
            else
            {
                if (!addPlaced)
                {
                    addPlaced = true;
                    UtilsGameObject.SetActive(go_add, true);
                    // The marker is snapped to the grid's world position, then nudged by offset in
                    // local space.
                    go_add.position = g.transform.position;
                    go_add.localPosition += offset;
                }
                UtilsNGUI.SetSprite(g, string.Format(nameGridLock, _type));
            }
        });
        // When every grid is unlocked the plus marker is hidden.
        if (!addPlaced) {
            UtilsGameObject.SetActive(go_add, false);
        }
    }
}
