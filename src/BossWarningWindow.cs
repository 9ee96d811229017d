/*
 * Loads the "BossWarningWindow" prefab the first time inst is read, adds this component to it, and
 * reuses that instance afterwards. The window plays one of two banner effects, the boss warning or
 * the new-scene banner. Each show first deactivates both effects so the two cannot overlap. When
 * the active effect reports its end, the window hides itself, and the new-scene banner also starts
 * GameWindow's new-scene effect.
 */
using UnityEngine;

public class BossWarningWindow : BossWarningWindowAutoProduce
{
    static BossWarningWindow _inst = null;
    public static BossWarningWindow inst {
        get {
            if (_inst == null)
            {
                GameObject containerObject = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = containerObject.AddComponent<BossWarningWindow>();
            }
            return _inst;
        }
    }
    static string UIPath { get { return "BossWarningWindow"; } }

    protected override void DoInit()
    {
        base.DoInit();

        // The end callbacks are attached once, after base.DoInit has looked up bossComeOn and
        // new_scene; before that both fields are null.
        bossComeOn.OnEnd = () =>
        {
            Hide();
        };

        new_scene.OnEnd = () =>
        {
            Hide();
            GameWindow.inst.PlayNewSceneEff();
        };
    }

    protected override void DoShow()
    {
      
    }

    protected override void DoHide() {
    }

    public void ShowBossWarning()
    {
        reset();
        Show();
        UtilsGameObject.SetActive(bossComeOn, true);	
        UtilsNGUI.PlayTween(ta_boss,false);
        UtilsNGUI.PlayTween(ts_boss,false);
    }

    public void ShowNewScene(int lvl = 0)
    {
        reset();
        Show();
        UtilsGameObject.SetActive(new_scene, true);
        UtilsNGUI.PlayTween(ta_new,false);
        UtilsNGUI.PlayTween(ts_new,false);
    }

    /// <summary>
    /// This runs before each Show so that a banner left over from an earlier call is switched off.
    /// </summary>
    void reset()
    {
        UtilsGameObject.SetActive(bossComeOn, false);
        UtilsGameObject.SetActive(new_scene, false);
    }

    public override void DoPauseKey()
    {
       
    }

    protected override void ReLoad()
    {
        // This loads the same prefab path, but the result is not stored, so _inst keeps its
        // existing component.
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }
}
