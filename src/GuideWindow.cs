/*
 * A singleton overlay that draws guide hints. ShowClick, ShowSlide, ShowDrag and ShowGuideTxt each
 * reset the hint elements, attach a hint to the target, show the window, and cut a mask hole
 * around the target. DoInit stores hidden clones of each hint as templates. ResetElement can then
 * rebuild a hint that was destroyed with a target it was parented to. DoHide moves the hints back
 * under the window. The temp child converts a target's world position into window-local
 * coordinates for the mask.
 */
using UnityEngine;

public class GuideWindow : GuideWindowAutoProduce
{
    private static GuideWindow _inst = null;
    private static string UIPath
    {
        get
        {
            return "GuideWindow";
        }
    }

    public static GuideWindow inst
    {
        get
        {
            if (_inst == null)
            {
                // The first access loads the prefab and adds the component. Later accesses reuse
                // the instance while it exists.
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<GuideWindow>();
            }

            return _inst;
        }
    }

    public GameObject pointEffSrc;
    public GameObject clickFingerSrc;
    public GameObject dragFingerSrc;
    public GameObject slideFingerSrc;

    private GameObject temp;

    protected override void DoInit()
    {
        // base.DoInit fills the hint fields from the prefab, and the templates are cloned from
        // them after that.
        base.DoInit();

        pointEffSrc = UtilsGameObject.Clone(pointEff, true);
        UtilsGameObject.SetActive(pointEffSrc, false);

        clickFingerSrc = UtilsGameObject.Clone(clickFinger, true);
        UtilsGameObject.SetActive(clickFingerSrc, false);

        dragFingerSrc = UtilsGameObject.Clone(dragFinger.gameObject, true);
        UtilsGameObject.SetActive(dragFingerSrc, false);

        slideFingerSrc = UtilsGameObject.Clone(slideFinger.gameObject, true);
        UtilsGameObject.SetActive(slideFingerSrc, false);


        // The mask controller edits the same material that the bg UITexture draws with.
        var uiTexture = maskController.GetComponent<UITexture>();
        maskController.mat = uiTexture.material;
        maskController.tex = uiTexture;
        // Setting temp's world position and then reading its localPosition gives a target's
        // position in window space.
        temp = new GameObject("temp");
        UtilsGameObject.SetParent(temp, gameObject, true);
        // A click on the text token dispatches GuideTxtClickEvent, which GuideManager answers with
        // ToNext.
        UtilsNGUI.SetOnClick(guideToken, (_go) =>
        {
            SingerObject<EventDispatcher>.inst.DispatchEvent(GuideTxtClickEvent, null);
        });
    }

    public static string GuideTxtClickEvent = "GuideTxtClickEvent";

    public void ShowClick(GameObject go)
    {
        ResetElement();
        UtilsGameObject.SetParent(pointEff, go, true);
        UtilsGameObject.SetParent(clickFinger, go, true);
        UtilsGameObject.SetActive(pointEff, true);
        UtilsGameObject.SetActive(clickFinger, true);
        Rescale(clickFinger.transform);
        if (!isShowing)
        {
            Show();
        }
        // The mask padding is 10 units beyond the target's box collider half-width.
        showMask(go, 10);
    }

    public void ShowSlide(GameObject go)
    {
        ResetElement();
        UtilsGameObject.SetParent(pointEff, go, true);
        UtilsGameObject.SetParent(slideFinger, go, true);
        UtilsGameObject.SetActive(slideFinger, true);
        Rescale(slideFinger.transform);
        if (!isShowing)
        {
            Show();
        }
        showMask(go, 10);
    }

    public void ShowGuideTxt(GameObject go,int radius, int offsetY, string txt)
    {
        if (!isShowing)
        {
            Show();
        }
        ResetElement();
        // The label sits offsetY local units above the target. The mask uses a padding of 50.
        temp.transform.position = go.transform.position;
        UtilsGameObject.SetActive(guideToken, true);
        tempV3 = temp.transform.localPosition;
        tempV3.y += offsetY;
        guideTf.transform.localPosition = tempV3;
        UtilsNGUI.SetText(guideTxt, txt);
        showMask(go, 50);
    }

    public void HideElement()
    {
        UtilsGameObject.SetActive(pointEff, false);
        UtilsGameObject.SetActive(clickFinger, false);
        UtilsGameObject.SetActive(dragFinger, false);
        UtilsGameObject.SetActive(slideFinger, false);
        // Setting the mask radius to 0 removes the cutout.
        maskController.Hide();
        UtilsGameObject.SetActive(guideToken, false);
    }

