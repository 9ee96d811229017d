/*
 * Plays a burst of coins or diamonds flying to their targets. The pieces are cloned on first use
 * and then reused. Play hides every piece of both kinds and starts each piece of the chosen kind
 * at a random local offset, either all at once or, through Update, one every space seconds. Each
 * piece reports OnMoveEnd with whether it is the first and whether it is the last of its kind, so
 * a caller can react to the start and end of the burst. Calling Play again restarts the sequence
 * from the first piece.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoneyMoveManager : MonoBehaviour {
    public GameObject   coin;
    public GameObject   diamond;
    public int          count = 15;
    public int          countDiamond = 5;
    public int          offset = 100;
    public float        speedOffset = 0.15f;
    public float        speed = 1f;
    public Action<bool, bool>  OnMoveEnd;
    
    private List<MoneyMoveEffect> coins;
    private List<MoneyMoveEffect> diamonds;
    public Transform              targetCoin;
    public Transform              targetDiamond;
    private float                 space = 0.02f;
    /// <summary>
    /// isStop starts true, so Update does nothing before the first Play.
    /// </summary>
    private bool                  isStop = true;
    private bool                  appearTogether;
    
    private int                             cIndex;
    private float                           curTimes;
    private List<MoneyMoveEffect>           curEffs;
    
    void Awake() {
        UtilsGameObject.SetActive(coin, false);
        UtilsGameObject.SetActive(diamond, false);
    }

    /// <summary>
    /// Other money types are ignored.
    /// </summary>
    public void Play(SLongMoneyManager.MoneyType mType, bool _appearTogether = false) {
        appearTogether = _appearTogether;
        if (mType == SLongMoneyManager.MoneyType.Money1) {
            PlayCoin();
        } else if (mType == SLongMoneyManager.MoneyType.Diamond) {
            PlayDiamond();
        }
    }

    public void PlayCoin() {
        if (coins == null) {
            coins = new List<MoneyMoveEffect>();
            for (int i = 0; i < count; ++i) {
                GameObject      newGo = UtilsGameObject.Clone(coin, true);
                var             mme = newGo.GetComponent<MoneyMoveEffect>();
                mme.id = i+1;
                mme.target = targetCoin;
                mme.OnMoveEnd = () => {
                    // The arguments are (first, last) by id. With count 15, piece 1 sends (true,
                    // false) and piece 15 sends (false, true).
                    UtilsEvent.Excute(OnMoveEnd, mme.id == 1, mme.id == count);
                };
                coins.Add(mme);
            }
        }
        play(coins);
    }

    public void PlayDiamond() {
        if (diamonds == null) {
            diamonds = new List<MoneyMoveEffect>();
            for (int i = 0; i < countDiamond; ++i) {
                GameObject      newGo = UtilsGameObject.Clone(diamond, true);
                var             mme = newGo.GetComponent<MoneyMoveEffect>();
                mme.id = i+1;
                mme.target = targetDiamond;
                mme.OnMoveEnd = () => {
                    UtilsEvent.Excute(OnMoveEnd, mme.id == 1, mme.id == countDiamond);
                };
                diamonds.Add(mme);
            }
        }
        play(diamonds);
    }

    private void play(List<MoneyMoveEffect> gos) {
        cIndex = 0;
        curEffs = gos;
        // The first staggered launch comes one space, 0.02 s, after Play.
        curTimes = space;
        isStop = false;
        UtilsCollections.ListDoSomething(coins, (go, ind) => {
            UtilsGameObject.SetActive(go, false);
        });
        UtilsCollections.ListDoSomething(diamonds, (go, ind) => {
            UtilsGameObject.SetActive(go, false);
        });
        if (appearTogether) {
            UtilsCollections.ListDoSomething(curEffs, (eff, ind) => {
                // Random.Range with ints excludes the max, so with offset 100 each axis lands
                // between -100 and 99.
                eff.transform.localPosition = new Vector3(UnityEngine.Random.Range(-offset, offset), 
                                                          UnityEngine.Random.Range(-offset, offset), 
                                                          UnityEngine.Random.Range(-offset, offset));
                playEff(eff);
            });
        }
    }

    private void playEff(MoneyMoveEffect mme) {
        if (mme != null) {
            // Each piece's flight time is speed plus a random amount within plus or minus
            // speedOffset, which gives 0.85 to 1.15 s with the defaults.
            mme.Play(speed + UnityEngine.Random.Range(-speedOffset, speedOffset));
        } 
    }

    void Update() {
        if (appearTogether) {
            return;
        }
        if (isStop || curEffs == null) {
            return;
        }
        curTimes -= Time.deltaTime;
        // One piece launches each time the timer runs out, then the timer starts again at space.
        if (curTimes <= 0) {
            curTimes = space;
            if (curEffs.Count <= cIndex) {
                isStop = true;
                return;
            }
            if (curEffs[cIndex] != null) {
                curEffs[cIndex].transform.localPosition = new Vector3(UnityEngine.Random.Range(-offset, offset), 
                                                                      UnityEngine.Random.Range(-offset, offset), 
                                                                      UnityEngine.Random.Range(-offset, offset));
                playEff(curEffs[cIndex]);
            }
            // This stop uses count for both kinds. For coins, 15 pieces 0.02 s apart means the
            // last one starts about 0.3 s after Play; the shorter diamond list is ended by the
            // Count check above instead.
            if (cIndex >= (count-1)) {
                isStop = true;
                return;
            }
            cIndex++;
        }
    }
}
