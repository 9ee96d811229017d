/*
 * Base class for the new-role popup that binds its scene nodes to public fields in DoInit.
 * Page_NewRole calls base.DoInit before wiring handlers and tween events. Ts is the scale tween on
 * "GameObject", which UIUtils uses for opening and closing, and Shadow2 is passed alongside it.
 * Role1 and Role2 under "EFF" are the two sprites that tween in. RoleGO groups the revealed role,
 * its Level label, the Atk and Speed fill sprites and the Unlock/Nolock areas. Icon1 and Icon2 sit
 * under Unlock, and each needs Type, Desc/Label, Level/Label and NoLevel/Label children for
 * ShowData. NolockLan is read from the Nolock node itself, and Sound plays when the new role
 * appears.
 */
using UnityEngine;

public class Page_NewRoleAutoProduce : Window
{
	public CKButton Shadow;
	public GameObject Shadow2;
	public TweenScale Ts;
	public UISprite Role1;
	public UISprite Role2;
	public UIeff EFF1;
	public UIeff EFF2;
	public UIeff EFF3;
	public LanguageComponent Title;
	public CKButton Close;
	public GameObject RoleGO;
	public UISprite Role;
	public UILabel Level;
	public UISprite Atk;
	public LanguageComponent ATKLan;
	public UISprite Speed;
	public LanguageComponent SPEEDLan;
	public GameObject Unlock;
	public GameObject Icon1;
	public GameObject Icon2;
	public GameObject Nolock;
	public LanguageComponent NolockLan;
	public AudioSource Sound;

    /// <summary>
    /// Every path is relative to this window's root, and a missing node makes that line throw.
    /// </summary>
    protected override void DoInit()
    {
		this.Shadow = base.transform.Find("Shadow").GetComponent<CKButton>();
		this.Shadow2 = base.transform.Find("Shadow2").gameObject;
		this.Ts = base.transform.Find("GameObject").GetComponent<TweenScale>();
		this.Role1 = base.transform.Find("GameObject/EFF/Sprite1").GetComponent<UISprite>();
		this.Role2 = base.transform.Find("GameObject/EFF/Sprite2").GetComponent<UISprite>();
		this.EFF1 = base.transform.Find("GameObject/EFF/EFF1").GetComponent<UIeff>();
		this.EFF2 = base.transform.Find("GameObject/EFF/EFF2").GetComponent<UIeff>();
		this.EFF3 = base.transform.Find("GameObject/EFF/EFF3").GetComponent<UIeff>();
		this.Title = base.transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
		this.Close = base.transform.Find("GameObject/Close").GetComponent<CKButton>();
		this.RoleGO = base.transform.Find("GameObject/Role").gameObject;
		this.Role = base.transform.Find("GameObject/Role/Role/Sprite").GetComponent<UISprite>();
		this.Level = base.transform.Find("GameObject/Role/Role/Data/Label").GetComponent<UILabel>();
		this.Atk = base.transform.Find("GameObject/Role/Role/Data/Atk/Sprite").GetComponent<UISprite>();
		this.ATKLan = base.transform.Find("GameObject/Role/Role/Data/Atk/Label").GetComponent<LanguageComponent>();
		this.Speed = base.transform.Find("GameObject/Role/Role/Data/Speed/Sprite").GetComponent<UISprite>();
		this.SPEEDLan = base.transform.Find("GameObject/Role/Role/Data/Speed/Label").GetComponent<LanguageComponent>();
		this.Unlock = base.transform.Find("GameObject/Role/Unlock").gameObject;
		this.Icon1 = base.transform.Find("GameObject/Role/Unlock/Icon1").gameObject;
		this.Icon2 = base.transform.Find("GameObject/Role/Unlock/Icon2").gameObject;
		this.Nolock = base.transform.Find("GameObject/Role/Nolock").gameObject;
		this.NolockLan = base.transform.Find("GameObject/Role/Nolock").GetComponent<LanguageComponent>();
		this.Sound = base.transform.Find("GameObject/Sound").GetComponent<AudioSource>();
    }
}
