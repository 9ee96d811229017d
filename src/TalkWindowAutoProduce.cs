/*
 * A Window whose DoInit looks up child objects by fixed hierarchy paths. It caches the background,
 * icon sprite, two list components, content label and forward object in public fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TalkWindowAutoProduce : Window {

	public GameObject bg;
	public UISprite icon;
	public UIListComponent coms_icon;
	public UIListComponent coms_talkBg;
	public UILabel content;
    public GameObject forward;

    protected override void DoInit(){		
		// Transform.Find returns null for a missing path, so renaming a child in the hierarchy
		// makes the chained .gameObject or GetComponent call throw here.
		bg = transform.Find ("bg").gameObject;
		icon = transform.Find ("bottom_left/icon").GetComponent<UISprite> ();
		coms_icon = transform.Find ("bottom_left/icon").GetComponent<UIListComponent> ();
		coms_talkBg = transform.Find ("bottom_left/tw_talkBg").GetComponent<UIListComponent> ();
		content = transform.Find ("bottom_left/tw_talkBg/content").GetComponent<UILabel> ();
        forward = transform.Find("forward").gameObject;
    }
}
