/*
 * Shows a series of guide pages, each a prefab loaded by name from Resources, one at a time, with
 * a row of indicator dots marking the current page. Callers add page names with AddGuide, and may
 * set the dot row's y, before Start runs: Start lays out the dots once from the current count and
 * loads page 0 after a 0.1 second delay. Pages change through the next and prev buttons or a quick
 * horizontal swipe, detected from touches and mouse buttons in Update. Each change destroys the
 * previous page object before creating the new one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelGuide : MonoBehaviour {
    
    private int mGuideIndex;
    private List<string> mLstPrefabName = new List<string>();

    public GameObject mGoSpriteIndicator;
    /// <summary>
    /// -99 marks the position as unset; Start replaces it with 640 / 2 - 30 = 290 unless
    /// SetYIndicatorDot was called earlier.
    /// </summary>
    private float mYIndicator = -99;
    private List<GameObject> mLstGoDot = new List<GameObject>();
    private GameObject mGoGuide;

    /// <summary>
    /// Press state for swipe detection: where the press began, how long it has lasted (advanced in
    /// Update), and whether a press is active.
    /// </summary>
    private Vector2 mPointDown = Vector2.zero;
    private float mTimeDown;
    private bool mOnDown = false;
	// Use this for initialization
	void Start () {

        if (mYIndicator == -99)
        {
            float screenHeight = 640;
            mYIndicator = screenHeight / 2 - 30;
        }
        Layout();
        StartCoroutine(Xxx());

	}

    IEnumerator Xxx()
    {
        yield return new WaitForSeconds(0.1f);
        LoadGuide(0);
    }

    public void ButtonCloseClick()
    {
        GameObject.Destroy(gameObject);
    }
	 
    public void AddGuide(string prefabName)
    {
        mLstPrefabName.Add(prefabName);
        
    }

    public void SetYIndicatorDot(float y)
    {
        mYIndicator = y;
    }

    private void Layout()
    {
        int n = mLstPrefabName.Count;
        
        // With zero or one page the indicator is hidden and no dots are created.
        if (n <= 1)
        {
            mGoSpriteIndicator.SetActive(false);
            return;
        }
        float height = 20;
        float padding = 40;
        // Dots are 20 wide and 40 apart, centred on 0. For 3 pages widthMain = 20 + 2 * 40 = 100
        // and startX = -50 + 10 = -40, so the dots sit at -40, 0 and 40 on a background 140 by 50.
        float widthMain = height + (n - 1) * padding;
        float startX = (-widthMain/2) + height / 2;
        GameObject goPrefabDot = (GameObject)Resources.Load("IndicatorDot", typeof(GameObject));
        for (int i = 0; i < n; i++)
        {
            GameObject goDot = NGUITools.AddChild (mGoSpriteIndicator, goPrefabDot);
            goDot.transform.localPosition = new Vector2(startX, 0);
            startX += padding;
            mLstGoDot.Add(goDot);
        }
        UISprite spriteIndicator = mGoSpriteIndicator.GetComponent<UISprite>();
        spriteIndicator.width = (int)widthMain + 40;
        spriteIndicator.height = (int)height + 30;
        mGoSpriteIndicator.transform.localPosition = new Vector2(0, mYIndicator);
    }

    private void LoadGuide(int index)
    {
        if (mGoGuide != null)
        {
            GameObject.Destroy(mGoGuide);
        }
        // The index is used on the list directly, so callers keep it within 0 to Count - 1.
        if (mLstPrefabName.Count == 0)
        {
            return;
        }
        mGuideIndex = index;

        int i = 0;
        // Dots are matched to pages by position; with a single page the dot list is empty and this
        // loop does nothing.
        foreach (var go in mLstGoDot)
        {
            IndicatorDot dot = go.GetComponent<IndicatorDot>();
            if (i == mGuideIndex)
            {
                dot.SetOn();
            }
            else
            {
                dot.SetOff();
            }
            i++;
        }

        string prefabName = mLstPrefabName[mGuideIndex];
		GameObject goTemp = (GameObject)Resources.Load(prefabName, typeof(GameObject)); 
        mGoGuide = NGUITools.AddChild(gameObject, goTemp);
    }

    private void TouchUp(Vector2 pos)
    {
        if (!mOnDown)
        {
            return;
        }
        mOnDown = false;
        float xDown = pos.x - mPointDown.x;
        float screenWidth = Screen.width;
        // A swipe counts only if the horizontal travel exceeds a tenth of the screen width and the
        // press lasted under 0.3 s; on a screen 1080 wide that means more than 108 pixels. A
        // rightward swipe goes back and a leftward one goes forward, and neither wraps at the
        // ends.
        if (Mathf.Abs(xDown) > screenWidth / 10 && mTimeDown < 0.3f)
        {
            if (xDown > 0)//Prev
            {
                int prevIndex = mGuideIndex - 1;
                if (prevIndex >= 0)
                {
                    LoadGuide(prevIndex);
                }
            }
            else
            {
                int nextIndex = mGuideIndex + 1;
                if (nextIndex < mLstPrefabName.Count)
                {
                    LoadGuide(nextIndex);
                }
            }
        }
    }
    private void TouchDown(Vector2 pos)
    {
        mOnDown = true;
        mTimeDown = 0;
        mPointDown = pos;

    }
    private void TouchMove(Vector2 pos)
    {
    }
    // Update is called once per frame
    void Update()
    {
        // Touch and mouse input both drive the same press state.
        ProcessTouch();
        ProcessMouse();

        if (mOnDown)
        {
            mTimeDown += Time.deltaTime;
        }
    }

    public void OnclickNext()
    {
        int nextIndex = mGuideIndex + 1;
        if (nextIndex < mLstPrefabName.Count)
        {
            LoadGuide(nextIndex);
        }
    }

    public void OnclickPrev()
    {
        int prevIndex = mGuideIndex - 1;
        if (prevIndex >= 0)
        {
            LoadGuide(prevIndex);
        }
    }


    private void ProcessTouch()
    {
        int n = Input.touchCount;
        for (int i = 0; i < n; i++)
        {
            Touch touch = Input.GetTouch(i);
            Debug.Log(touch.phase.ToString());
            if (touch.phase == TouchPhase.Began)
            {
                TouchDown(touch.position);
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                TouchMove(touch.position);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                TouchUp(touch.position);
            }
        }
    }
    private void ProcessMouse()
    {
        // Checks the three standard mouse buttons; a button released this frame ends the press.
        for (int i = 0; i < 3; i++)
        {
            // A release in this frame takes precedence over a press or hold of the same button.
            if (!Input.GetMouseButtonUp(i))
            {
                if (Input.GetMouseButtonDown(i))
                {
                    TouchDown(Input.mousePosition);

                }
                else if (Input.GetMouseButton(i))
                {
                    TouchMove(Input.mousePosition);
                }
            }
            else
            {
                TouchUp(Input.mousePosition);
            }
        }
    }
}
