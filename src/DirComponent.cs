/*
 * Marks a transform with one of four facing directions, which PosManager.GetDir reads.
 */
using UnityEngine;

public class DirComponent : MonoBehaviour {
    public enum DirType {
        Left,
        Right,
        Top,
        Bottom
    }

    public DirType dir;
}
