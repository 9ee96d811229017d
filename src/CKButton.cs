using UnityEngine;

/// <summary>
/// A button: a click on its object calls OnClick, through UtilsNGUI so the guide's input rules
/// apply.
/// </summary>
public class CKButton : MonoBehaviour
{
    public UIEventListener.VoidDelegate OnClick;

    void Awake()
    {
        UtilsNGUI.SetOnClick(gameObject, (go) =>
        {
            if (OnClick != null)
            {
                OnClick(go);
            }
        });
    }
}
