/*
 * Sprite effect that sizes its UISprite pixel-perfect, then scales the whole object uniformly by
 * SCALE. It reports its size with that scale included, so callers can clamp positions to the view.
 */
using UnityEngine;

public class EffectSpriteScript : EffectBaseScript
{

    public float SCALE = 1.2f;

    public void SetSpriteName(string spriteName)
    {
        UISprite s = GetComponent<UISprite>();
        s.spriteName = spriteName;
        s.MakePixelPerfect();

        // The scale is applied after MakePixelPerfect, so the on-screen size is the native size
        // times SCALE.
        transform.localScale = new Vector3(SCALE, SCALE, SCALE);
    }

    public Vector2 GetSpriteSize()
    {
        UISprite s = GetComponent<UISprite>();
        // Example: a 100×40 sprite with SCALE 1.2 reports 120×48. This matches the screen only
        // while localScale still equals SCALE.
        return new Vector2(s.width * SCALE, s.height * SCALE);
    }

    public void SetDepth(int depth)
    {
		UISprite s = gameObject.GetComponent<UISprite>();
		s.depth = depth;
	}
}
