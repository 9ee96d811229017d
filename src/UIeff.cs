using UnityEngine;

/// <summary>
/// A particle effect shown on a page. Init starts it and puts its renderers just above the panel
/// it sits in, so it draws over the page; Hide stops it. The object itself stays as it is.
/// </summary>
public class UIeff : MonoBehaviour
{
    public bool isPlaying;

    public void Init()
    {
        isPlaying = true;
        int order = 0;
        for (Transform t = transform; t != null; t = t.parent)
        {
            UIPanel[] panels = t.GetComponents<UIPanel>();
            if (panels.Length > 0)
            {
                order = panels[0].sortingOrder + 1;
                break;
            }
        }
        foreach (MeshRenderer mr in GetComponentsInChildren<MeshRenderer>(true))
        {
            mr.sortingOrder = order;
        }
    }

    public void Hide()
    {
        isPlaying = false;
    }
}
