/*
 * Moves a finger tween between the local positions of two objects.
 */
using UnityEngine;
public class DragFinger : MonoBehaviour
{
    public TweenPosition tween;
    private void Awake()
    {
        
    }

    public void Play(GameObject start, GameObject end)
    {
        // The tween is disabled while from and to are replaced, then played through UtilsNGUI.
        this.tween.enabled = false;

        this.tween.from = this.GetPos(start);
        this.tween.to = this.GetPos(end);

        UtilsNGUI.PlayTween(this.tween, false);
    }

    Vector3 GetPos(GameObject go)
    {
        // A missing object maps to the origin.
        if(go == null)
        {
            return Vector3.zero;
        }

        return go.transform.localPosition;
    }
}
