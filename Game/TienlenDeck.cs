/*
 * Lays out Tien Len cards as NGUI children of this object: cards a player shows go in rows beside
 * the avatar, dropped cards go to the middle as a centered fan, and a set can be placed on the
 * table directly. Each card loads the Card prefab, gets an increasing depth from mCardDepth so
 * later cards draw on top, and is tracked in mLstCardDrop. ClearDropCard and ClearCardOnTable
 * destroy them and reset the depth counter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TienlenDeck : GambDeck
{
    public const float CARD_WIDTH_SMALL = 57.850f;
    public const float CARD_HEIGHT_SMALL = 75.400f;

    private int mCardDepth = 0;

    private List<GameObject> mLstCardDrop = new List<GameObject>();
    /// <summary>
    /// Rows hold 5 cards about 43.39 apart and drop about 50.14 per row. The width counts at most 5
    /// cards, e.g. 3 cards give 57.85 + 2 × 43.39 = 144.63, and 7 cards cap at 231.41.
    /// </summary>
    public void PlayerShowCard(int clientPos, List<int> lstCardId)
    {
        if (lstCardId.Count <= 0)
        {
            return;
        }

        int maxCardsInRow = 5;
        int totalCards = lstCardId.Count;
        float XDistanceCard = (57.850f) * 0.75f;
        float YDistanceCard = (57.850f / 3 * 4) * 0.325f * 2;
        float totalWidthCards = CARD_WIDTH_SMALL + (((totalCards > maxCardsInRow) ? (maxCardsInRow - 1) : (totalCards-1))) * XDistanceCard;

        Vector2 screenPos = GetAvatarScreenPointFromClientPos(clientPos);
        float YCardStart = screenPos.y;
        float paddingW = 10;

        float XCardStart = 0;
        // At 3H the row is shifted left by its whole width so it ends beside the avatar; positions
        // not listed keep a start x of 0.
        switch (clientPos)
        {            
            case BemConstants.GAME_POS_6H: 
                XCardStart = screenPos.x+30+paddingW+88 * 0.325f;
                break;
            case BemConstants.GAME_POS_9H:
                XCardStart = screenPos.x + 30 + paddingW + 88 * 0.325f;
                break;
            case BemConstants.GAME_POS_3H:
                XCardStart = screenPos.x - (30 + paddingW- 88 * 0.325f + totalWidthCards);
                break;
        }
        float XCardEnd = XCardStart;

        int cardOfRowCount = 0;
        float tempX = XCardEnd;
        float tempY = YCardStart;
        foreach (int card in lstCardId)
        {
            UnityEngine.Object objCard = Resources.Load("Card", typeof(UnityEngine.Object));
            GameObject goCard = NGUITools.AddChild(gameObject, (GameObject)objCard);
            mLstCardDrop.Add(goCard);
            CardScript script = goCard.GetComponent<CardScript>();
            float scaleCard = 0.65f;
            script.SetScale(scaleCard);
            // The card is placed at the row start and slides to its slot, so the cards of a row
            // fan out from one point.
            script.SetPostion(new Vector2(tempX, tempY));
            script.SetCardId(card);
            script.MoveTo(new Vector2(XCardEnd, tempY));
            XCardEnd += XDistanceCard;
            script.SetDepth(mCardDepth);
            mCardDepth++;

            cardOfRowCount++;
            // After the fifth card, a new row starts lower down.
            if (cardOfRowCount >= maxCardsInRow)
            {
                XCardEnd = XCardStart;
                tempX = XCardStart;
                tempY -= YDistanceCard;
                cardOfRowCount = 0;
            }
        }
    }

    /// <summary>
    /// Cards start at the origin and all move at once to slots 66.75 apart from x 0, each with a
    /// random whole-degree tilt from -35 to 34.
    /// </summary>
    public void SetCardOnTable(List<int> lstCardId)
    {
        if (lstCardId == null || lstCardId.Count==0) {
            return;
        }
        float XDistanceCards = 89f;
        float XDistance2 = 0.75f * XDistanceCards;
        float YCardStart = 0f;

        float XCardStart = 0;
        float totalWidthCards = 89f + (lstCardId.Count - 1) * XDistance2;

        float XCardEnd = XCardStart;
        float delay = 0.0f;
        float tempX = XCardEnd;
        foreach (int card in lstCardId)
        {
            UnityEngine.Object objCard = Resources.Load("Card", typeof(UnityEngine.Object));
            GameObject goCard = NGUITools.AddChild(gameObject, (GameObject)objCard);
            mLstCardDrop.Add(goCard);
            CardScript script = goCard.GetComponent<CardScript>();
            script.SetPostion(new Vector2(XCardStart, YCardStart));
            script.SetCardId(card);
            float rotate = UnityEngine.Random.Range(-35,35);

            StartCoroutine(script.MoveToAfterDelay(new Vector2(tempX, YCardStart), rotate, delay));
            tempX += XDistance2;

            script.SetDepth(mCardDepth);
            mCardDepth++;
        }
    }
    /// <summary>
    /// Fans dropped cards around the center: 3 cards are 89 + 2 × 66.75 = 222.5 wide and start at
    /// -111.25 + 28.6 = -82.65. Each card flies from its matching position in lstCardInfo, or from
    /// the avatar when that list is null, with 0.05 s more delay than the one before.
    /// </summary>
    public void PlayerDropCard(int clientPos, List<int> lstCardId, List<CardInfo> lstCardInfo)
    {
        if (GetAvatarScreenPointFromClientPos == null || lstCardId == null)
            return;

        Vector2 screenPos = GetAvatarScreenPointFromClientPos(clientPos);

        float XDistanceCards = 89f;
        float XDistance2 = 0.75f*XDistanceCards;
        float YCardStart = 0f;

        float delay = 0.0f;

        float totalWidthCards = 89f + (lstCardId.Count-1) * XDistance2;
        float XCardStart = -totalWidthCards / 2 + 88 * 0.325f;

        float XCardEnd = XCardStart;
        float tempX = XCardEnd;
        foreach (int card in lstCardId)
        {
            UnityEngine.Object objCard = Resources.Load("Card", typeof(UnityEngine.Object));
            GameObject goCard = NGUITools.AddChild(gameObject, (GameObject)objCard);
            mLstCardDrop.Add(goCard);
            CardScript script = goCard.GetComponent<CardScript>();

            if (lstCardInfo != null)
            {
                // If lstCardInfo has no entry for this card, it keeps the position it was created
                // at.
                foreach(CardInfo info in lstCardInfo)
                {
                    if (info.cardId == card)
                    {
                        script.SetPostion(info.postion);
                    }
                }
            }
            else
            {
                script.SetPostion(screenPos);
            }

            script.SetCardId(card);
            float rotate = UnityEngine.Random.Range(-35, 35);
            StartCoroutine(script.MoveToAfterDelay(new Vector2(tempX, YCardStart), rotate, delay));
            tempX += XDistance2;
            script.SetDepth(mCardDepth);
            mCardDepth++;

            delay += 0.05f;
        }
    }

    public void ClearDropCard()
    {
        int total = mLstCardDrop.Count;

        for (int i = total - 1; i >= 0; i--)
        {
            GameObject pCard = mLstCardDrop[i];
            Destroy(pCard);

        }
        mLstCardDrop.Clear();
        mCardDepth = 0;
    }

    /// <summary>
    /// Destroys every child of this object, including ones not in mLstCardDrop.
    /// </summary>
    public void ClearCardOnTable()
    {
        mCardDepth = 0;
        int childs = gameObject.transform.childCount;
        for (int i = childs - 1; i >= 0; i--)
        {
            GameObject go = gameObject.transform.GetChild(i).gameObject;
            Destroy(go);
        }
        mLstCardDrop.Clear();
    }
}
