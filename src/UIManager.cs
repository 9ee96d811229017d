using UnityEngine;

/// <summary>
/// The UI root that the scene holds: the parent of the UI camera. Windows are placed under it,
/// messages under its Message child.
/// </summary>
public class UIManager : SingerObject<UIManager>
{
    public Camera GetUICamera()
    {
        return UICamera.currentCamera;
    }

    public GameObject uiRoot
    {
        get
        {
            Transform cam = GetUICamera().transform;
            return (cam.parent != null ? cam.parent : cam).gameObject;
        }
    }

    public GameObject messageParent
    {
        get
        {
            Transform t = uiRoot.transform.Find("Message");
            if (t == null)
            {
                t = new GameObject("Message").transform;
                t.SetParent(uiRoot.transform, false);
            }
            return t.gameObject;
        }
    }
}
