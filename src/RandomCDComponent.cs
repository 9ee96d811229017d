/*
 * Fires DoExcute repeatedly at random intervals between minShowCd and maxShowCd seconds, while
 * isStop is false and IsCanUpdate, if set, allows it.
 */
using System;
using UnityEngine;

public class RandomCDComponent : MonoBehaviour {
    public Func<bool>           IsCanUpdate;
    public Action<RandomCDComponent>           DoExcute; 
    public float                minShowCd = 1f;
    public float                maxShowCd = 2f;
    public string               money;
    private float               showCd;
    private float               curCd;
    /// <summary>
    /// The timer starts stopped, so a caller must clear isStop.
    /// </summary>
    public  bool                isStop = true;
    public  int                 data;

    void Start() {
        resetShowCd();
    }

    private void resetShowCd() {
        showCd = UnityEngine.Random.Range(minShowCd, maxShowCd);
    }
	
	// Update is called once per frame
	void Update () {
        if (isStop) {
            return;
        }
        if (IsCanUpdate != null && !IsCanUpdate()) {
            return;
        }
        // Time adds up only while running, so a pause keeps the progress. For example, with a 1.4
        // s interval, 1 s before a pause and 0.4 s after it fires the event.
        curCd += Time.deltaTime;
        if (curCd >= showCd) {
            Excute();
        }
	}

    private void Excute() {
        curCd = 0;
        resetShowCd();
        UtilsEvent.Excute(DoExcute, this);
    }
}
