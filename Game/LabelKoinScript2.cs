/*
 * Builds a coin amount from individual character sprites, using yellow sprites for gains and grey
 * for zero or losses. It then centres the row and animates it: move, fade, destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LabelKoinScript2 : MonoBehaviour {
    
    public GameObject goGroupChar;

    private int mWidth = 0;
    private int mHeight = 0;


    /// <summary>
    /// Both maps are filled once by the static constructor. Each maps a single character to its
    /// sprite name, with the grey set using the "_2" suffix.
    /// </summary>
    static Dictionary<string, string> mHtbCharSpriteYellow = new Dictionary<string, string>();
    static Dictionary<string, string> mHtbCharSpriteGrey = new Dictionary<string, string>();

    static LabelKoinScript2()
    {
        Debug.Log("------ STATIC code in label koin 2");

        for (int i = 0; i <= 9; i++)
        {
            mHtbCharSpriteYellow.Add("" + i, "char_" + i);
            mHtbCharSpriteGrey.Add("" + i, "char_" + i + "_2");
        }

        mHtbCharSpriteYellow.Add(".", "char_dot");
        mHtbCharSpriteGrey.Add(".", "char_dot_2");

        mHtbCharSpriteYellow.Add("k", "char_k");
        mHtbCharSpriteGrey.Add("k", "char_k_2");

        mHtbCharSpriteYellow.Add("m", "char_m");
        mHtbCharSpriteGrey.Add("m", "char_m_2");

        mHtbCharSpriteYellow.Add("b", "char_b");
        mHtbCharSpriteGrey.Add("b", "char_b_2");

        mHtbCharSpriteYellow.Add("+", "char_plus");
        mHtbCharSpriteGrey.Add("+", "char_plus_2");

        mHtbCharSpriteYellow.Add("-", "char_minus");
        mHtbCharSpriteGrey.Add("-", "char_minus_2");
    }

    // Use this for initialization
    void Start()
    {
    }

    public void SetKoin(long koin)
    {
        string stringKoin = RallatorUtil.FormatCurrency(koin);

        if (koin > 0)
        {
            stringKoin = "+" + stringKoin;
        }

        // Positive amounts use yellow sprites; zero and negative use grey.
        Dictionary<string, string> htbCharSprite = koin > 0 ? mHtbCharSpriteYellow : mHtbCharSpriteGrey;

        Object resChar = Resources.Load("KoinCharacter", typeof(Object));
        int stringWidth = 0;
        int xOffset = 0;

        foreach (char chr in stringKoin.ToCharArray())
        {
            string value;
            htbCharSprite.TryGetValue("" + chr, out value);
            
            // Characters with no sprite in the map are skipped and take up no width.
            if (value != null)
            {
                GameObject eachChar = NGUITools.AddChild(goGroupChar, (GameObject)resChar);

                UISprite sp = eachChar.GetComponent<UISprite>();
                sp.spriteName = value;
                sp.MakePixelPerfect();
                int charWidth = sp.width;
                // Each character's centre goes half its width past the running offset. Example
                // with even widths 20 and 30: centres at 10 and 35, total width 50.
                xOffset += charWidth / 2;
                Vector2 localPosition = (Vector2)eachChar.transform.localPosition;
                localPosition.x = xOffset;
                eachChar.transform.localPosition = localPosition;
                stringWidth += sp.width;
                xOffset += charWidth / 2;

                // The reported height is the height of the last character placed.
                mHeight = sp.height;
            }
        }

        mWidth = stringWidth;

        Vector2 pos = (Vector2)goGroupChar.transform.localPosition;
        // Shifts the row left by half its width so it is centred on this object. In the example,
        // -50/2 = -25.
        pos.x = -stringWidth / 2;
        goGroupChar.transform.localPosition = pos;
    }

    public void SetPosition(Vector2 position)
    {
        transform.localPosition = position;
    }

    public Vector2 GetLabelSize()
    {
        return new Vector2(mWidth, mHeight);
    }

    public void Move(Vector2 from, Vector2 to)
    {
        SetPosition(from);
        // Moves for 0.8 s, begins fading out at 3 s over 0.5 s, and is destroyed at 4 s.
        iTweenHelper.MoveGameObject(gameObject, to, 0.8f, iTween.EaseType.linear);

        StartCoroutine(DelayFadeAway(3.0f));

        StartCoroutine(DelayDestroy(3.0f + 1));
    }

    IEnumerator DelayFadeAway(float delay)
    {
        yield return new WaitForSeconds(delay);

        TweenAlpha tweenAlpha = GetComponent<TweenAlpha>();
        if (tweenAlpha != null)
        {
            tweenAlpha.from = 1.0f;
            tweenAlpha.to = 0.0f;
            tweenAlpha.duration = 0.5f;
            tweenAlpha.PlayForward();
        }
    }

    IEnumerator DelayDestroy(float delay)
    {
        yield return new WaitForSeconds(delay);

        Destroy(gameObject);
    }
}
