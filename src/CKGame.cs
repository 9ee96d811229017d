using UnityEngine;

/// <summary>
/// The game's run state: stopped until StartGame; Stop pauses what follows it (battles, count
/// downs) and Continue resumes it.
/// </summary>
public class CKGame : MonoBehaviour
{
    public bool isStop = true;

    public void StartGame()
    {
        isStop = false;
    }

    public void Stop()
    {
        isStop = true;
    }

    public void Continue()
    {
        isStop = false;
    }
}
