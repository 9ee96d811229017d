using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves its object through the points of paths (local positions) in order at speed units per
/// second; OnMoveEnd runs on reaching the last one. Reset puts it back on the first point.
/// </summary>
public class PathMove : MonoBehaviour
{
    public List<Vector3> paths = new List<Vector3>();
    public float speed = 100f;
    public Action OnMoveEnd;
    private int nextIndex;
    private bool isMoving;

    public void Reset()
    {
        isMoving = false;
        nextIndex = 0;
        if (paths != null && paths.Count > 0)
        {
            transform.localPosition = paths[0];
            nextIndex = 1;
        }
    }

    public void StartMove()
    {
        isMoving = true;
    }

    public void Stop()
    {
        isMoving = false;
    }

    void Update()
    {
        if (!isMoving)
        {
            return;
        }
        float step = speed * Time.deltaTime;
        while (paths != null && nextIndex < paths.Count)
        {
            Vector3 target = paths[nextIndex];
            Vector3 offset = target - transform.localPosition;
            float dist = offset.magnitude;
            if (dist > step)
            {
                transform.localPosition += offset / dist * step;
                return;
            }
            transform.localPosition = target;
            step -= dist;
            nextIndex++;
        }
        isMoving = false;
        UtilsEvent.Excute(OnMoveEnd);
    }
}
