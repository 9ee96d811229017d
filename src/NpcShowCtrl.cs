using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 控制NPC的显隐
/// </summary>
public class NpcShowCtrl : MonoBehaviour {
    /** Npc列表 **/
    public List<GameObject>   npcs;
    /// <summary>
    /// 填入数字，显示npc，
    /// </summary>
    /// <param name="count"></param>
    public void ShowCount(int count) {
        // Shows the first count NPCs in list order and hides the rest; 0 or less hides all.
        UtilsCollections.ListDoSomething(npcs, (npc, ind) => {
            UtilsGameObject.SetActive(npc, ind < count);
        });
    }
}
