/*
 * A CutDown timer that carries one extra integer in data.
 */
using UnityEngine;

public class CutDownHasData : CutDown
{
    public int data;
}
