/*
 * Holds the scene references for the daily-task window and fills them in DoInit by looking up
 * fixed child paths under the window's transform. Each of the three rows has a row Transform, its
 * claim button and the LanguageComponent of the claim label; Page_Daily reads these fields after
 * calling base.DoInit.
 */
using UnityEngine;

public class Page_DailyAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenScale Ts;
    public LanguageComponent Title;
    public CKButton Close;
    public Transform daily1;
    public CKButton claim1;
    public LanguageComponent Claim1;
    public Transform daily2;
    public CKButton claim2;
    public LanguageComponent Claim2;
    public Transform daily3;
    public CKButton claim3;
    public LanguageComponent Claim3;

    /// <summary>
    /// Transform.Find returns null when a path is missing, so a renamed child makes the
    /// GetComponent call after it throw; the paths must match the prefab hierarchy.
    /// </summary>
    protected override void DoInit()
    {
        Shadow = base.transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = (base.transform.Find("Shadow2")).gameObject;
        Ts = base.transform.Find("GameObject").GetComponent<TweenScale>();
        Title = base.transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
        Close = base.transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        daily1 = base.transform.Find("GameObject/daily1").GetComponent< Transform>();
        claim1 = base.transform.Find("GameObject/daily1/claim").GetComponent<CKButton>();
        Claim1 = base.transform.Find("GameObject/daily1/claim/Label").GetComponent<LanguageComponent>();
        daily2 = base.transform.Find("GameObject/daily2").GetComponent< Transform>();
        claim2 = base.transform.Find("GameObject/daily2/claim").GetComponent<CKButton>();
        Claim2 = base.transform.Find("GameObject/daily2/claim/Label").GetComponent<LanguageComponent>();
        daily3 = base.transform.Find("GameObject/daily3").GetComponent< Transform>();
        claim3 = base.transform.Find("GameObject/daily3/claim").GetComponent<CKButton>();
        Claim3 = base.transform.Find("GameObject/daily3/claim/Label").GetComponent<LanguageComponent>();
    }
}
