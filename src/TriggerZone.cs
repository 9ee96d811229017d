/*
 * Tests whether an NGUI-local position lies inside the zone's left, right, top and bottom bounds,
 * measured from the zone's own local position; points on an edge count as inside.
 */
using UnityEngine;

public class TriggerZone : DragZone
{

    /// <summary>
    /// NGUI位置为场景位置
    /// 如果你的位置为世界位置,需要先处理
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public bool IsInZone(Vector3 pos)
    {
        pos -= transform.localPosition;
        return pos.x >= left
            && pos.x <= right
            && pos.y <= top
            && pos.y >= bottom;
    }
    public bool IsInZone(Vector2 pos)
    {
        // The 2D overload ignores z and runs the same check.
        pos -= new Vector2(transform.localPosition.x, transform.localPosition.y);
        return pos.x >= left
            && pos.x <= right
            && pos.y <= top
            && pos.y >= bottom;
    }
}
