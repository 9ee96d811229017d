/*
 * Holds the single object being dragged in curDrag and relays click and drag events from
 * DragComponent to global callbacks. Start, Drag and Click set curDrag, while EndDrag clears it
 * only for the current object. CanDrag lets an object act when nothing is dragged or when it is
 * the current one, and then applies the optional CanDragLogic filter.
 */
using System;
using UnityEngine;

public class DragManager : SingerObject<DragManager> {
    public Func<DragComponent, bool>            CanDragLogic;
    public Action<DragComponent>                OnInit;
    public Action<DragComponent>                OnStartDrag;
    public Action<DragComponent>                OnEndDrag;
    public Action<DragComponent>                OnClickEvent;
    public Action<DragComponent, Vector2>       OnDrag;
    public DragComponent                        curDrag;
    
    /// <summary>
    /// Returns default(T) when nothing is dragged; otherwise it converts the dragged object's data
    /// through UtilsObjectTransform.
    /// </summary>
    public T GetDragingData<T>() {
        if (curDrag == null) {
            return default(T);
        }
        return UtilsObjectTransform.TransformObj<object, T>(curDrag.data);
    }

    public bool IsDraging() {
        return curDrag != null;
    }

    public bool IsDraging(DragComponent drag) {
        if (drag == null) {
            return false;
        }
        return curDrag == drag;
    }

    /// <summary>
    /// A null argument still clears curDrag.
    /// </summary>
    public void Click(DragComponent drag) {
        curDrag = drag;
        if (drag != null) {
            UtilsEvent.Excute(OnClickEvent, drag);
        }
    }

    public void Drag(DragComponent drag, Vector2 delta) {
        curDrag = drag;
        if (drag != null) {
            UtilsEvent.Excute(OnDrag, drag, delta);
        }
    }

    public void StartDrag(DragComponent drag) {
        curDrag = drag;
        if (drag != null) {
            UtilsEvent.Excute(OnStartDrag, drag);
        }
    }

    public void EndDrag(DragComponent drag) {
        // An end event for any other object is ignored, so it cannot cut the current drag short.
        if (curDrag != null && drag == curDrag) {
            UtilsEvent.Excute(OnEndDrag, curDrag);
            curDrag = null;
        }
    }

    public bool CanDrag(DragComponent drag) {
        var result = !IsDraging() || IsDraging(drag);
        if (CanDragLogic == null) {
            return result;
        }
        return result && CanDragLogic(drag);
    }

    /// <summary>
    /// offsetDrag is written only when the component is newly added, so an existing component keeps
    /// its own. OnInit is overwritten on every call.
    /// </summary>
    public DragComponent CreateDragComponent(GameObject go, Vector3 offsetDrag) {
        if (go == null) {
            return null;
        }
        var         drag = go.GetComponent<DragComponent>();
        if (drag == null) {
            drag = go.AddComponent<DragComponent>();
            drag.offsetDrag = offsetDrag;
        }
        drag.OnInit      = OnInit;
        return drag;
    }

    public DragComponent CreateDragComponent(GameObject go) {
        if (go == null) {
            return null;
        }
        var         drag = go.GetComponent<DragComponent>();
        if (drag == null) {
            drag             = go.AddComponent<DragComponent>();
        }
        drag.OnInit      = OnInit;
        return drag;
    }
}
