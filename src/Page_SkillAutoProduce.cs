using UnityEngine;

/// <summary>
/// Holds references to the skill page children; the paths must match the prefab hierarchy. Skill1
/// and Skill2 are the two skill rows, each with its name, desc, level, rank and buy children.
/// </summary>
public class Page_SkillAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenPosition Tp;
    public LanguageComponent Title;
    public CKButton Close;
    public CKButton Tips;
    public UILabel SkillPoint;
    public Transform Skill1;
    public CKButton buy1;
    public Transform Skill2;
    public CKButton buy2;

    protected override void DoInit()
    {
        Shadow = base.transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = base.transform.Find("Shadow2").gameObject;
        Tp = base.transform.Find("GameObject").GetComponent<TweenPosition>();
        Title = base.transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
        Close = base.transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        Tips = base.transform.Find("GameObject/BG/Tips").GetComponent<CKButton>();
        SkillPoint = base.transform.Find("GameObject/SkillPoint/Label").GetComponent<UILabel>();
        // Each row root is kept so Page_Skill can look up its children by name; the buy button is
        // the row's "buy" child.
        Skill1 = base.transform.Find("GameObject/Skill1").GetComponent<Transform>();
        buy1 = base.transform.Find("GameObject/Skill1/buy").GetComponent<CKButton>();
        Skill2 = base.transform.Find("GameObject/Skill2").GetComponent<Transform>();
        buy2 = base.transform.Find("GameObject/Skill2/buy").GetComponent<CKButton>();
    }
}
