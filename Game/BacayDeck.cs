/*
 * Lays out a four-seat three-card table view with blind pots and card rows keyed by seat positions
 * 0, 3, 6 and 9. SetupBlindPot creates the four pots hidden. It must run once before ShowBlindPot,
 * HideBlindPot, PlayerSetBlind or PlayerAddBlind look a pot up by seat. Card rows for seats 0, 3
 * and 9 live in three separate lists that each card method picks with a switch, and ClearCard
 * empties all three between deals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BacayDeck : GambDeck
{
    private Hashtable htbBlindPot = new Hashtable();

    /// <summary>
    /// As the switches map them, lstGoCard3h holds seat 3, lstGoCard9h seat 9 and lstGoCard12h seat
    /// 0.
    /// </summary>
    private List<GameObject> lstGoCard3h = new List<GameObject>();
    private List<GameObject> lstGoCard9h = new List<GameObject>();
    private List<GameObject> lstGoCard12h = new List<GameObject>();

    /// <summary>
    /// Creates one PotBlind per seat from a single loaded prefab, all inactive. board_width is 640
    /// times the camera aspect, and pots above an avatar are clamped so they stay within
    /// ±board_width/2. Example at aspect 1.5: board_width is 960, so a pot 100 wide is held at x ≥
    /// −430.
    /// </summary>
    public void SetupBlindPot()
    {
        float board_width = 640f * UICamera.mainCamera.aspect;
        float gap = 10;

        UnityEngine.Object res = Resources.Load("PotBlind", typeof(UnityEngine.Object));
        Vector2 vPos;
        GameObject go;
        PotBlind potBlind;

        float x = 0;
        float y = 0;
        float pot_w = 0;
        float pot_h = 0;
        // Blind Me:
        vPos = GetAvatarScreenPointFromClientPos.Invoke(0);
        go = NGUITools.AddChild(gameObject, (GameObject)res);
        potBlind = go.GetComponent<PotBlind>();
        htbBlindPot.Add(0, go);
        pot_w = potBlind.GetSize().x;
        pot_h = potBlind.GetSize().y;
        // Seat 0's pot sits right of the avatar, 60 + 10 from its centre plus half the pot. Its
        // measured size is reused for the other three pots.
        potBlind.SetPostion(new Vector2(vPos.x + 60 + gap + pot_w / 2f, vPos.y));
        go.SetActive(false);

        // Blind Bottom:
        vPos = GetAvatarScreenPointFromClientPos.Invoke(6);
        go = NGUITools.AddChild(gameObject, (GameObject)res);
        potBlind = go.GetComponent<PotBlind>();
        htbBlindPot.Add(6, go);
        x = vPos.x;
        // Seats 6 and 9 are clamped at the left edge, seat 3 at the right edge.
        if ((x - pot_w / 2f) < (-board_width / 2f))
        {
            x = -board_width / 2f + pot_w / 2f;
        }
        // Pots for seats 6, 3 and 9 sit above the avatar, 80 + 10 + half the pot height over its
        // centre.
        y = vPos.y + gap + pot_h / 2f + 80;
        potBlind.SetPostion(new Vector2(x, y));
        go.SetActive(false);

        // Blind Right:
        vPos = GetAvatarScreenPointFromClientPos.Invoke(3);
        go = NGUITools.AddChild(gameObject, (GameObject)res);
        potBlind = go.GetComponent<PotBlind>();
        htbBlindPot.Add(3, go);
        x = vPos.x;
        y = vPos.y + gap + pot_h / 2f + 80;
        if ((x + pot_w / 2f) > (board_width / 2f))
        {
            x = board_width / 2f - pot_w / 2f;
        }
        potBlind.SetPostion(new Vector2(x, y));
        go.SetActive(false);

        // Blind Left:
        vPos = GetAvatarScreenPointFromClientPos.Invoke(9);
        go = NGUITools.AddChild(gameObject, (GameObject)res);
        potBlind = go.GetComponent<PotBlind>();
        htbBlindPot.Add(9, go);
        x = vPos.x;
        if ((x - pot_w/2f) < (-board_width / 2f))
        {
            x = -board_width / 2f + pot_w / 2f;
        }
        y = vPos.y + gap + pot_h / 2f + 80;
        potBlind.SetPostion(new Vector2(x, y));
        go.SetActive(false);
    }

    /// <summary>
    /// Destroys and removes every card in the three seat lists, walking each list from the end so
    /// removals do not shift unvisited indices.
    /// </summary>
    public void ClearCard()
    {
        for (int i = lstGoCard12h.Count - 1; i >= 0; i--)
        {
            GameObject go = lstGoCard12h[i];
            lstGoCard12h.Remove(go);

            Object.Destroy(go);
        }

        for (int i = lstGoCard9h.Count - 1; i >= 0; i--)
        {
            GameObject go = lstGoCard9h[i];
            lstGoCard9h.Remove(go);
            Object.Destroy(go);
        }

        for (int i = lstGoCard3h.Count - 1; i >= 0; i--)
        {
            GameObject go = lstGoCard3h[i];
            lstGoCard3h.Remove(go);
            Object.Destroy(go);
        }
    }

    public void ShowBlindPot(int clientPos)
    {
        GameObject go = (GameObject)htbBlindPot[clientPos];
        
        go.SetActive(true);
    }

    public void HideBlindPot(int clientPos)
    {
        GameObject go = (GameObject)htbBlindPot[clientPos];

        go.SetActive(false);
    }

    /// <summary>
    /// Changes only the amount; the pot stays hidden until ShowBlindPot.
    /// </summary>
    public void PlayerSetBlind(int clientPos, long koin)
    {
        GameObject go = (GameObject)htbBlindPot[clientPos];
        PotBlind potBlind = go.GetComponent<PotBlind>();
        potBlind.SetKoin(koin);
    }

    public void PlayerAddBlind(int clientPos, long koin)
    {
        GameObject go = (GameObject)htbBlindPot[clientPos];
        PotBlind potBlind = go.GetComponent<PotBlind>();
        potBlind.AddKoin(koin);
    }

    /// <summary>
    /// Deals three face-down cards for seat 9, 0 or 3; seat 6 and any other seat get none. Seat 9's
    /// row starts 10 past the avatar's right edge. Seat 0's row is centred 127.7 below the avatar
    /// centre (80 + 10 + 75.4/2). Seat 3's row ends 10 before the avatar's left edge: its first
    /// centre is vPos.x − 191.485 and its last is vPos.x − 98.925, whose right edge is vPos.x − 70.
    /// </summary>
    public void PlayerInitCards(int clientPos)
    {
        float cl = 57.85f;
        float cl_h = 75.399994f;
        float cs = cl * 0.8f;

        float aw = cl + 2 * cs;
        Vector2 vPos = GetAvatarScreenPointFromClientPos.Invoke(clientPos);

        if (clientPos == 6)
            return;
        float currentY = vPos.y;
        float x = 0;
        float GAP = 10;

        List<GameObject> lstGoCards = null;

        switch (clientPos)
        {
            case 9:
                x = vPos.x + 60 + GAP + cl / 2f;
                currentY = vPos.y;
                lstGoCards = lstGoCard9h;
                break;
            case 0:
                x = vPos.x - aw / 2f + cl / 2f;
                currentY = vPos.y - (80 + GAP + cl_h / 2f);
                lstGoCards = lstGoCard12h;
                break;
            case 3:
                x = vPos.x - (60 + GAP - cl / 2f + aw);
                currentY = vPos.y;
                lstGoCards = lstGoCard3h;
                break;
        }

        if (lstGoCards == null)
            return;

        float lManYPos = x;
        // Depth rises from 0, so each later card gets a higher depth than the one before it.
        int depth = 0;
        for (int i = 0; i < 3; i++)
        {
            UnityEngine.Object res = Resources.Load("Card", typeof(UnityEngine.Object));
            GameObject goCard = NGUITools.AddChild(gameObject, (GameObject)res);

            CardScript cardScript = goCard.GetComponent<CardScript>();
            cardScript.SetScale(cl * 1f / 89);

            cardScript.SetPostion(new Vector2(x, currentY));
            cardScript.SetCardId(-1);

            cardScript.MoveTo(new Vector2(lManYPos, currentY));

            lManYPos += cs;

            cardScript.SetDepth(depth);
            depth += 1;

            lstGoCards.Add(goCard);
        } //for (int i = 0; i < 3; i++)
    }

    /// <summary>
    /// First removes from the caller's lstCardId every id a card already shows, walking backwards
    /// so RemoveAt skips nothing. Then each remaining id goes to the first card still holding a
    /// negative cardId. Seats other than 9, 0 and 3 are ignored.
    /// </summary>
    public void PlayerFlipCards(int clientPos, List<int> lstCardId)
    {
        List<GameObject> lstGoCards = null;

        switch (clientPos)
        {
            case 9:
                lstGoCards = lstGoCard9h;
                break;
            case 0:
                lstGoCards = lstGoCard12h;
                break;
            case 3:
                lstGoCards = lstGoCard3h;
                break;
        }

        if (lstGoCards == null)
            return;

        for (int i = lstCardId.Count - 1; i >= 0; i--)
        {
            int cardId = lstCardId[i];
            foreach (GameObject go in lstGoCards)
            {
                CardScript cardScript = go.GetComponent<CardScript>();
                if (cardScript.cardId == cardId)
                {
                    lstCardId.RemoveAt(i);
                    break;
                }
            } //foreach (GameObject go in lstGoCards)
        }

        for (int i = 0; i < lstCardId.Count; i++)
        {
            int cardId = lstCardId[i];
            foreach (GameObject go in lstGoCards)
            {
                CardScript cardScript = go.GetComponent<CardScript>();
                if (cardScript.cardId < 0)
                {
                    cardScript.FlipToCardId(cardId);
                    break;
                }
            } //foreach (GameObject go in lstGoCards)
        }
    }

    /// <summary>
    /// Returns true when at least three cards of seat 9, 0 or 3 hold a non-negative cardId; any
    /// other seat gives false.
    /// </summary>
    public bool IsPlayerFlipAll3Cards(int clientPos)
    {
        List<GameObject> lstGoCards = null;

        switch (clientPos)
        {
            case 9:
                lstGoCards = lstGoCard9h;
                break;
            case 0:
                lstGoCards = lstGoCard12h;
                break;
            case 3:
                lstGoCards = lstGoCard3h;
                break;
        }

        if (lstGoCards == null)
            return false;

        int numberHalfFlipped = 0;

        foreach (GameObject go in lstGoCards)
        {
            CardScript cardScript = go.GetComponent<CardScript>();
            if (cardScript.cardId >= 0)
                numberHalfFlipped++;
        }
        return numberHalfFlipped >= 3;
    }
}
