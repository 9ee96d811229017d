// Stand-in for the NGUI package (not NGUI's code): the button, the event listener and the UI
// camera through which the host program delivers clicks and drags, written from the game's calls.
using UnityEngine;

/// <summary>
/// A clickable control. When not enabled it takes no clicks.
/// </summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

/// <summary>
/// Holds the callbacks that the UI camera calls for touches on its object.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VoidDelegate onDragStart;
    public VoidDelegate onDragEnd;
    public VectorDelegate onDrag;

    /// <summary>The listener on go, added when it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}

/// <summary>
/// Sits beside the UI's Camera and turns touches into the listeners' events. The host program
/// delivers input through the static entry points below, as a touch on the screen would: a click
/// on an object, or a drag that starts on one object, moves over several frames and ends. This is
/// the one place where input reaches the game.
/// </summary>
public class UICamera : MonoBehaviour
{
    public bool allowMultiTouch = true;

    private static GameObject dragged;

    /// <summary>The Camera on the UI camera's object.</summary>
    public static Camera currentCamera { get; private set; }

    void Awake()
    {
        currentCamera = GetComponent<Camera>();
    }

    /// <summary>Where go is on the screen, through the UI camera.</summary>
    public static Vector3 ScreenPoint(GameObject go)
    {
        Camera c = currentCamera;
        return c == null ? go.transform.position : c.WorldToScreenPoint(go.transform.position);
    }

    /// <summary>
    /// Whether a touch can reach go: it is active in the hierarchy, none of its colliders is
    /// turned off and its button (if it has one) is enabled.
    /// </summary>
    public static bool IsTouchable(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        foreach (Collider c in go.GetComponents<Collider>())
        {
            if (!c.enabled)
            {
                return false;
            }
        }
        foreach (UIButton b in go.GetComponents<UIButton>())
        {
            if (!b.isEnabled)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A tap on go: the pointer is put on go's screen point and its listener's onClick is called.
    /// False when the touch cannot reach go or nothing on go listens for clicks.
    /// </summary>
    public static bool Click(GameObject go)
    {
        if (!IsTouchable(go))
        {
            return false;
        }
        UIEventListener.VoidDelegate handler = null;
        foreach (UIEventListener l in go.GetComponents<UIEventListener>())
        {
            handler += l.onClick;
        }
        if (handler == null)
        {
            return false;
        }
        Input.mousePosition = ScreenPoint(go);
        handler(go);
        return true;
    }

    /// <summary>
    /// A press on go that starts a drag: the pointer is put on go's screen point and onDragStart
    /// is called. False when the touch cannot reach go. A drag still running is ended first.
    /// </summary>
    public static bool StartDrag(GameObject go)
    {
        if (dragged != null)
        {
            EndDrag();
        }
        if (!IsTouchable(go))
        {
            return false;
        }
        dragged = go;
        Input.mousePosition = ScreenPoint(go);
        foreach (UIEventListener l in go.GetComponents<UIEventListener>())
        {
            if (l.onDragStart != null)
            {
                l.onDragStart(go);
            }
        }
        return true;
    }

    /// <summary>Moves the dragging pointer to screenPos; the dragged object's onDrag gets the move.</summary>
    public static void MoveDrag(Vector3 screenPos)
    {
        if (dragged == null)
        {
            return;
        }
        Vector2 delta = new Vector2(screenPos.x - Input.mousePosition.x, screenPos.y - Input.mousePosition.y);
        Input.mousePosition = screenPos;
        foreach (UIEventListener l in dragged.GetComponents<UIEventListener>())
        {
            if (l.onDrag != null)
            {
                l.onDrag(dragged, delta);
            }
        }
    }

    /// <summary>Lifts the dragging pointer: the dragged object's onDragEnd is called.</summary>
    public static void EndDrag()
    {
        GameObject go = dragged;
        dragged = null;
        if (go == null)
        {
            return;
        }
        foreach (UIEventListener l in go.GetComponents<UIEventListener>())
        {
            if (l.onDragEnd != null)
            {
                l.onDragEnd(go);
            }
        }
    }
}
