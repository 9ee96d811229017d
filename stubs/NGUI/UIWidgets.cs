// Stand-in for the NGUI package (not NGUI's code): the widgets (labels, sprites, textures, progress
// bars, sprite animations) and the atlas, written from the game's calls. They draw nothing: each
// keeps its state so that the host's `look` and the tests can read it.
using UnityEngine;

/// <summary>
/// Something drawn on the UI: a colour (with its alpha), a depth among its panel's widgets, and a
/// size in pixels.
/// </summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    [SerializeField] private int mWidth = 100;
    [SerializeField] private int mHeight = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value < 2 ? 2 : value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value < 2 ? 2 : value; }
    }
}

/// <summary>
/// A text widget: the text, its outline/shadow colour and the font it is drawn with.
/// </summary>
public class UILabel : UIWidget
{
    [SerializeField] private string mText = "";
    public Color effectColor = new Color(0, 0, 0, 1);
    public Font trueTypeFont;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}

/// <summary>
/// A picture from an atlas, by sprite name; fillAmount is the shown part of a filled sprite (0..1).
/// </summary>
public class UISprite : UIWidget
{
    [SerializeField] private string mSpriteName = "";
    // Kept as a plain Object so that a blank prefab does not make a child for it.
    [SerializeField] private Object mAtlas;
    [SerializeField] private float mFillAmount = 1f;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }

    public UIAtlas atlas
    {
        get { return mAtlas as UIAtlas; }
        set { mAtlas = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    /// <summary>
    /// Sets the size to the sprite's own size in the atlas. There is no art here, so the size
    /// stays as it is.
    /// </summary>
    public void MakePixelPerfect()
    {
    }
}

/// <summary>
/// A widget showing a whole texture, drawn with a material.
/// </summary>
public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material;
}

/// <summary>
/// A set of sprites in one texture; here only its name (the asset it was loaded from).
/// </summary>
public class UIAtlas : MonoBehaviour
{
}

/// <summary>
/// A bar showing a value from 0 to 1.
/// </summary>
public class UIProgressBar : UIWidget
{
    [SerializeField] private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// A progress bar with a thumb that the player can drag; the game only sets and reads its value.
/// </summary>
public class UISlider : UIProgressBar
{
}

/// <summary>
/// Plays the numbered frames of a sprite. The frames are art, which is not here, so only the
/// play state is kept.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
    }

    /// <summary>Back to the first frame; playing goes on as it was.</summary>
    public void ResetToBeginning()
    {
    }
}
