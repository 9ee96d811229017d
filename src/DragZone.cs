/*
 * Local-space bounds that DragComponent clamps a dragged object's position to.
 */
using UnityEngine;

public class DragZone : MonoBehaviour {
	public float   left;
	public float   right;
	public float   top;
	public float   bottom;
}