    public void ShowDrag(GameObject start, GameObject end, GameObject parent)
    {
        ResetElement();
        // The finger goes under the shared parent rather than the start object, so it can move
        // between the two targets.
        UtilsGameObject.SetParent(dragFinger.gameObject, parent, true);
        UtilsGameObject.SetActive(dragFinger, true);
        Rescale(dragFinger.transform);
        dragFinger.Play(start, end);
        if (!isShowing)
        {
            Show();
        }
        // For example, start at (0,0) and end at (100,0) in window space give a center of (50,0)
        // and a radius of 50 + 35 = 85.
        showMask(start,end, 35);
    }

    protected override void DoHide()
    {
        // Brings the hints back under the window so they are no longer children of the last
        // target.
        UtilsGameObject.SetParent(pointEff, gameObject, true);
        UtilsGameObject.SetParent(clickFinger, gameObject, true);
        UtilsGameObject.SetParent(slideFinger, gameObject, true);
        if (dragFinger != null)
        {
            UtilsGameObject.SetParent(dragFinger.gameObject, gameObject, true);
        }
    }

    private void Rescale(Transform tf)
    {
        // A parent mirrored on x gives the hint an x scale of -1. For example, a parent scale of
        // -1 times -1 makes the finger appear unflipped.
        if (tf.parent != null)
        {
            if (tf.parent.localScale.x < 0)
            {
                tf.localScale = new Vector3(-1, 1, 1);
                return;
            }
        }
        tf.localScale = Vector3.one;
    }

    /// <summary>
    /// Unity's null check is also true for destroyed objects, so any hint destroyed along with a
    /// former target is cloned again from its template.
    /// </summary>
    private void ResetElement()
    {
        HideElement();
        if (pointEff == null)
        {
            pointEff = UtilsGameObject.Clone(pointEffSrc, true);
        }

        if (clickFinger == null)
        {
            clickFinger = UtilsGameObject.Clone(clickFingerSrc, true);
        }

        if (dragFinger == null)
        {
            dragFinger = UtilsGameObject.Clone(dragFingerSrc, true).GetComponent<DragFinger>();
        }

        if (slideFinger == null)
        {
            slideFinger = UtilsGameObject.Clone(slideFingerSrc, true);
        }
    }

    private void showMask(GameObject go, float offset)
    {
        // With no target, the mask is centered at zero with radius 0, so there is no hole.
        if (go == null)
        {
            maskController.SetTransform(Vector3.zero, 0);
            return;
        }

        temp.transform.position = go.transform.position;
        
        var bCollider = go.GetComponent<BoxCollider>();
        if (bCollider != null)
        {
            // For example, a collider size.x of 120 with offset 10 gives a radius of 70. Without a
            // BoxCollider the radius is just the offset.
            maskController.SetTransform(temp.transform.localPosition, bCollider.size.x / 2 + offset);
        }
        else
        {
            maskController.SetTransform(temp.transform.localPosition, offset);
        }
    }

    private Vector3 tempV3 = new Vector3();
    private void showMask(GameObject go, GameObject go2, float offset)
    {
        if (go == null || go2 == null)
        {
            maskController.SetTransform(Vector3.zero, 0);
            return;
        }
        temp.transform.position = go.transform.position;
        tempV3 = temp.transform.localPosition;
        // Moves temp to the midpoint of the two targets. tempV3 still holds the start point's
        // local position, so the radius is half the gap plus the offset.
        temp.transform.position = go.transform.position - (go.transform.position - go2.transform.position) / 2;
        maskController.SetTransform(temp.transform.localPosition, (Vector3.Distance(temp.transform.localPosition, tempV3) + offset));
    }

    protected override void DoShow()
    {

    }

    public override void DoPauseKey()
    {
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }
}

public class GuideWindowAutoProduce : Window
{
	public GuideMaskController maskController;
	public GameObject pointEff;
	public GameObject clickFinger;
	public DragFinger dragFinger;
	public GameObject slideFinger;
	public Transform guideToken;
	public Transform guideTf;
	public UILabel guideTxt;
	protected override void DoInit()
    {
		// Each child is found by a fixed path, so every path must exist in the prefab.
		maskController = transform.Find("bg").GetComponent<GuideMaskController>();
		pointEff = transform.Find("pointEff").gameObject;
		clickFinger = transform.Find("clickFinger").gameObject;
		dragFinger = transform.Find("dragFinger").GetComponent<DragFinger>();
		slideFinger = transform.Find("slideFinger").gameObject;
		guideToken = transform.Find("guideToken").GetComponent<Transform>();
		guideTf = transform.Find("guideToken/Sprite").GetComponent<Transform>();
		guideTxt = transform.Find("guideToken/Sprite/guideTxt").GetComponent<UILabel>();
	}
}
