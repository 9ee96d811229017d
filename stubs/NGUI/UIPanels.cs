// Stand-in for the NGUI package (not NGUI's code): the panel that holds widgets and the grid that
// lays out its children, written from the game's calls.
using UnityEngine;

/// <summary>
/// A group of widgets drawn together: its depth orders it among panels, sortingOrder among
/// renderers, clipOffset is the scroll offset of a clipped (scrolling) panel.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public int depth;
    public int sortingOrder;
    public float alpha = 1f;
    public Vector2 clipOffset = Vector2.zero;
}

/// <summary>
/// Lays out its active children in one row, in child order, cellWidth apart.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            child.localPosition = new Vector3(i * cellWidth, 0, child.localPosition.z);
            i++;
        }
    }
}
