using UnityEngine;

/// <summary>
/// Holds references to the task page children; the paths must match the prefab hierarchy. Each
/// row of taskView is a copy of its item, with name, desc, type, award, total, claim and get
/// children.
/// </summary>
public class Page_TaskAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenPosition Tp;
    public LanguageComponent Title;
    public CKButton Close;
    public ListView taskView;

    protected override void DoInit()
    {
        Shadow = base.transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = base.transform.Find("Shadow2").gameObject;
        Tp = base.transform.Find("GameObject").GetComponent<TweenPosition>();
        Title = base.transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
        Close = base.transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        taskView = base.transform.Find("GameObject/taskView").GetComponent<ListView>();
    }
}
