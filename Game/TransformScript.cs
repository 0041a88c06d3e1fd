/*
 * Wraps NGUI tween components on the same object to move, fade, scale and rotate it, optionally
 * after a delay run as a coroutine. Each start method stores its target in nextTo, nextAlpha or
 * nextScale, and the matching Done method resets the tween and applies that stored target
 * directly. Methods whose tween component is missing log a message and do nothing.
 */
using UnityEngine;
using System.Collections;

public class TransformScript : MonoBehaviour
{
    Vector2 nextTo;
    float nextAlpha = 1;
    float nextScale = 1;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Rotate adds to the current angle rather than setting it.
    /// </summary>
    public void SetRotation(float degree)
    {
        gameObject.transform.Rotate(0, 0, degree);
    }

    public Vector2 GetPostion()
    {
        return gameObject.transform.localPosition;
    }

    public void SetPostion(Vector2 vector)
    {
        gameObject.transform.localPosition = vector;
    }

    /// <summary>
    /// The move starts from wherever the object is when the delay ends.
    /// </summary>
    public void MoveTo(Vector2 to, float delay, float duration)
    {
        StartCoroutine(MoveToAfterDelay(to, delay, duration));
    }

    /// <summary>
    /// Inside DestroyDelay, Destroy(gameObject) takes a GameObject, so it resolves to Unity's
    /// Object.Destroy and not to this overload.
    /// </summary>
    public void Destroy(float delay)
    {
        StartCoroutine(DestroyDelay(delay));
    }


    IEnumerator DestroyDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(gameObject);
    }

    IEnumerator MoveToAfterDelay(Vector2 to, float delay, float duration)
    {
        yield return new WaitForSeconds(delay);
        MoveTo(to, duration);
    }

    public void MakeAlpha(float from, float to, float duration, float delay)
    {
        StartCoroutine(MakeAlphaAfterDelay(from, to, duration, delay));
    }

    IEnumerator MakeAlphaAfterDelay(float from, float to, float duration, float delay)
    {
        yield return new WaitForSeconds(delay);

        TweenAlpha tween = GetComponent<TweenAlpha>();
        if (tween == null)
        {
            Debug.Log("--------- There is no tween alpha");
            yield break;
        }
        tween.from = from;
        tween.to = to;
        tween.duration = duration;

        nextAlpha = to;
        tween.PlayForward();
    }

    public void MakeAlpha2(float from, float to, float duration)
    {
        TweenAlpha tween = GetComponent<TweenAlpha>();
        if (tween == null)
        {
            Debug.Log("--------- There is no tween alpha");
            return;
        }
        tween.from = from;
        tween.to = to;
        tween.duration = duration;
        nextAlpha = to;
        tween.PlayForward();
    }

    public void MakeScale(float from, float to, float duration)
    {
        TweenScale tween = GetComponent<TweenScale>();
        if (tween == null)
        {
            Debug.Log("--------- There is no tween scale");
            return;
        }
        // Scales uniformly on all three axes.
        tween.from = new Vector3(from, from, from);
        tween.to = new Vector3(to, to, to);
        tween.duration = duration;
        nextScale = to;
        tween.PlayForward();
    }

    public void MoveTo(Vector2 to, float duration)
    {
        Move(transform.localPosition, to, duration);
    }

    public void MoveTo(Vector2 to)
    {
        Move(transform.localPosition, to);
    }

    /// <summary>
    /// The default duration is 0.4 s.
    /// </summary>
    public void Move(Vector2 from, Vector2 to)
    {
        float d = 0.4f;
        Move(from, to, d);
    }

    /// <summary>
    /// Resetting first lets PlayForward run again after an earlier play; nextTo keeps the target
    /// for TranslateDone.
    /// </summary>
    public void Move(Vector2 from, Vector2 to, float duration)
    {
        TweenPosition tween = GetComponent<TweenPosition>();
        if (tween == null)
        {
            Debug.Log("--------- Tween position not attached");
            return;
        }
        tween.ResetToBeginning();
        tween.from = from;
        tween.to = to;
        tween.duration = duration;
        nextTo = to;

        tween.PlayForward();        
    }

    /// <summary>
    /// Always tweens around z from zero rotation to degreeTo, whatever the current angle.
    /// </summary>
    public void RotateTo(float degreeTo, float duration)
    {
        TweenRotation tween = GetComponent<TweenRotation>();
        tween.from = new Vector3(0, 0, 0);
        tween.to = new Vector3(0, 0, degreeTo);
        tween.duration = duration;
        tween.PlayForward();
    }

    public void RotateTo(float degreeTo)
    {
        RotateTo(degreeTo, 0.4f);
    }

    public void TranslateDone()
    {
        TweenPosition tween = GetComponent<TweenPosition>();
        tween.ResetToBeginning();
        transform.localPosition = new Vector3(nextTo.x, nextTo.y, 0);
    }
    public void RotateDone()
    {
    }
    public void ScaleDone()
    {
        TweenScale tween = GetComponent<TweenScale>();
        tween.ResetToBeginning();
        transform.localScale = new Vector3(nextScale, nextScale, nextScale);
    }
    /// <summary>
    /// Applies only when a UI2DSprite is present, and sets its color to white with the stored
    /// alpha.
    /// </summary>
    public void AlphaDone()
    {
        UI2DSprite script = GetComponent<UI2DSprite>();
        if (script != null)
        {
            TweenAlpha tween = GetComponent<TweenAlpha>();
            tween.ResetToBeginning();
            script.color = new Color(1, 1, 1, nextAlpha);
        }
    }
}
