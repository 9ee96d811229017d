using UnityEngine;

public class BossWarningWindowAutoProduce : Window
{
    public EffectLife bossComeOn ;
    public TweenAlpha ta_boss ;
    public TweenScale ts_boss ;
    public EffectLife new_scene ;
    public TweenAlpha ta_new ;
    public TweenScale ts_new ;

	protected override void DoInit ()
	{
        bossComeOn = transform.Find("bossComeOn").GetComponent<EffectLife>();
        ta_boss = transform.Find("bossComeOn/Sprite").GetComponent<TweenAlpha>();
        ts_boss = transform.Find("bossComeOn/Sprite").GetComponent<TweenScale>();
        new_scene = transform.Find("new_scene").GetComponent<EffectLife>();
        ta_new = transform.Find("new_scene/Sprite").GetComponent<TweenAlpha>();
        ts_new = transform.Find("new_scene/Sprite").GetComponent<TweenScale>();

	}
	
}
