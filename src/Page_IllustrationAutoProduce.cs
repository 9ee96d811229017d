/*
 * Holds the gallery window's widget references and binds each one in DoInit by looking up a fixed
 * child path under the window's transform. Page_Illustration calls this DoInit before attaching
 * its handlers, so every field is set when they run. If a child is renamed or moved, Find returns
 * null and the GetComponent call on it fails.
 */
using UnityEngine;

public class Page_IllustrationAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenScale Ts;
    public LanguageComponent Title;
    public CKButton Close;
    public CKButton Characters;
    public LanguageComponent CharacterLan;
    public CKButton Level;
    public LanguageComponent LevelLan;
    public ListView CharacterView;
    public ListView LevelView;
    public GameObject CharacterContainer;
    public GameObject LevelContainer;
    protected override void DoInit()
    {
        Shadow = transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = transform.Find("Shadow2").gameObject;
        // Ts is the tween on the GameObject root panel, and it is passed to every UIUtils open and
        // close call.
        Ts = transform.Find("GameObject").GetComponent<TweenScale>();
        Title = transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
        Close = transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        Characters = transform.Find("GameObject/Character").GetComponent<CKButton>();
        CharacterLan = transform.Find("GameObject/Character/Label").GetComponent<LanguageComponent>();
        Level = transform.Find("GameObject/Level").GetComponent<CKButton>();
        LevelLan = transform.Find("GameObject/Level/Label").GetComponent<LanguageComponent>();
        CharacterView = transform.Find("GameObject/CharacterView").GetComponent<ListView>();
        LevelView = transform.Find("GameObject/LevelView").GetComponent<ListView>();
        CharacterContainer = transform.Find("GameObject/CharacterContainer").gameObject;
        LevelContainer = transform.Find("GameObject/LevelContainer").gameObject;
    }
}
