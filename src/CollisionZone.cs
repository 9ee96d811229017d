/*
 * Calls OnTriggerEvent whenever a collider enters this object's trigger; it does nothing when no
 * handler is set.
 */
using UnityEngine;

/// <summary>
/// 在地图上添加碰撞区域事件
/// </summary>
public class CollisionZone : MonoBehaviour
{
    /// <summary>
    /// 触发事件
    /// </summary>
    public System.Action OnTriggerEvent;

    private void OnTriggerEnter(Collider col)
    {
        if (OnTriggerEvent!=null)
        {
            OnTriggerEvent();
        }
    }
}
