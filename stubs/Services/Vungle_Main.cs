// Stand-in for the Vungle ad network (rewarded video on its third placement): a requested
// placement is ready at once; a played video finishes on the next frame and hands its reward to
// the game through Common_Callback.OnCallback, and the placement is loaded again.
using System.Collections.Generic;
using UnityEngine;

public class Vungle_Main : MonoBehaviour
{
    public List<string> placementIdList = new List<string> { "PLACEMENT1", "PLACEMENT2", "PLACEMENT3" };

    readonly HashSet<string> readyPlacements = new HashSet<string>();
    // The frame a played video started on, or -1 when none is playing.
    int playedFrame = -1;

    public bool isAdReady(string placementId)
    {
        return readyPlacements.Contains(placementId);
    }

    public void onLoadPlacement3()
    {
        readyPlacements.Add(placementIdList[2]);
    }

    public void onPlayPlacement3()
    {
        if (!readyPlacements.Remove(placementIdList[2]))
        {
            Debug.Log("Vungle: placement " + placementIdList[2] + " not ready");
            return;
        }
        playedFrame = Time.frameCount;
        Debug.Log("Vungle: video playing on " + placementIdList[2]);
    }

    void Update()
    {
        if (playedFrame >= 0 && Time.frameCount > playedFrame)
        {
            playedFrame = -1;
            Debug.Log("Vungle: video finished");
            // The placement is loaded again for the next video, as the network does after a play.
            onLoadPlacement3();
            // The reward goes to the game through its ad-reward hook.
            Common_Callback game = Common_Callback.instance;
            if (game != null && game.OnCallback != null)
            {
                game.OnCallback();
            }
            else
            {
                Debug.LogWarning("Vungle: nothing receives the reward (Common_Callback.OnCallback is unset)");
            }
        }
    }
}
