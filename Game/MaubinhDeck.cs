/*
 * Lays out face-down card rows for the players at the 12h, 3h and 9h seats, reveals them one row
 * or all at once, and shows a per-seat arrange-done sprite. InitCardView works out three row
 * origins from the seat's avatar point, creates that seat's sprite once, and rebuilds 13 card
 * objects into the seat's list: the 3-card row first, then two 5-card rows. Both ShowCard
 * overloads depend on that order, indexing slots 0–2, 3–7 and 8–12, and do nothing unless the list
 * holds exactly 13 cards. Each reveal restarts depths at DEPTH_START, so newly flipped cards draw
 * above the dimmed earlier ones. Reset destroys the cards but only hides the sprites, so later
 * InitCardView calls reuse them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaubinhDeck : GambDeck
{
    private static readonly float CARD_WIDTH = 57.85f;
    private static readonly float CARD_HEIGHT = 75.399994f;
    /// <summary>
    /// 52.065 equals 0.9 × CARD_WIDTH and is the horizontal step between neighbouring cards in a
    /// row; CARD_OFFSET_Y equals half of CARD_HEIGHT and is the vertical step between rows.
    /// </summary>
    private static readonly float CARD_OFFSET_X = 52.065f;
    private static readonly float CARD_OFFSET_Y = 37.699997f;
    /// <summary>
    /// Cards get consecutive depths counting up from this value, so a seat's 13 cards take 30 to
    /// 42.
    /// </summary>
    private static readonly int DEPTH_START = 30;

    /// <summary>
    /// Each seat has one sprite, created by InitCardView the first time that seat is laid out and
    /// found again through GetSpriteDone; it stays null for a seat that was never initialised.
    /// </summary>
    private GameObject mGoSpriteDone3h;
    private GameObject mGoSpriteDone12h;
    private GameObject mGoSpriteDone9h;
    public GameObject mGoBackground;

    /// <summary>
    /// Once InitCardView has run, each list holds 13 cards: indices 0–2 are the 3-card row, 3–7 the
    /// middle row and 8–12 the bottom row.
    /// </summary>
    private List<GameObject> lstGoCard3h = new List<GameObject>();
    private List<GameObject> lstGoCard12h = new List<GameObject>();
    private List<GameObject> lstGoCard9h = new List<GameObject>();


    public MaubinhDeck()
        : base()
    {
    }

    public void Start()
    {
        base.GetComponent<UIPanel>().depth = 1;
    }

    public Vector2 TestGetAvtPos(int clientPos)
    {
        // w is the 640-unit vertical extent and h the horizontal one, scaled by the aspect ratio.
        // With aspect 1.5, h is 960, so 3h returns (380, 0) and 12h returns (0, 220); any other
        // seat returns the origin.
        float w = 640;
        float h = 640f * UICamera.mainCamera.aspect;

        switch (clientPos)
        {
            case BemConstants.GAME_POS_12H:
                return new Vector2(0, w / 2f - 100);

            case BemConstants.GAME_POS_3H:
                return new Vector2(h / 2f - 100, 0);

            case BemConstants.GAME_POS_9H:
                return new Vector2(-h / 2f + 100, 0);
        }

        return new Vector2(0, 0);
    }

    public void InitCardView(int clientPos)
    {
        Vector2 avatarPoint = GetAvatarScreenPointFromClientPos(clientPos);
        float cellW = 161.98f;
        float cellH = 266.11f;

        float cardWH = 150.8f;

        float x0 = 0;
        float x1 = 0;
        float x2 = 0;
        float yTemp = 0;
        float y2 = 0;
        float y1 = 0;
        float y0 = 0;

        List<GameObject> lstCardUI = null;

        // Any seat other than the three handled here leaves the deck unchanged.
        if (clientPos != BemConstants.GAME_POS_9H && clientPos != BemConstants.GAME_POS_3H && clientPos != BemConstants.GAME_POS_12H)
        {
            return;
        }

        switch (clientPos)
        {
            case BemConstants.GAME_POS_12H:
                // x0 and x1 start half a cell left of the avatar, and the 3-card row starts half a
                // card-block left of it; each row then gets the 28.925 inset.
                x0 = avatarPoint.x - cellW / 2f + 28.925f;
                x1 = x0;
                x2 = avatarPoint.x - cardWH / 2f + 28.925f;
                // Top sets yTemp and places the 3-card row at that height, with the two 5-card
                // rows stepping down from it.
                yTemp = avatarPoint.y;
                y2 = yTemp;
                y1 = yTemp - CARD_OFFSET_Y;
                y0 = y1 - CARD_OFFSET_Y;
                lstCardUI = lstGoCard12h; 
                break;

            case BemConstants.GAME_POS_3H:
                // For 3h the rows start two cells (323.96) left of the avatar, so the block sits
                // inward from a right-side seat. The 3-card row is indented by (323.96 − 150.8) /
                // 2 = 86.58 to centre it over the 5-card rows.
                x0 = avatarPoint.x - cellW * 2 + 28.925f;
                x1 = x0;
                x2 = x0 + (cellW * 2 - cardWH) / 2f;
                // The top row sits cardWH / 2 − CARD_OFFSET_Y = 37.7 above the avatar point, and
                // each lower row sits another 37.7 below the one above it.
                y2 = avatarPoint.y + cardWH / 2f - CARD_OFFSET_Y;
                y1 = y2 - CARD_OFFSET_Y;
                y0 = y1 - CARD_OFFSET_Y;
                lstCardUI = lstGoCard3h; 
                break;

            case BemConstants.GAME_POS_9H:
                // For 9h the rows start just right of the avatar, so the block extends inward from
                // a left-side seat.
                x0 = avatarPoint.x + 28.925f;
                x1 = x0;
                x2 = x0 + (cellW * 2 - cardWH) / 2f;
                y2 = avatarPoint.y + cardWH / 2f - CARD_OFFSET_Y;
                y1 = y2 - CARD_OFFSET_Y;
                y0 = y1 - CARD_OFFSET_Y;
                lstCardUI = lstGoCard9h; 
                break;
        }


        // The sprite is created only when this seat has none, so repeated InitCardView calls reuse
        // one sprite per seat.
        GameObject goSpriteDone = GetSpriteDone(clientPos);
        if (goSpriteDone == null)
        {
            // x0 − 28.925 removes the card inset. The sprite is then moved half a cell right and
            // half a cell height down from that point. Its y comes from yTemp, which only the 12h
            // case sets.
            Vector2 spritePos = new Vector2(x0 - 28.925f, yTemp + CARD_OFFSET_Y);

            UnityEngine.Object obj = Resources.Load("MbArrangeDone", typeof(UnityEngine.Object));
            goSpriteDone = NGUITools.AddChild(base.gameObject, obj as GameObject);
            UISprite spriteSpr = goSpriteDone.GetComponent<UISprite>();
            float w = spriteSpr.width;
            float h = spriteSpr.height; 
            Vector2 pos = spritePos + new Vector2(cellW, -cellH) / 2f;
            goSpriteDone.transform.localPosition = pos;
            goSpriteDone.name = "SpriteDone_" + clientPos;
            // The sprite stays hidden until SetArrangeDone shows it.
            goSpriteDone.SetActive(false);
            if (clientPos == BemConstants.GAME_POS_3H)
            {
                mGoSpriteDone3h = goSpriteDone;
            }
            else if (clientPos == BemConstants.GAME_POS_12H)
            {
                mGoSpriteDone12h = goSpriteDone;
            }
            else if (clientPos == BemConstants.GAME_POS_9H)
            {
                mGoSpriteDone9h = goSpriteDone;
            }
        }

        // The seat's previous cards are destroyed and the list is emptied, so re-initialising a
        // seat does not stack a second set of 13.
        if (lstCardUI.Count > 0)
        {
            foreach (var item in lstCardUI)
            {
                UnityEngine.Object.Destroy(item);
            }
            lstCardUI.Clear();
        }


        // One depth counter runs through all three loops, giving the 3-card row 30–32, the middle
        // row 33–37 and the bottom row 38–42.
        int depth = DEPTH_START;
        UnityEngine.Object objCard = Resources.Load("Card", typeof(UnityEngine.Object));

        #region chi1
        float posX;
        float posY;
        // Each card appears at the row start and slides to slot i × CARD_OFFSET_X. For example,
        // the third card (i = 2) ends 104.13 to the right. This row is what ShowCard flips for chi
        // 3.
        for (int i = 0; i <= 2; i++)
        {
            GameObject subCardObj = NGUITools.AddChild(base.gameObject, objCard as GameObject);
            CardScript subCard = subCardObj.GetComponent<CardScript>();

            subCard.SetScale(0.65f);
            subCard.SetPostion(new Vector2(x2, y2));
            subCard.MoveTo(new Vector2(x2 + i * CARD_OFFSET_X, y2));

            // An id of −1 marks the card as face-down. ShowCard dims only cards whose id is 0 or
            // more, so unrevealed cards are never dimmed.
            subCard.SetCardId(-1);
            subCard.SetDepth(depth++);
            lstCardUI.Add(subCardObj);

        }
        #endregion

        #region chi 2
        // These become list indices 3–7, the row that ShowCard flips for chi 2.
        for (int i = 0; i <= 4; i++)
        {
            GameObject subCardObj = NGUITools.AddChild(base.gameObject, objCard as GameObject);
            CardScript subCard = subCardObj.GetComponent<CardScript>();

            subCard.SetScale(0.65f);
            subCard.SetPostion(new Vector2(x1, y1));
            posX = x1 + i * CARD_OFFSET_X;
            posY = y1;
            subCard.MoveTo(new Vector2(posX, posY));

            subCard.SetCardId(-1);
            subCard.SetDepth(depth++);
            lstCardUI.Add(subCardObj);
        }
        #endregion

        #region chi 3
        // These become list indices 8–12, the row that ShowCard flips for chi 1.
        for (int i = 0; i <= 4; i++)
        {
            GameObject subCardObj = NGUITools.AddChild(base.gameObject, objCard as GameObject);
            CardScript subCard = subCardObj.GetComponent<CardScript>();

            subCard.SetScale(0.65f);
            subCard.SetPostion(new Vector2(x0, y0));
            posX = x0 + i * CARD_OFFSET_X;
            posY = y0;
            subCard.MoveTo(new Vector2(posX, posY));

            subCard.SetCardId(-1);
            subCard.SetDepth(depth++);
            lstCardUI.Add(subCardObj);
        }
        #endregion
    }

    public void ShowDimBackground(bool show)
    {
        mGoBackground.SetActive(show);
    }

   


    /// <summary>
    /// Returns null for an unknown seat, or for a seat whose sprite InitCardView has not created
    /// yet.
    /// </summary>
    private GameObject GetSpriteDone(int clientPos)
    {
        GameObject goDone = null;

        if (clientPos == BemConstants.GAME_POS_12H)
        {
            goDone = mGoSpriteDone12h;
        }
        else if (clientPos == BemConstants.GAME_POS_9H)
        {
            goDone = mGoSpriteDone9h;
        }
        else if (clientPos == BemConstants.GAME_POS_3H)
        {
            goDone = mGoSpriteDone3h;
        }

        Debug.Log("-------- Get sprite done for client pos: " + clientPos + "  - is null: " + (goDone == null));

        return goDone;
    }

    public void SetArrangeDone(int clientPos, bool finished)
    {
        GameObject goDone = GetSpriteDone(clientPos);
        // If no sprite exists for the seat, nothing happens. When the seat is finished, the sprite
        // is shown and plays a scale tween through iTweenHelper.
        if (goDone != null)
        {
            goDone.SetActive(finished);
            if (finished)
            {
                iTweenHelper.MakeScale(goDone, 2f, 1f, 0.3f, iTween.EaseType.linear);
            }
        }
    }

    public void Reset()
    {
        // The sprite objects are kept and only hidden, so the next InitCardView reuses them
        // instead of loading new ones.
        if (mGoSpriteDone3h != null) { mGoSpriteDone3h.SetActive(false); }
        if (mGoSpriteDone9h != null) { mGoSpriteDone9h.SetActive(false); }
        if (mGoSpriteDone12h != null) { mGoSpriteDone12h.SetActive(false); }

        foreach (var item in lstGoCard12h)
        {
            Destroy(item);
        }

        foreach (var item in lstGoCard3h)
        {
            Destroy(item);
        }

        foreach (var item in lstGoCard9h)
        {
            Destroy(item);
        }

        // The lists are cleared here because Destroy does not remove entries from them.
        // InitCardView must run again before ShowCard works for these seats.
        lstGoCard3h.Clear();
        lstGoCard9h.Clear();
        lstGoCard12h.Clear();
    }

    public void ClearBlackLayoutForCards()
    {
        // Removes all dimming and restores depths 30–42 in list order for each seat separately.
        int depth = DEPTH_START;
        foreach (var item in lstGoCard12h)
        {
            CardScript cardScript = item.GetComponent<CardScript>();
            cardScript.ShowBlackOverlay(false);
            cardScript.SetDepth(depth++);
        }

        depth = DEPTH_START;
        foreach (var item in lstGoCard3h)
        {
            CardScript cardScript = item.GetComponent<CardScript>();
            cardScript.ShowBlackOverlay(false);
            cardScript.SetDepth(depth++);
        }

        depth = DEPTH_START;
        foreach (var item in lstGoCard9h)
        {
            CardScript cardScript = item.GetComponent<CardScript>();
            cardScript.ShowBlackOverlay(false);
            cardScript.SetDepth(depth++);
        }
    }

    /// <summary>
    /// Hides the seat's done sprite and dims every card already revealed, resetting depths to
    /// 30–42. It then flips one row, giving those cards depths from 43 up so they draw on top. For
    /// example, chi 2 with five ids puts arrCardId[0..4] on indices 3–7 at depths 43–47. If the id
    /// list is too short, only the dimming happens.
    /// </summary>
    public void ShowCard(List<int> arrCardId, int chi, int clientPos)
    {
        GameObject goDone = GetSpriteDone(clientPos);
        if (goDone != null)
        {
            goDone.SetActive(false);
        }


        List<GameObject> lstCards = null;

        switch (clientPos)
        {
            case BemConstants.GAME_POS_12H:
                lstCards = lstGoCard12h;
                break;

            case BemConstants.GAME_POS_3H:
                lstCards = lstGoCard3h;
                break;

            case BemConstants.GAME_POS_9H:
                lstCards = lstGoCard9h;
                break;
        }

        // Seats that were never laid out, or whose cards were reset, have fewer than 13 entries
        // and are skipped.
        if (lstCards == null || lstCards.Count != 13)
        {
            return;
        }

        //black overlay
        int depth = DEPTH_START;
        foreach (var item in lstCards)
        {
            CardScript cardScript = item.GetComponent<CardScript>();
            if (cardScript.cardId >= 0)
            {
                cardScript.ShowBlackOverlay(true);
            }
            cardScript.SetDepth(depth++);
        }

        if (chi == 1 && arrCardId.Count >= 5) // chi 1
        {
            // Chi 1 maps to the bottom row, indices 8–12, so arrCardId[i − 8] reads ids 0–4.
            for (int i = 8; i <= 12; i++)
            {
                GameObject goCard = lstCards[i];
                CardScript cardScript = goCard.GetComponent<CardScript>();
                cardScript.FlipToCardId(arrCardId[i - 8]);
                cardScript.SetDepth(depth++);
            }
        }
        if (chi == 2 && arrCardId.Count >= 5) // chi 2
        {
            for (int i = 3; i <= 7; i++)
            {
                GameObject goCard = lstCards[i];
                CardScript cardScript = goCard.GetComponent<CardScript>();
                cardScript.FlipToCardId(arrCardId[i - 3]);
                cardScript.SetDepth(depth++);
            }
        }
        if (chi == 3 && arrCardId.Count >= 3) // chi 3
        {
            // Chi 3 maps to the 3-card row, indices 0–2, which line up directly with arrCardId.
            for (int i = 0; i <= 2; i++)
            {
                GameObject goCard = lstCards[i];
                CardScript cardScript = goCard.GetComponent<CardScript>();
                cardScript.FlipToCardId(arrCardId[i]);
                cardScript.SetDepth(depth++);
            }
        }
    }

    /// <summary>
    /// Flips all 13 cards in list order: arrCardId[0..2] go to the 3-card row, 3–7 to the middle
    /// row and 8–12 to the bottom row. The id count is not checked, so arrCardId must hold at least
    /// 13 ids.
    /// </summary>
    public void ShowCard(List<int> arrCardId, int clientPos)
    {
        GameObject goDone = GetSpriteDone(clientPos);
        if (goDone != null)
        {
            goDone.SetActive(false);
        }


        List<GameObject> lstCards = null;

        switch (clientPos)
        {
            case BemConstants.GAME_POS_12H:
                lstCards = lstGoCard12h;
                break;

            case BemConstants.GAME_POS_3H:
                lstCards = lstGoCard3h;
                break;

            case BemConstants.GAME_POS_9H:
                lstCards = lstGoCard9h;
                break;
        }

        if (lstCards == null || lstCards.Count != 13)
        {
            return;
        }

        //black overlay
        int depth = DEPTH_START;
        foreach (var item in lstCards)
        {
            CardScript cardScript = item.GetComponent<CardScript>();
            if (cardScript.cardId >= 0)
            {
                cardScript.ShowBlackOverlay(true);
            }
            cardScript.SetDepth(depth++);
        }

        // Flipped cards get depths 43–55, above the dimmed 30–42 range set just before.
        for (int i = 0; i <= 12; i++)
        {
            GameObject goCard = lstCards[i];
            CardScript cardScript = goCard.GetComponent<CardScript>();
            cardScript.FlipToCardId(arrCardId[i]);
            cardScript.SetDepth(depth++);
        }
    }
}
