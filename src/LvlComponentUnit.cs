using UnityEngine;

/// <summary>
/// 主场景 关卡解锁列表中子物体
/// </summary>
public class LvlComponentUnit : MonoBehaviour
{
    /// <summary>
    /// 满足条件物体
    /// </summary>
    public GameObject full;

    /// <summary>
    /// Hides the reached marker for a level not yet reached.
    /// </summary>
    public void SetEmpty()
    {
        UtilsGameObject.SetActive(full, false);
    }

    public void SetFull()
    {
        UtilsGameObject.SetActive(full, true);
    }
}
