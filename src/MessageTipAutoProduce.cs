using UnityEngine;

/// <summary>
/// Holds references to the message tip children; the paths must match the prefab hierarchy.
/// </summary>
public class MessageTipAutoProduce : Window
{
    public UISprite bg;
    public UILabel content;

    protected override void DoInit()
    {
        bg = transform.Find("bg").GetComponent<UISprite>();
        content = transform.Find("bg/content").GetComponent<UILabel>();
    }
}
