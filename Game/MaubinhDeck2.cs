/*
 * Manages card layouts for four seats through one MauBinhPlayerCard helper per seat, all created
 * in Start. Each helper lays out a 3-card row and two 5-card rows of face-down cards from a
 * top-left point. While that player is still arranging, it swaps random cards between rows on a
 * timer, and it stops when it is told the player has finished. Public methods map a seat constant
 * to its helper, and any seat that matches no case falls back to the 6h helper. Update passes
 * frame time to every helper to drive the swapping. Reveals dim earlier-shown cards and raise
 * newly flipped ones above them by restarting depths at DEPTH_START.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MaubinhDeck2 : GambDeck
{
    private static readonly float CARD_WIDTH = 57.85f;
    private static readonly float CARD_HEIGHT = 75.399994f;
    private static readonly float CARD_OFFSET_X = 52.065f;
    private static readonly float CARD_OFFSET_Y = 37.699997f;

    private static readonly int DEPTH_START = 30;

    /// <summary>
    /// These helpers are null until Start runs. Update checks for null, but the other methods use
    /// the helpers directly.
    /// </summary>
    MauBinhPlayerCard mCard3h; 
    MauBinhPlayerCard mCard6h; 
    MauBinhPlayerCard mCard9h;
    MauBinhPlayerCard mCard12h;

    public GameObject mGoBackground;

    public MaubinhDeck2()
        : base()
    {
    }

    public void Start()
    {
        mCard3h = new MauBinhPlayerCard(base.gameObject);
        mCard6h = new MauBinhPlayerCard(base.gameObject);
        mCard9h = new MauBinhPlayerCard(base.gameObject);
        mCard12h = new MauBinhPlayerCard(base.gameObject);
    }



    public void SetArrangeDone(int clientPos, bool finished)
    {
        // If clientPos matches no case, this default makes the call act on the 6h helper.
        MauBinhPlayerCard card = mCard6h;

        switch (clientPos)
        {
            case BemConstants.GAME_POS_6H:
                card = mCard6h;
                break;

            case BemConstants.GAME_POS_9H:
                card = mCard9h;
                break;

            case BemConstants.GAME_POS_12H:
                card = mCard12h;
                break;

            case BemConstants.GAME_POS_3H:
                card = mCard3h; 
                break;
        }

        // A seat with no cards yet is laid out here first, so a status change can arrive before
        // any explicit InitCardView.
        if (!card.IsListCardInited())
        {
            InitCardView(clientPos);
        }
        // The sound plays before SetArrangeStatus checks for a change, so a repeated finished call
        // plays it again.
        if (finished)
            SoundMng.GetInstance().PlaySoundTing(); 
        
        card.SetArrangeStatus(finished);
    }

    public void ShowDimBackground(bool show)
    {
        if (mGoBackground != null)
        {
            mGoBackground.SetActive(show);
        }
    }

    public void FlipChiCard(int clientPos, int chi, List<int> arrCardId)
    {
        MauBinhPlayerCard card = mCard6h;

        switch (clientPos)
        {
            case BemConstants.GAME_POS_6H:
                card = mCard6h;
                break;

            case BemConstants.GAME_POS_9H:
                card = mCard9h;
                break;

            case BemConstants.GAME_POS_12H:
                card = mCard12h;
                break;

            case BemConstants.GAME_POS_3H:
                card = mCard3h; 
                break;
        }

        // Chi 1 is the bottom 5-card row, chi 2 the middle row and chi 3 the 3-card row. FlipChi
        // ignores id lists whose length does not match that row.
        card.FlipChi(chi, arrCardId);
    }

    public void ShowAllCard(int clientPos, List<int> arrCardId)
    {
        MauBinhPlayerCard card = mCard6h;

        switch (clientPos)
        {
            case BemConstants.GAME_POS_6H:
                card = mCard6h;
                break;

            case BemConstants.GAME_POS_9H:
                card = mCard9h;
                break;

            case BemConstants.GAME_POS_12H:
                card = mCard12h;
                break;

            case BemConstants.GAME_POS_3H:
                card = mCard3h; 
                break;
        }

        card.ShowAllCard(arrCardId);
    }

    public void InitCardView(int clientPos)
    {
        // Works out each seat's top-left point for Init13Card, using cellH (266.11) as the block
        // width. 12h and 6h shift left by half of it (133.055) to centre the block on the avatar.
        // 3h shifts a full width left so the block ends at the avatar. 9h starts at the avatar.
        // The y offsets raise the block by half a card (75.4), or by a full card (150.8) for 6h;
        // 12h keeps the avatar's y. Any other seat is ignored.
        Vector2 avatarPoint = GetAvatarScreenPointFromClientPos(clientPos); 
        float cellH = 266.11f;  
        float cardWH = 150.79999f;
         
        switch (clientPos)
        {
            case BemConstants.GAME_POS_9H:
                float xLeft = avatarPoint.x;
                float yLeft = avatarPoint.y + cardWH / 2f;
                mCard9h.Init13Card( new Vector2(xLeft, yLeft));
                break;

            case BemConstants.GAME_POS_12H:
                float xTop = avatarPoint.x - cellH / 2f; 
                float yTop = avatarPoint.y;
                mCard12h.Init13Card(new Vector2(xTop, yTop));
                break;

            case BemConstants.GAME_POS_3H:
                float xRight = avatarPoint.x - cellH; 
                float yRight = avatarPoint.y + cardWH / 2f;
                mCard3h.Init13Card(new Vector2(xRight, yRight));
                break;

            case BemConstants.GAME_POS_6H:
                float xBot = avatarPoint.x - cellH / 2f; 
                float yBot = avatarPoint.y + cardWH;
                mCard6h.Init13Card(new Vector2(xBot, yBot));
                break;
        }
    }

    public void ClearBlackLayoutCards()
    {
        // Restores every seat to undimmed cards at depths 30–42.
        mCard3h.ClearBlackLayoutForCards();
        mCard6h.ClearBlackLayoutForCards();
        mCard9h.ClearBlackLayoutForCards();
        mCard12h.ClearBlackLayoutForCards();
    }

    public void Reset()
    {
        Debug.Log("------------- Maubinh Deck2:  Call reset");
        // ClearCard also destroys each seat's done sprite; Init13Card creates a new one.
        mCard3h.ClearCard();
        mCard6h.ClearCard(); 
        mCard9h.ClearCard();
        mCard12h.ClearCard();
    }

    public void ClearCard(int clientPos)
    {
        if (clientPos == BemConstants.GAME_POS_3H)
        {
            mCard3h.ClearCard();
        }
        else if (clientPos == BemConstants.GAME_POS_6H)
        {
            mCard6h.ClearCard();
        }
        else if (clientPos == BemConstants.GAME_POS_9H)
        {
            mCard9h.ClearCard(); 
        }
        else if (clientPos == BemConstants.GAME_POS_12H)
        {
            mCard12h.ClearCard();
        }
    }

    public void Update()
    {
        // Frame time drives each helper's swap timer; helpers not yet created by Start are
        // skipped.
        float dt = Time.deltaTime;

        if(mCard3h != null) mCard3h.UpdateListCard(dt);
        if(mCard6h != null) mCard6h.UpdateListCard(dt);
        if(mCard9h != null) mCard9h.UpdateListCard(dt);
        if(mCard12h != null) mCard12h.UpdateListCard(dt);
    }

    /// <summary>
    /// Create card at all player client pos - control by player self
    /// </summary>
    public class MauBinhPlayerCard
    {
        /// <summary>
        /// Parent object for every card and sprite this helper creates.
        /// </summary>
        GameObject mGoParent;
        GameObject mGoSpriteDoneArrange;  

        /// <summary>
        /// lstCardChi1 is the bottom 5-card row, lstCardChi2 the middle row and lstCardChi3 the
        /// 3-card row. A swap exchanges list entries in place, so a card's row and slot depend on
        /// its list position, not its creation order.
        /// </summary>
        List<GameObject> lstCardChi1 = new List<GameObject>();
        List<GameObject> lstCardChi2 = new List<GameObject>();
        List<GameObject> lstCardChi3 = new List<GameObject>();

        Vector2 mPointTopLeft = Vector2.zero;

        /// <summary>
        /// Holds the three row lists by reference in the order chi 1, 2, 3, so index-based loops
        /// and the swap act on the same lists. Loops that run from Count − 1 down to 0 visit the
        /// 3-card row first, which matches the top-to-bottom depth order.
        /// </summary>
        ArrayList lstChi;

        /// <summary>
        /// mOnSwapCard is true while the player is arranging. countTimeSwapCard gathers elapsed
        /// time until it passes timeNextSwap, and mCountSwap counts the swaps done, which slows
        /// later swaps.
        /// </summary>
        public bool mOnSwapCard; 
        float countTimeSwapCard = 0;
        int mCountSwap;
        float timeNextSwap;

        public MauBinhPlayerCard(GameObject goParent)
        {
            mGoParent = goParent;
            lstChi = new ArrayList();
            lstChi.Add(lstCardChi1);
            lstChi.Add(lstCardChi2);
            lstChi.Add(lstCardChi3);
        }

        public bool IsListCardInited()
        {
            // Only the chi 1 list is checked. It is empty before Init13Card and after ClearCard.
            return lstCardChi1.Count != 0;
        }

        public void ClearCard()
        {
            foreach (List<GameObject> lst in lstChi)
            {
                foreach (var item in lst)
                {
                    Destroy(item);
                }
                lst.Clear();
            }
            // The field keeps its reference after this call, so a later Init13Card replaces it
            // with a newly created sprite.
            Destroy(mGoSpriteDoneArrange);
        }

        public void ResetDepthForAllCard()
        {
            // Depths follow the current list order: the 3-card row gets 30–32, the middle row
            // 33–37 and the bottom row 38–42.
            int depth = DEPTH_START;
            foreach (var item in lstCardChi3)
            {
                CardScript cardScript = item.GetComponent<CardScript>();
                cardScript.SetDepth(depth++);
            }
            foreach (var item in lstCardChi2)
            {
                CardScript cardScript = item.GetComponent<CardScript>();
                cardScript.SetDepth(depth++);
            }
            foreach (var item in lstCardChi1)
            {
                CardScript cardScript = item.GetComponent<CardScript>();
                cardScript.SetDepth(depth++);
            }
        }

        public void SetArrangeStatus(bool finish)
        {
            // mOnSwapCard is the inverse of finish, so a call that repeats the current state
            // returns here and does not restart the timer or the tween. Passing false resumes
            // swapping with the timer reset and hides the sprite.
            if (mOnSwapCard == !finish)
            {
                return;
            }
            mOnSwapCard = !finish;
            countTimeSwapCard = 0;

            if (mGoSpriteDoneArrange != null)
            {
                mGoSpriteDoneArrange.SetActive(finish);
                if (finish)
                {
                    iTweenHelper.MakeScale(mGoSpriteDoneArrange, 2f, 1f, 0.3f, iTween.EaseType.linear);
                }
            }
        }

        public void Init13Card(Vector2 pointTopLeft)
        {
            // Existing cards and the sprite are destroyed first, so calling this again rebuilds
            // rather than adds.
            if (lstCardChi1.Count > 0) { ClearCard(); }

            mPointTopLeft = pointTopLeft; 
            // Swapping starts at once, with the first swap after 5 seconds and the swap count
            // reset.
            mOnSwapCard = true;
            mCountSwap = 0;

            timeNextSwap = 5;

            int depth = DEPTH_START;

            float cellW = 161.98f;  
            float cellH = 266.11f;  
            float cardWH = 150.79999f; 

            // (cellH − cellW) / 2 is 52.065, one card step, so the 3-card row is indented one slot
            // to centre it over the 5-card rows. It starts 80.99 right of the top-left point and
            // 37.7 below it.
            float x2 = mPointTopLeft.x + (cellH - cellW) / 2f + 28.925f;
            float y2 = mPointTopLeft.y - CARD_OFFSET_Y;
            UnityEngine.Object objCard = Resources.Load("Card", typeof(UnityEngine.Object));
            for (int i = 0; i <= 2; i++)
            {
                GameObject subCardObj = NGUITools.AddChild(mGoParent, objCard as GameObject);
                CardScript subCard = subCardObj.GetComponent<CardScript>();

                subCard.SetScale(0.65f);
                subCard.SetPostion(new Vector2(x2, y2));
                // Each card appears at its row start and slides to slot i × CARD_OFFSET_X.
                subCard.MoveTo(new Vector2(x2 + i * CARD_OFFSET_X, y2));

                // An id of −1 marks a face-down card, which the reveal methods leave undimmed.
                subCard.SetCardId(-1);
                subCard.SetDepth(depth++);

                lstCardChi3.Add(subCardObj);
            }


            // The middle row starts at the plain 28.925 inset, one CARD_OFFSET_Y below the 3-card
            // row; the bottom row sits another 37.7 lower.
            float x1 = mPointTopLeft.x + 28.925f;
            float y1 = y2 - CARD_OFFSET_Y;
            for (int i = 0; i <= 4; i++)
            {
                GameObject subCardObj = NGUITools.AddChild(mGoParent, objCard as GameObject);
                CardScript subCard = subCardObj.GetComponent<CardScript>();

                subCard.SetScale(0.65f);
                subCard.SetPostion(new Vector2(x1, y1));
                subCard.MoveTo(new Vector2(x1 + i * CARD_OFFSET_X, y1));

                subCard.SetCardId(-1);
                subCard.SetDepth(depth++);

                lstCardChi2.Add(subCardObj);
            }


            float x0 = x1;
            float y0 = y1 - CARD_OFFSET_Y;
            for (int i = 0; i <= 4; i++)
            {
                GameObject subCardObj = NGUITools.AddChild(mGoParent, objCard as GameObject);
                CardScript subCard = subCardObj.GetComponent<CardScript>();

                subCard.SetScale(0.65f);
                subCard.SetPostion(new Vector2(x0, y0));
                subCard.MoveTo(new Vector2(x0 + i * CARD_OFFSET_X, y0));

                subCard.SetCardId(-1);
                subCard.SetDepth(depth++);
         
                lstCardChi1.Add(subCardObj);
            }


            UnityEngine.Object objDone = Resources.Load("MbArrangeDone", typeof(UnityEngine.Object));
            mGoSpriteDoneArrange = NGUITools.AddChild(mGoParent, objDone as GameObject);
            UISprite spriteSpr = mGoSpriteDoneArrange.GetComponent<UISprite>();
            float w = spriteSpr.width;
            float h = spriteSpr.height;
            // The sprite goes at the top-left point plus (133.055, −75.4). It stays hidden until
            // SetArrangeStatus(true).
            Vector2 pos = pointTopLeft + new Vector2(cellH, -cardWH) / 2f;
            mGoSpriteDoneArrange.transform.localPosition = pos;
            mGoSpriteDoneArrange.SetActive(false); 
        }

        public void FlipChi(int chiIdx, List<int> arrCardId)
        {
            // Any reveal hides the done sprite. FlipChi does not change mOnSwapCard, so swapping
            // continues unless the status was set to finished.
            if(mGoSpriteDoneArrange.activeSelf)
                mGoSpriteDoneArrange.SetActive(false);

            List<GameObject> lstCUI = null;

            switch (chiIdx)
            {
                case 1:
                    lstCUI = lstCardChi1;
                    break;

                case 2:
                    lstCUI = lstCardChi2;
                    break;

                case 3:
                    lstCUI = lstCardChi3;
                    break;
            }

            // The id count must equal the row size: 3 for chi 3, and 5 for chi 1 and chi 2. An
            // unknown chi index or a mismatched count changes nothing after the sprite is hidden.
            if (lstCUI == null || arrCardId.Count != lstCUI.Count)
            {
                return;
            }
 

            //black overlay
            int depth = DEPTH_START;
            // Cards already revealed are dimmed, and all 13 take depths 30–42 from the top row
            // down.
            for (int i = lstChi.Count - 1; i >= 0; i--)
            {
                List<GameObject> lst = (List<GameObject>)lstChi[i];
                foreach (var item in lst)
                {
                    CardScript cardScript = item.GetComponent<CardScript>();
                    if (cardScript.cardId >= 0)
                    {
                        cardScript.ShowBlackOverlay(true);
                    }
                    cardScript.SetDepth(depth++);
                }
            }


            // The flipped row gets depths from 43 up. For example, chi 3 with three ids sets
            // lstCardChi3[0..2] at depths 43–45, above the dimmed cards.
            for (int i = 0; i < arrCardId.Count; i++)
            {
                GameObject goCard = lstCUI[i];
                CardScript cardScript = goCard.GetComponent<CardScript>();
                cardScript.FlipToCardId(arrCardId[i]);
                cardScript.SetDepth(depth++);
            }
        }

        public void ShowAllCard(List<int> arrCardId)
        {
            if (mGoSpriteDoneArrange.activeSelf)
                mGoSpriteDoneArrange.SetActive(false);

            // Exactly 13 ids are required. arrCardId[0..2] go to the 3-card row, 3–7 to the middle
            // row and 8–12 to the bottom row, following the concatenation below.
            if (arrCardId.Count != 13)
            {
                return;
            }

            List<GameObject> lstCUI = new List<GameObject>(); 
            lstCUI.AddRange(lstCardChi3);
            lstCUI.AddRange(lstCardChi2);
            lstCUI.AddRange(lstCardChi1);
            

            // This count check rejects a helper whose rows have not all been built.
            if (lstCUI == null || lstCUI.Count != 13)
            {
                return;
            }

            int depth = DEPTH_START;
            foreach (var item in lstCUI)
            {
                CardScript cardScript = item.GetComponent<CardScript>();
                if (cardScript.cardId >= 0)
                {
                    cardScript.ShowBlackOverlay(true);
                }
                cardScript.SetDepth(depth++);
            }

            // Flipped cards get depths 43–55, above the dimmed 30–42 range.
            for (int i = 0; i <= 12; i++)
            {
                GameObject goCard = lstCUI[i];
                CardScript cardScript = goCard.GetComponent<CardScript>();
                cardScript.FlipToCardId(arrCardId[i]);
                cardScript.SetDepth(depth++);
            }
        }

        /// <summary>
        /// noi chung cho 3 chi
        /// </summary>
        public void ClearBlackLayoutForCards()
        {
            // Removes dimming from all three rows and restores depths 30–42 from the 3-card row
            // down.
            int depth = DEPTH_START;

            for (int i = lstChi.Count - 1; i >= 0; i--)
            {
                List<GameObject> lst = (List<GameObject>)lstChi[i];
                foreach (var item in lst)
                {
                    CardScript cardScript = item.GetComponent<CardScript>();
                    cardScript.ShowBlackOverlay(false);
                    cardScript.SetDepth(depth++);
                }
            }
        }

        private float RandomNextTimeSwapCard()
        {
            // mCountSwap is read before the caller increments it. The waits after swaps 1 to 6
            // come from GenRandomFloat(1, 2), and from swap 7 onward they come from
            // GenRandomFloat(2, 4).
            if(mCountSwap > 5) return RallatorUtil.GenRandomFloat(2, 4);
            return RallatorUtil.GenRandomFloat(1, 2);
        }

        public void UpdateListCard(float deltaTime)
        {
            // Swapping stops once the player is finished, or while any row is empty, such as after
            // ClearCard.
            if (!mOnSwapCard) { return; } 
            if (lstCardChi1.Count == 0 || lstCardChi2.Count == 0 || lstCardChi3.Count == 0) { return; }

            countTimeSwapCard += deltaTime;
            if (countTimeSwapCard > timeNextSwap)
            {
                countTimeSwapCard = 0;
                timeNextSwap = RandomNextTimeSwapCard();
                mCountSwap++;

                // The target row is the next row after the source, with 2 wrapping back to 0. This
                // means a swap never pairs a row with itself.
                int fromIdx = RallatorUtil.GetRandomInt(0, 2);
                int toIdx = fromIdx + 1;
                if(toIdx > 2) toIdx = 0; 

                List<GameObject> lstFrom = (List<GameObject>)lstChi[fromIdx];
                List<GameObject> lstTo = (List<GameObject>)lstChi[toIdx];

                int randomcardidxfrom = RallatorUtil.GetRandomInt(0, lstFrom.Count - 1);
                int randomcardidxto = RallatorUtil.GetRandomInt(0, lstTo.Count - 1);
                GameObject gofrom = lstFrom[randomcardidxfrom];
                GameObject goto1 = lstTo[randomcardidxto];

                // Removing one entry from each list and inserting the other card at the same index
                // keeps the row sizes at 3, 5 and 5.
                lstFrom.RemoveAt(randomcardidxfrom);
                lstTo.RemoveAt(randomcardidxto);

                lstFrom.Insert(randomcardidxfrom, goto1);
                lstTo.Insert(randomcardidxto, gofrom);

                // Depths are recomputed from the new list order, so each card takes the depth of
                // its new slot.
                ResetDepthForAllCard();
                
                CardScript cardFromScript = gofrom.GetComponent<CardScript>();
                CardScript cardToScript = goto1.GetComponent<CardScript>();

                // Both positions are read before either move starts. Each card then slides for 0.5
                // s to the position the other card held.
                Vector2 posFrom = cardFromScript.GetPostion();
                Vector2 posTo = cardToScript.GetPostion();

                cardFromScript.MoveTo(posTo, 0.5f);
                cardToScript.MoveTo(posFrom, 0.5f);
            }
        }
    }

}
