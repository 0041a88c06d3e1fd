/*
 * Shows the help pages for the current game as a sequence of images in bgr, with next and preview
 * arrows stepping through them. The counter indexHistory starts at 1, and every button press
 * rereads currentGameCode from BemContext. "baucua" pages through bc_help1 to 3, while "xocdia"
 * pages through xd_help_1 to 4. On the first and last page the matching arrow takes its hover
 * sprite. Start sizes bgr to the screen width and shows the first page, and CloseMessageBox tears
 * the panel down and fires the optional close callback.
 */
using System;
using UnityEngine;

public class PanelGameHelpHistoryXocdia : MonoBehaviour
{
	/// <summary>
	/// Invoked by CloseMessageBox after Destroy when it is not null.
	/// </summary>
	private EventDelegate mBoxCloseCallback;

    /// <summary>
    /// The two arrow objects and the page background. Their UISprite names are rewritten on every
    /// page change.
    /// </summary>
    public GameObject next;
    public GameObject preview;
    public GameObject bgr;

    //index history hien tai
    private int indexHistory = 1;

    /// <summary>
    /// Page sprite names for both games, plus the normal and hover arrow sprites.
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
        // The background width is derived from a 640 unit height and the camera aspect. For
        // example, at an aspect of 2.0 bgr becomes 1280 wide.
        float widthRate = 640 * UICamera.mainCamera.aspect;
        UISprite bgrSprite = bgr.GetComponent<UISprite>();
        bgrSprite.width = (int)widthRate;

        // Any code other than "baucua" falls through to the first xocdia page.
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
        // Destroy is deferred to the end of the frame, so the callback after it still executes.
        Destroy(gameObject);
        
        if (mBoxCloseCallback != null) 
            mBoxCloseCallback.Execute();
    }
    
    /**
     * next sang history
     */
    public void NextHistory()
    {
        // The baucua branch only increments inside a matched case, so pressing next on page 3
        // changes nothing.
        if (BemContext.GetInstance().currentGameCode.Equals("baucua"))
        {
            if (indexHistory == 1)
            {
                // Page 2 has pages on both sides, so both arrows use their normal sprites.
                bgr.GetComponent<UISprite>().spriteName = spriteName2;
                
                //preview
                preview.GetComponent<UISprite>().spriteName = previewSprite;

                //next
                next.GetComponent<UISprite>().spriteName = nextSprite;

                indexHistory++;
            }
            else if (indexHistory == 2)
            {
                // Page 3 ends the baucua set, so the next arrow switches to hover.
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
            // Xocdia increments first and then picks the sprites for the new index. For example,
            // from page 3 the index becomes 4 and shows xd_help_4 with the next arrow in hover.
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
                // The last xocdia page marks the next arrow as at the end.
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
        // The baucua steps back decrement only after the sprites for the earlier page are set. On
        // page 1 the call does nothing.
        if (BemContext.GetInstance().currentGameCode.Equals("baucua"))
        {
            if (indexHistory == 1)
            {
                
            }
            else if (indexHistory == 2)
            {
                // Back on page 1, the preview arrow goes to hover because there is no earlier
                // page.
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
            // Xocdia decrements before matching, so each branch shows the page being returned to.
            // For example, from page 3 the index becomes 2 and xd_help_2 is shown with both arrows
            // normal.
            indexHistory--;
            if (indexHistory == 1)
            {
                // The first page puts the preview arrow in hover and the next arrow back to
                // normal.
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
