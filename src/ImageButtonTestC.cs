/*
 * Switches a UISprite, found among the children if none is assigned, between normal, hover and
 * pressed sprite names on NGUI's OnHover and OnPress messages.
 */
using UnityEngine;

public class ImageButtonTestC : MonoBehaviour
{
    public UISprite target;

    public string normalSprite;

    public string hoverSprite;

    public string pressedSprite;

    private void Start()
    {
        if (target == null)
        {
            target = GetComponentInChildren<UISprite>();
        }
    }

    private void OnHover(bool isOver)
    {
        if (target != null)
        {
            target.spriteName = isOver ? this.hoverSprite : this.normalSprite;
        }
    }

    private void OnPress(bool pressed)
    {
        if (target != null)
        {
            // Releasing the press always restores normalSprite, even while the pointer still
            // hovers.
            target.spriteName = pressed ? this.pressedSprite : this.normalSprite;
        }
    }
}
