/*
 * Turns clicks and trigger entries into one OnTriggerEvent, and moves a drag marker under the
 * pointer. Awake falls back to the UI camera when none is set. A click on canClicker fires the
 * event only while CanClick is true; the CollisionZone trigger fires it regardless. Both
 * canDragZone and canClicker get the same drag handlers. While dragging, drager follows the finger
 * recorded at drag start, or the mouse when that finger is not among the current touches.
 */
using UnityEngine;

public class MouseDragManager : MonoBehaviour
{
    /// <summary>
    /// 是否开启点击
    /// </summary>
    [Header("是否开启点击")]
    public bool CanClick=true;

    /// <summary>
    /// 触发事件
    /// </summary>
    public System.Action OnTriggerEvent;

    /// <summary>
    /// 显示上使用的相机
    /// </summary>
    public Camera cam;

    /// <summary>
    /// 可拖动区域
    /// </summary>
    public GameObject canDragZone;
    /// <summary>
    /// 拖动物体
    /// </summary>
    public GameObject drager;
    /// <summary>
    /// 虚拟物体 用于拖动时路径计算
    /// </summary>
    public GameObject temp;
    /// <summary>
    /// 可点击区域
    /// </summary>
    public GameObject canClicker;
    /// <summary>
    /// 碰撞区
    /// </summary>
    public CollisionZone zone;
    /// <summary>
    /// 手指数量
    /// </summary>
    private int tc;
    /// <summary>
    /// 手指唯一标记Id
    /// </summary>
    private int fingerId;
    /// <summary>
    /// 循环参考
    /// </summary>
    private int cf;
    /// <summary>
    /// 手指集合
    /// </summary>
    private Touch[] ts;
    /// <summary>
    /// 手指
    /// </summary>
    private Touch touch;
    /// <summary>
    /// 是否找到了手指
    /// </summary>
    private bool findFingerFlag;

    private void Awake()
    {
        if (cam == null)
        {
            cam = SingerObject<UIManager>.inst.GetUICamera();
        }
        UtilsNGUI.SetOnClick(canClicker, (go) => {
            if (CanClick)
            {
                if(OnTriggerEvent!=null)
                {
                    OnTriggerEvent();
                }
            }
        });
        SetDrag(canDragZone);
        SetDrag(canClicker);
        zone.OnTriggerEvent = () => {
            if (OnTriggerEvent != null)
            {
                OnTriggerEvent();
            }
        };
    }

    /// <summary>
    /// 查找是否存在手指
    /// </summary>
    private bool FindFinger()
    {
        tc = Input.touchCount;
        cf = 0;
        ts = Input.touches;
        // Scans the current touches for the recorded fingerId and keeps a copy of the matching
        // touch.
        while (cf < tc)
        {
            if (ts[cf].fingerId == fingerId)
            {
                touch = ts[cf];
                return true;
            }
            cf++;
        }
        return false;
    }

    /// <summary>
    /// 获取手指或者鼠标的点击位置
    /// </summary>
    private Vector3 GetTouchPosition()
    {
        if (cam == null)
        {
            return Vector3.zero;
        }
        // With no matching touch, for example mouse input or a finger already lifted, the mouse
        // position is used.
        findFingerFlag = FindFinger();
        if (findFingerFlag)
        {
            return cam.ScreenToWorldPoint(touch.position);
        }
        return cam.ScreenToWorldPoint(Input.mousePosition);
    }

    /// <summary>
    /// 设置可拖动区域
    /// </summary>
    private void SetDrag(GameObject _go)
    {
        UtilsNGUI.SetOnDragStart(_go, (GameObject go) => {
            tc = Input.touchCount;
            if (tc > 0)
            {
                // The last touch in the array is taken as the dragging finger; with no touches,
                // the id from the previous drag stays.
                fingerId = Input.touches[tc - 1].fingerId;
            }
            UtilsGameObject.SetActive(drager, true);
            temp.transform.position = GetTouchPosition();
            // Starting from the world position places drager under the pointer before the first
            // drag update.
            drager.transform.position = temp.transform.position;
        });
        UtilsNGUI.SetOnDragEnd(_go, (GameObject go) => {
            UtilsGameObject.SetActive(drager, false);
        });
        UtilsNGUI.SetOnDrag(_go, (GameObject go, Vector2 del) => {
            temp.transform.position = GetTouchPosition();
            // The temp object converts the pointer to a local position; copying local coordinates
            // gives the same spot only when temp and drager share a parent.
            if (isInCanDragZone(temp.transform.localPosition))
            {
                drager.transform.localPosition = temp.transform.localPosition;
            }
        });
    }

    /// <summary>
    /// 是否在拖动区域内
    /// </summary>
    private bool isInCanDragZone(Vector3 pos)
    {
        return true;
    }
}
