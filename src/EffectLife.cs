/*
 * Hides its object after life seconds and then fires OnEnd. Enabling the object restarts the
 * countdown and any child sprite animation, and Stop and Continue pause and resume the countdown.
 */
using System;
using UnityEngine;

public class EffectLife : MonoBehaviour {
    public Action       OnEnd;
    /** 生命周期 **/
    [Header("生命周期")]
    public float        life;
    private float       curLife;
    private bool        isStop = false;
    private UISpriteAnimation    spAni;

    public void Stop() {
        isStop = true;
    }

    public void Continue() {
        isStop = false;
    }
    
    public void Reset() {
        curLife = life;
        if (spAni == null) {
            spAni = GetComponentInChildren<UISpriteAnimation>(true);
        }
        if (spAni != null) {
            spAni.ResetToBeginning();
            spAni.Play();
        }
    }

    void OnEnable() {
        Reset();
    }

	// Update is called once per frame
	void Update () {
        if (isStop) {
            return;
        }
        // The object is hidden first and then OnEnd fires, on the frame after the time runs out.
        // For example, life 0.5 takes about 0.5 s of frames.
        if (curLife <= 0) {
            UtilsGameObject.SetActive(this.gameObject, false);
            UtilsEvent.Excute(OnEnd);
        } else {
            curLife -= Time.deltaTime;
        }
	}
}
