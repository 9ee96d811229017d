/*
 * Holds open and close curves, reachable through inst after Awake.
 */
using UnityEngine;

public class AnimationUtils : MonoBehaviour
{
    public static AnimationUtils inst;
    public AnimationCurve animOpen;
    public AnimationCurve animClose;
    void Awake()
    {
        inst = this;
    }
}
