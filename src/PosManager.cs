/*
 * Looks up slot data by index: world positions from poses, facing from the DirComponent on each
 * pose, and depth from a separate IntComponent list. It also maps a position back to a slot index.
 */
using System.Collections.Generic;
using UnityEngine;
public class PosManager : MonoBehaviour {
    /** 位置列表 **/
    public List<Transform>           poses;
    /** 方向 **/
    public List<DirComponent>           dirs;
    /************************* 商品管理 ***************************/
    /** 显示等级 **/
    public List<IntComponent>  depth;
    void Start () {
        if (poses != null) {
            // dirs is rebuilt from poses on Start, so its entries line up with pose indices and
            // any list set in the inspector is replaced.
            dirs = new List<DirComponent>();
            UtilsCollections.ListDoSomething(poses, (pos, ind) => {
                dirs.Add(pos.GetComponent<DirComponent>());
            });
        }
    }

    public Vector3 GetPos(int ind) {
        Transform   trans = UtilsCollections.GetByIndex(poses, ind);
        if (trans != null) {
            return trans.position;
        }
        return Vector3.zero;
    }

    public int GetPosIndex(Vector3 pos) {
        for (int i = 0; i < poses.Count;i++) {
            // Matches a world position using Unity's approximate Vector3 equality. No match
            // returns 0, the same result as the first slot.
            if (pos == poses[i].position) {
                return i;
            }
        }
        return 0;
    }

    public DirComponent.DirType GetDir(int ind) {
        DirComponent   dirCom = UtilsCollections.GetByIndex(dirs, ind);
        if (dirCom != null) {
            return dirCom.dir;
        }
        return DirComponent.DirType.Left;
    }

    public int GetDepth(int ind) {
        IntComponent   depthCom = UtilsCollections.GetByIndex(depth, ind);
        if (depthCom != null) {
            return depthCom.data;
        }
        return 0;
    }
    public int GetNearPosIndex(Vector3 pos, float offset) {
        for (int i = 0; i < poses.Count;i++) {
            // Unlike GetPosIndex, this compares local positions. It returns the first slot within
            // offset, or -1 if there is none.
            if (Vector3.Distance(poses[i].transform.localPosition, pos) <= offset) {
                return i;
            }
        }
        return -1;
    }
}
