/*
 * Moves its object back and forth between startPos and endPos with an added PathMove, then hides
 * it and fires OnEnd. Awake builds the path once from the inspector values, so later changes to
 * speed, flyTimes, isBackStart or the positions of the two anchors have no effect. StopMove ends
 * the flight early and also fires OnEnd.
 */
using System;
using System.Collections;
using UnityEngine;

public class FlyRoundLineComponent : MonoBehaviour {
    public Action  OnEnd;
    /** 飞行次数 **/
    [Header("飞行次数")]
    public int     flyTimes = 2;
    /** 是否回到开头结束 **/
    [Header("是否回到开头结束")]
    public bool    isBackStart = true;
    /** 速度 **/
    [Header("速度")]
    public int     speed = 150;
    public Transform startPos;
    public Transform endPos;
    private PathMove move;


    private bool   isFirst = true;
    void Awake() {
        UtilsGameObject.SetActive(this.gameObject, false);
        move = this.gameObject.AddComponent<PathMove>();
        move.speed = speed;
        move.OnMoveEnd = () => {
            UtilsEvent.Excute(OnEnd);
            UtilsGameObject.SetActive(this.gameObject, false);  
        };
        move.paths = new System.Collections.Generic.List<Vector3>();
        // Each round adds start and then end, so with flyTimes 2 and isBackStart the path is
        // start, end, start, end, start.
        for (var i = 0; i < flyTimes; i++) {
            move.paths.Add(startPos.localPosition);
            move.paths.Add(endPos.localPosition);
        }
        if (isBackStart) {
            move.paths.Add(startPos.localPosition);
        }
    }

    public void StopMove() {
        move.Stop();
        UtilsGameObject.SetActive(this.gameObject, false);  
        UtilsEvent.Excute(OnEnd);
    }

    public void StartMove() {
        if (isFirst) {
            isFirst = false;
            UtilsGameObject.SetActive(this.gameObject, true);
            move.Reset();
            move.StartMove();
        } else {
            UtilsGameObject.SetActive(this.gameObject, true);
            this.gameObject.transform.localPosition = startPos.localPosition; 
            StartCoroutine(waitToMove());
        }
    }

    private IEnumerator waitToMove() {
        yield return null;
        move.Reset();
        move.StartMove();   
    }
}
