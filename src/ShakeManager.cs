using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the screen: the UI camera moves by a few random pixels for a moment, then returns.
/// </summary>
public class ShakeManager : SingerObject<ShakeManager>
{
    private const float Duration = 0.3f;
    private const float Range = 10f;
    private bool shaking;

    public void Shake()
    {
        Camera cam = SingerObject<UIManager>.inst.GetUICamera();
        if (cam != null && !shaking)
        {
            SingerMonoObject<ThreadAsynManager>.inst.StartCoroutine(shake(cam.transform));
        }
    }

    IEnumerator shake(Transform tf)
    {
        shaking = true;
        Vector3 pos = tf.localPosition;
        for (float t = 0; t < Duration; t += Time.deltaTime)
        {
            tf.localPosition = pos + new Vector3(Random.Range(-Range, Range), Random.Range(-Range, Range), 0);
            yield return null;
        }
        tf.localPosition = pos;
        shaking = false;
    }
}
