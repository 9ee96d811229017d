using System.Collections.Generic;
using UnityEngine;

public class TweenEffectComponent : MonoBehaviour
{
    public List<UITweener> tws;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        // Tweeners are collected once on first enable, inactive ones included. If a list is
        // assigned in the inspector, it is used as it is.
        if (tws == null)
        {
            tws = new List<UITweener>();
            tws.AddRange(GetComponentsInChildren<UITweener>(true));
        }
        UtilsNGUI.PlayTweens(tws);
    }
}
