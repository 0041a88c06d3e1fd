/*
 * Drives a paged help screen. The bgr sprite shows one help image at a time, and NextHistory and
 * PreviewHistory move the page counter forward or back, swapping the image and both arrow sprites
 * to match. Each call reads currentGameCode from BemContext to pick the page set: "baucua" uses
 * three bc_help pages, "xocdia" uses four xd_help pages, and any other code is ignored by both
 * buttons. Start must run first, since it stretches bgr to the screen width and shows page one.
 * CloseMessageBox destroys the panel and then runs the close callback if one is set.
 */
using System;
using UnityEngine;

public class PanelGameHelpHistoryBaucua : MonoBehaviour
{
	/// <summary>
	/// Optional callback that CloseMessageBox runs only when it is not null.
	/// </summary>
	private EventDelegate mBoxCloseCallback;

    /// <summary>
    /// Arrow button objects. Each one's UISprite switches between its normal and hover names, and
    /// the hover name marks that the current page sits at that end of the list.
    /// </summary>
    public GameObject next;
    public GameObject preview;
    public GameObject bgr;

    //index history hien tai
    private int indexHistory = 1;

    /// <summary>
    /// Sprite names for the baucua pages (bc_help1 to 3), the xocdia pages (xd_help_1 to 4), and
    /// the normal and hover variants of the two arrows.
    /// </summary>
    private string spriteName2     = "bc_help2";
    private string spriteName1     = "bc_help1";
    private string spriteName3     = "bc_help3";
    private string spriteXd1     = "xd_help_1";
    private string spriteXd2     = "xd_help_2";
    private string spriteXd3     = "xd_help_3";
    private string spriteXd4     = "xd_help_4";
    private string previewSprite_hover = "xd_help_preview_hover";
    private string previewSprite = "xd_help_preview";
    private string nextSprite_hover = "xd_help_next_hover";
    private string nextSprite = "xd_help_next";

	// Use this for initialization
	void Start ()
	{
        // The width comes from a 640 unit height times the camera aspect. For example, at 16:9
        // this gives about 1137.8, which is truncated to 1137 for bgr.
        float widthRate = 640 * UICamera.mainCamera.aspect;
        UISprite bgrSprite = bgr.GetComponent<UISprite>();
        bgrSprite.width = (int)widthRate;

        // Only "baucua" starts on bc_help1. Every other code, not just "xocdia", starts on
        // xd_help_1.
        if (BemContext.GetInstance().currentGameCode.Equals("baucua"))
        {
            bgr.GetComponent<UISprite>().spriteName = spriteName1;
        }
        else
        {
            bgr.GetComponent<UISprite>().spriteName = spriteXd1;
        }
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void CloseMessageBox()
	{
		
        indexHistory = 1;
        // Unity's Destroy takes effect at the end of the frame, so the callback below still runs
        // on this object.
        Destroy(gameObject);

		if (mBoxCloseCallback != null) 
			mBoxCloseCallback.Execute();
	}

    /**
     * next sang history
     */
    public void NextHistory()
    {
        // For baucua the index only changes inside a branch that applies a page. On page 3 the
        // call leaves everything as it is.
        if (BemContext.GetInstance().currentGameCode.Equals("baucua"))
        {
            if (indexHistory == 1)
            {
                // Going from page 1 to 2, the preview arrow leaves its hover state because there
                // is now an earlier page.
                bgr.GetComponent<UISprite>().spriteName = spriteName2;
                
                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite;

                //next
                next.GetComponent<UISprite>().spriteName = nextSprite;

                indexHistory++;
            }
            else if (indexHistory == 2)
            {
                // Moving onto page 3, the last baucua page, puts the next arrow in its hover state
                // to mark the end.
                bgr.GetComponent<UISprite>().spriteName = spriteName3;

                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite;
                
                //next
                next.GetComponent<UISprite>().spriteName = nextSprite_hover;

                indexHistory++;
            }
            else if (indexHistory == 3)
            {

            }
        }
        else if (BemContext.GetInstance().currentGameCode.Equals("xocdia"))
        {
            // For xocdia the index is incremented before the checks, so each branch tests the page
            // being moved to. For example, a press on page 1 makes it 2 and shows xd_help_2.
            indexHistory++;
            if (indexHistory == 2)
            {
                bgr.GetComponent<UISprite>().spriteName = spriteXd2;
                
                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite;

                //next
                next.GetComponent<UISprite>().spriteName = nextSprite;
            }
            else if (indexHistory == 3)
            {
                bgr.GetComponent<UISprite>().spriteName = spriteXd3;
                
                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite;

                //next
                next.GetComponent<UISprite>().spriteName = nextSprite;
            }
            else if (indexHistory == 4)
            {
                // Page 4 is the last xocdia page, so the next arrow takes its hover sprite.
                bgr.GetComponent<UISprite>().spriteName = spriteXd4;
                
                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite;

                //next
                next.GetComponent<UISprite>().spriteName = nextSprite_hover;
            }
        }
    }

    /**
     * preview history
     */
    public void PreviewHistory()
    {
        // Baucua only steps back from pages 2 to 4, and it decrements after setting the sprites.
        // On page 1 nothing changes.
        if (BemContext.GetInstance().currentGameCode.Equals("baucua"))
        {
            if (indexHistory == 1)
            {
                
            }
            else if (indexHistory == 2)
            {
                // Returning to page 1 puts the preview arrow in its hover state, since there is no
                // earlier page.
                bgr.GetComponent<UISprite>().spriteName = spriteName1;
                
                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite_hover;

                //next
                next.GetComponent<UISprite>().spriteName = nextSprite;

                indexHistory--;
            }
            else if (indexHistory == 3)
            {
                bgr.GetComponent<UISprite>().spriteName = spriteName2;

                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite;
                
                //next
                next.GetComponent<UISprite>().spriteName = nextSprite_hover;

                indexHistory--;
            }
            else if (indexHistory == 4) {
                bgr.GetComponent<UISprite>().spriteName = spriteName3;

                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite;
                
                //next
                next.GetComponent<UISprite>().spriteName = nextSprite_hover;

                indexHistory--;
            }
        }
        else if (BemContext.GetInstance().currentGameCode.Equals("xocdia"))
        {
            // As in NextHistory, xocdia decrements first, so each branch matches the page being
            // returned to. For example, from page 2 the index becomes 1 and xd_help_1 is shown
            // with the preview arrow in hover.
            indexHistory--;
            if (indexHistory == 1)
            {
                bgr.GetComponent<UISprite>().spriteName = spriteXd1;
                
                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite_hover;

                //next
                next.GetComponent<UISprite>().spriteName = nextSprite;
            }
            else if (indexHistory == 2)
            {
                bgr.GetComponent<UISprite>().spriteName = spriteXd2;
                
                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite;

                //next
                next.GetComponent<UISprite>().spriteName = nextSprite;
            }
            else if (indexHistory == 3)
            {
                bgr.GetComponent<UISprite>().spriteName = spriteXd3;
                
                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite;

                //next
                next.GetComponent<UISprite>().spriteName = nextSprite;
            }
            else if (indexHistory == 4)
            {
                bgr.GetComponent<UISprite>().spriteName = spriteXd4;
                
                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite;

                //next
                next.GetComponent<UISprite>().spriteName = nextSprite_hover;
            }
        }
    }
}
