/*
 * Holds one integer on a GameObject; PosManager reads it as a slot's depth.
 */
using UnityEngine;

public class IntComponent : MonoBehaviour {
    public int  data;
}
