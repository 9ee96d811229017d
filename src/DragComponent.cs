/*
 * Makes a UI object draggable. Start hooks the NGUI drag start, drag and drag end events, asks
 * DragManager whether the drag is allowed, runs this object's own callbacks and then forwards the
 * event to the manager. Move and end events are handled only while the manager's curDrag is this
 * component, so only one object drags at a time. While dragging, the object can follow the pointer
 * and be clamped to a DragZone.
 */
using System;
using UnityEngine;
/// <summary>
/// 拖拽组件
/// </summary>
public class DragComponent : MonoBehaviour {
    public Action<DragComponent>                OnInit;
    public Action<DragComponent>                OnStartDrag;
    public Action<DragComponent>                OnEndDrag;
    public Action<DragComponent, Vector2>       OnDrag;
    public Action<DragComponent>                OnClickEvent;
    public object                               data;
    public int                                  intData;
    
    public DragZone                             zone;
    public Vector3                              offsetDrag;
    public bool                                 dragFollow = true;

    /// <summary>
    /// OnInit is read only once, here, so it must be assigned before Start runs.
    /// DragManager.CreateDragComponent does this right after adding the component.
    /// </summary>
    void Start() {
        if (OnInit != null) {
            OnInit(this);
        }
        
        UtilsNGUI.SetOnDragStart(this.gameObject, (go) => {
            if (SingerObject<DragManager>.inst.CanDrag(this)) {
                BeStartDrag();
                SingerObject<DragManager>.inst.StartDrag(this);
            }
        });

        UtilsNGUI.SetOnDragEnd(this.gameObject, (go) => {
            if (SingerObject<DragManager>.inst.curDrag == this && SingerObject<DragManager>.inst.CanDrag(this)) {
                BeEndDrag();
                SingerObject<DragManager>.inst.EndDrag(this);
            }
        });

        UtilsNGUI.SetOnDrag(this.gameObject, (go, del) => {
            if (SingerObject<DragManager>.inst.curDrag == this && SingerObject<DragManager>.inst.CanDrag(this)) {
                BeDrag(del);
                SingerObject<DragManager>.inst.Drag(this, del);
            }
        });
    }

    public void BeClick() {
        if (OnClickEvent != null) {
            OnClickEvent(this);
        }
    }

    public void BeStartDrag() {
        if (OnStartDrag != null) {
            OnStartDrag(this);
        }
    }

    public void BeEndDrag() {
        if (OnEndDrag != null) {
            OnEndDrag(this);
        }
    }

    public void BeDrag(Vector2 delta) {
        if (dragFollow) {
            // The pointer's screen position is turned into a world position through the NGUI
            // camera that raised the event.
            this.gameObject.transform.position = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
            if (zone != null) {
                var              localPos = this.gameObject.transform.localPosition;
                if (localPos.x < zone.left) {
                    localPos.x = zone.left;
                } else if (localPos.x > zone.right) {
                    localPos.x = zone.right;
                }
                if (localPos.y < zone.bottom) {
                    localPos.y = zone.bottom;
                } else if (localPos.y > zone.top) {
                    localPos.y = zone.top;
                }
                // offsetDrag is added after clamping and only when a zone is set, so the final
                // position can sit outside the zone by that offset. For example, with zone left
                // -200 and the pointer at local x -250, x becomes -200 plus offsetDrag.x.
                this.gameObject.transform.localPosition = localPos + offsetDrag;
            }
        }
        if (OnDrag != null) {
            OnDrag(this, delta);
        }
    }
}
