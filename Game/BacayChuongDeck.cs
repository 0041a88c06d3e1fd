/*
 * Places and drives the per-seat widgets around each avatar of a nine-seat three-card table view:
 * a blind pot, a side-bet button, a side-bet request board and a side-bet pot, plus a star marker
 * and a round timer. SetupBlindPot must run first and only once, since it creates every widget,
 * stores each in a Hashtable keyed by seat position 0 to 8 and builds the card lists for seats 1
 * to 8. The show, hide, set and flip methods later look widgets up by that same key. Each position
 * is computed from the avatar centre returned by GetAvatarScreenPointFromClientPos and a bit mask
 * of BOARD_ flags. Clicks on side-bet widgets go back to mScene with the seat position stored in
 * the button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BacayChuongDeck : GambDeck
{
    /// <summary>
    /// Bit flags combined with | to describe where a widget sits relative to an avatar; each is a
    /// distinct power of two so the Add methods can test them with a mask. The side flags TOP,
    /// BOTTOM, LEFT and RIGHT put one axis outside the avatar box, while the ALIGN_ flags set the
    /// position on or inside it.
    /// </summary>
    public const int BOARD_TOP = 2;
    public const int BOARD_BOTTOM = 4;
    public const int BOARD_ALIGN_X_CENTER = 8;
    public const int BOARD_ALIGN_V_RIGHT = 16;
    public const int BOARD_ALIGN_V_LEFT = 32;
    public const int BOARD_ALIGN_H_TOP = 64;
    public const int BOARD_ALIGN_H_BOTTOM = 128;
    public const int BOARD_ALIGN_Y_CENTER = 256;
    public const int BOARD_RIGHT = 512;
    public const int BOARD_LEFT = 1024;

    /// <summary>
    /// Marker moved beside the seat chosen by SetChuongPlayer; it is created in SetupBlindPot, so
    /// SetChuongPlayer must not run before that.
    /// </summary>
    private GameObject goChuongStar;

    /// <summary>
    /// Seat position to blind-pot GameObject, filled by AddBoardBlind.
    /// </summary>
    private Hashtable htbBlindPot = new Hashtable();
    /// <summary>
    /// Seat position to side-bet pot GameObject, filled by AddPrivateBlindPot.
    /// </summary>
    private Hashtable htbPrivateBlindPot = new Hashtable();

    /// <summary>
    /// Seat position to side-bet button GameObject, filled by AddButtonPrivateBlind.
    /// </summary>
    private Hashtable htbBtnPrivateBlind = new Hashtable();
    /// <summary>
    /// Seat position to side-bet request board GameObject, filled by AddRequestPrivateBlind.
    /// </summary>
    private Hashtable htbConfirmPrivateBlindPot = new Hashtable();

    public RoundTimeScript mRoundTime;
    public GameBacayChuong mScene;

    /// <summary>
    /// Seat positions 1 to 8 map to that seat's card GameObjects in creation order; seat 0 has no
    /// entry, so the Hashtable indexer returns null for it.
    /// </summary>
    private Hashtable htbListCard = new Hashtable();

    public void SetupBlindPot()
    {
        // Every seat gets all four widgets, each with the same mask: seats 0, 1 and 8 above, 2 and
        // 3 to the left, 4 and 5 below, 6 and 7 to the right. Each Add method uses Hashtable.Add,
        // which throws on a key already present, so calling this method twice on one instance
        // throws.
        AddBoardBlind(0, BOARD_TOP | BOARD_ALIGN_X_CENTER);
        AddBoardBlind(1, BOARD_TOP | BOARD_ALIGN_X_CENTER);
        AddBoardBlind(8, BOARD_TOP | BOARD_ALIGN_X_CENTER);
        AddBoardBlind(2, BOARD_LEFT | BOARD_ALIGN_Y_CENTER);
        AddBoardBlind(3, BOARD_LEFT | BOARD_ALIGN_Y_CENTER);
        AddBoardBlind(4, BOARD_BOTTOM | BOARD_ALIGN_X_CENTER);
        AddBoardBlind(5, BOARD_BOTTOM | BOARD_ALIGN_X_CENTER);
        AddBoardBlind(6, BOARD_RIGHT | BOARD_ALIGN_Y_CENTER);
        AddBoardBlind(7, BOARD_RIGHT | BOARD_ALIGN_Y_CENTER);

        // Private Blind
        AddButtonPrivateBlind(0, BOARD_TOP | BOARD_ALIGN_X_CENTER);
        AddButtonPrivateBlind(1, BOARD_TOP | BOARD_ALIGN_X_CENTER);
        AddButtonPrivateBlind(8, BOARD_TOP | BOARD_ALIGN_X_CENTER);
        AddButtonPrivateBlind(2, BOARD_LEFT | BOARD_ALIGN_Y_CENTER);
        AddButtonPrivateBlind(3, BOARD_LEFT | BOARD_ALIGN_Y_CENTER);
        AddButtonPrivateBlind(4, BOARD_BOTTOM | BOARD_ALIGN_X_CENTER);
        AddButtonPrivateBlind(5, BOARD_BOTTOM | BOARD_ALIGN_X_CENTER);
        AddButtonPrivateBlind(6, BOARD_RIGHT | BOARD_ALIGN_Y_CENTER);
        AddButtonPrivateBlind(7, BOARD_RIGHT | BOARD_ALIGN_Y_CENTER);

        AddRequestPrivateBlind(0, BOARD_TOP | BOARD_ALIGN_X_CENTER);
        AddRequestPrivateBlind(1, BOARD_TOP | BOARD_ALIGN_X_CENTER);
        AddRequestPrivateBlind(8, BOARD_TOP | BOARD_ALIGN_X_CENTER);
        AddRequestPrivateBlind(2, BOARD_LEFT | BOARD_ALIGN_Y_CENTER);
        AddRequestPrivateBlind(3, BOARD_LEFT | BOARD_ALIGN_Y_CENTER);
        AddRequestPrivateBlind(4, BOARD_BOTTOM | BOARD_ALIGN_X_CENTER);
        AddRequestPrivateBlind(5, BOARD_BOTTOM | BOARD_ALIGN_X_CENTER);
        AddRequestPrivateBlind(6, BOARD_RIGHT | BOARD_ALIGN_Y_CENTER);
        AddRequestPrivateBlind(7, BOARD_RIGHT | BOARD_ALIGN_Y_CENTER);

        AddPrivateBlindPot(0, BOARD_TOP | BOARD_ALIGN_X_CENTER);
        AddPrivateBlindPot(1, BOARD_TOP | BOARD_ALIGN_X_CENTER);
        AddPrivateBlindPot(8, BOARD_TOP | BOARD_ALIGN_X_CENTER);
        AddPrivateBlindPot(2, BOARD_LEFT | BOARD_ALIGN_Y_CENTER);
        AddPrivateBlindPot(3, BOARD_LEFT | BOARD_ALIGN_Y_CENTER);
        AddPrivateBlindPot(4, BOARD_BOTTOM | BOARD_ALIGN_X_CENTER);
        AddPrivateBlindPot(5, BOARD_BOTTOM | BOARD_ALIGN_X_CENTER);
        AddPrivateBlindPot(6, BOARD_RIGHT | BOARD_ALIGN_Y_CENTER);
        AddPrivateBlindPot(7, BOARD_RIGHT | BOARD_ALIGN_Y_CENTER);

        // A new table is built so the card lists start empty; ClearCard and the card methods rely
        // on keys 1 to 8 being present.
        htbListCard = new Hashtable();
        for (int i = 1; i <= 8; i++)
        {
            htbListCard.Add(i, new List<GameObject>());
        }

        UnityEngine.Object resStar = Resources.Load("Star", typeof(UnityEngine.Object));
        // The star and round timer are parented under this deck's GameObject, and mRoundTime is
        // taken from the spawned prefab's RoundTimeScript component.
        goChuongStar = NGUITools.AddChild(gameObject, (GameObject)resStar);

        UnityEngine.Object resRoundTime = Resources.Load("RoundRunTime", typeof(UnityEngine.Object));
        GameObject goRoundTime = NGUITools.AddChild(gameObject, (GameObject)resRoundTime);
        mRoundTime = goRoundTime.GetComponent<RoundTimeScript>();
    }

    /// <summary>
    /// Moves the star to an upper corner of the avatar at clientPos, passing 0.5 to MoveTo. Seats
    /// 0, 4, 6 and 7 put it outside the avatar's right edge and all others outside its left edge.
    /// Vertically it sits half a star below the avatar's top. Example with avatar centre (100, 50)
    /// on the right side: x = 100 + 60 + 4 + 22.5 = 186.5, y = 50 + 80 − 22.5 = 107.5.
    /// </summary>
    public void SetChuongPlayer(int clientPos)
    {
        Vector2 vPos = GetAvatarScreenPointFromClientPos.Invoke(clientPos);
        float x;
        float y;
        float aw = 120f;
        float ah = 160f;
        float gap = 4f;
        float sw = 45f;

        switch (clientPos)
        {
            case 0:
            case 4:
            case 6:
            case 7:
                x = vPos.x + (aw / 2f) + gap + (sw / 2f);
                y = vPos.y + (ah / 2f) - (sw / 2f);
                break;
            default:
                x = vPos.x - (aw / 2f) - gap - (sw / 2f);
                y = vPos.y + (ah / 2f) - (sw / 2f);
                break;
        }

        goChuongStar.GetComponent<CommonGo>().MoveTo(new Vector2(x, y), 0.5f);
    }

    /// <summary>
    /// Spawns a PotBlind prefab for the seat and places it by the flags in lp, using the prefab's
    /// own size. Flags are tested in a fixed order and each later match overwrites x or y, so
    /// ALIGN_ flags beat side flags on the same axis. An axis that no flag touches stays at 0. The
    /// pot is registered under clientPos and left active.
    /// </summary>
    public void AddBoardBlind(int clientPos, int lp)
    {
        Debug.Log("--------------- add board blind for pos: " + clientPos);
        Vector2 vPos = GetAvatarScreenPointFromClientPos.Invoke(clientPos);

        UnityEngine.Object res = Resources.Load("PotBlind", typeof(UnityEngine.Object));
        GameObject go = NGUITools.AddChild(gameObject, (GameObject)res);
        PotBlind potBlind = go.GetComponent<PotBlind>();

        float x = 0;
        float y = 0;
        float gap = 2;
        float board_width = potBlind.GetSize().x;
        float board_height = potBlind.GetSize().y;
        float avatar_width = 120f;
        float avatar_height = 160f;

        bool isTop = (lp & BOARD_TOP) == BOARD_TOP;
        bool isBot = (lp & BOARD_BOTTOM) == BOARD_BOTTOM;
        bool isRight = (lp & BOARD_RIGHT) == BOARD_RIGHT;
        bool isLeft = (lp & BOARD_LEFT) == BOARD_LEFT;

        bool isAlignXCenter = (lp & BOARD_ALIGN_X_CENTER) == BOARD_ALIGN_X_CENTER;
        bool isAlignVLeft = (lp & BOARD_ALIGN_V_LEFT) == BOARD_ALIGN_V_LEFT;
        bool isAlignVRight = (lp & BOARD_ALIGN_V_RIGHT) == BOARD_ALIGN_V_RIGHT;
        bool isAlignHTop = (lp & BOARD_ALIGN_H_TOP) == BOARD_ALIGN_H_TOP;
        bool isAlignHBottom = (lp & BOARD_ALIGN_H_BOTTOM) == BOARD_ALIGN_H_BOTTOM;
        bool isAlignYCenter = (lp & BOARD_ALIGN_Y_CENTER) == BOARD_ALIGN_Y_CENTER;


        // Example for TOP | ALIGN_X_CENTER with avatar centre (0, 100): y = 100 + 80 + 10 = 190,
        // then x = 0. Unlike BOTTOM, this does not add half the board height.
        if (isTop)
        {
            y = vPos.y + (avatar_height / 2f) + gap * 5;
        }

        if (isBot)
        {
            y = vPos.y - (avatar_height / 2f) - gap - board_height / 2f;
        }

        if (isLeft)
        {
            x = vPos.x - (avatar_width / 2f) - gap - board_width / 2f;
        }

        if (isRight)
        {
            x = vPos.x + (avatar_width / 2f) + gap + board_width / 2f;
        }

        if (isAlignXCenter)
        {
            x = vPos.x;
        }
        // For LEFT | ALIGN_Y_CENTER the side rule gives x = vPos.x − 62 − width/2, and this puts y
        // 20 above the avatar centre.
        if (isAlignYCenter)
        {
            y = vPos.y + gap * 10f;
        }

        if (isAlignVLeft)
        {
            x = vPos.x - (avatar_width / 2f) + (board_width / 2f);
        }

        if (isAlignVRight)
        {
            x = vPos.x + (avatar_width / 2f) - (board_width / 2f);
        }

        if (isAlignHTop)
        {
            y = vPos.y + (avatar_height / 2f) - board_height / 2f;
        }

        if (isAlignHBottom)
        {
            y = vPos.y - (avatar_height / 2f) + board_height / 2f;
        }
        potBlind.SetPostion(new Vector2(x, y));
        htbBlindPot.Add(clientPos, go);
        go.SetActive(true);
    }

    /// <summary>
    /// Uses the same placement scheme as AddBoardBlind, but with gap 40 and horizontal offsets of
    /// gap/4, and the pot starts with the chip_blue sprite. For TOP it sits 120 above the avatar
    /// centre. For ALIGN_Y_CENTER it sits 40 below, while the board blind with the same mask sits
    /// 20 above.
    /// </summary>
    public void AddPrivateBlindPot(int clientPos, int lp)
    {
        Debug.Log("--------------- add private blind pot for pos: " + clientPos);
        Vector2 vPos = GetAvatarScreenPointFromClientPos.Invoke(clientPos);

        UnityEngine.Object res = Resources.Load("PotBlind", typeof(UnityEngine.Object));
        GameObject go = NGUITools.AddChild(gameObject, (GameObject)res);
        PotBlind potBlind = go.GetComponent<PotBlind>();

        potBlind.setSprite("chip_blue");

        float x = 0;
        float y = 0;
        float gap = 40;
        float board_width = potBlind.GetSize().x;
        float board_height = potBlind.GetSize().y;
        float avatar_width = 120f;
        float avatar_height = 160f;

        bool isTop = (lp & BOARD_TOP) == BOARD_TOP;
        bool isBot = (lp & BOARD_BOTTOM) == BOARD_BOTTOM;
        bool isRight = (lp & BOARD_RIGHT) == BOARD_RIGHT;
        bool isLeft = (lp & BOARD_LEFT) == BOARD_LEFT;

        bool isAlignXCenter = (lp & BOARD_ALIGN_X_CENTER) == BOARD_ALIGN_X_CENTER;
        bool isAlignVLeft = (lp & BOARD_ALIGN_V_LEFT) == BOARD_ALIGN_V_LEFT;
        bool isAlignVRight = (lp & BOARD_ALIGN_V_RIGHT) == BOARD_ALIGN_V_RIGHT;
        bool isAlignHTop = (lp & BOARD_ALIGN_H_TOP) == BOARD_ALIGN_H_TOP;
        bool isAlignHBottom = (lp & BOARD_ALIGN_H_BOTTOM) == BOARD_ALIGN_H_BOTTOM;
        bool isAlignYCenter = (lp & BOARD_ALIGN_Y_CENTER) == BOARD_ALIGN_Y_CENTER;

        if (isTop)
        {
            y = vPos.y + (avatar_height / 2f) + gap;
        }

        if (isBot)
        {
            y = vPos.y - (avatar_height / 2f) - gap - board_height / 2f;
        }

        if (isLeft)
        {
            x = vPos.x - (avatar_width / 2f) - (gap / 4f) - board_width / 2f;
        }

        if (isRight)
        {
            x = vPos.x + (avatar_width / 2f) + (gap / 4f) + board_width / 2f;
        }

        if (isAlignXCenter)
        {
            x = vPos.x;
        }
        if (isAlignYCenter)
        {
            y = vPos.y - gap;
        }

        if (isAlignVLeft)
        {
            x = vPos.x - (avatar_width / 2f) + (board_width / 2f);
        }

        if (isAlignVRight)
        {
            x = vPos.x + (avatar_width / 2f) - (board_width / 2f);
        }

        if (isAlignHTop)
        {
            y = vPos.y + (avatar_height / 2f) - (board_height / 2f);
        }

        if (isAlignHBottom)
        {
            y = vPos.y - (avatar_height / 2f) + (board_height / 2f);
        }
        potBlind.SetPostion(new Vector2(x, y));
        htbPrivateBlindPot.Add(clientPos, go);
        go.SetActive(true);
    }

    /// <summary>
    /// The amount offered for a side bet is the least of three values: half the seat's balance,
    /// half of BemContext's balance, and StaticData.maxPrivateBet. Worked numbers: a seat with
    /// 1000 and our own balance of 600 give min(500, 300) = 300, before the cap. Integer division
    /// truncates, so 7 becomes 3.
    /// </summary>
    public void ButtonPrivateBlindClick(GameObject go)
    {
        ButtonBaseScript bbs = go.GetComponent<ButtonBaseScript>();
        Debug.Log("------- private blind click " + bbs.buttonId);
        BasePlayer player = mScene.getPlayerClientPos(bbs.buttonId);

        // A seat with zero or negative balance leaves this at long.MaxValue, so the offer falls
        // back to half of our own balance, still capped by maxPrivateBet.
        long balance = long.MaxValue;
        if(player.balance > 0)
            balance = player.balance / 2;

        long balanceCurrency = BemContext.GetInstance().balance / 2;

        long currency = balance > balanceCurrency ? balanceCurrency : balance;

        if(currency > StaticData.maxPrivateBet)
            currency = StaticData.maxPrivateBet;

        // The panel receives the computed amount, not the raw balances.
        mScene.showPanelPrivateBlind(player.clientPos, currency);
    }

    /// <summary>
    /// Spawns the side-bet button for a seat and stores clientPos as its buttonId, so
    /// ButtonPrivateBlindClick can tell which seat was tapped. It is placed by the same flag rules,
    /// using a fixed 130 × 45 size instead of a measured one. Example for LEFT | ALIGN_Y_CENTER: x
    /// = vPos.x − 60 − 10 − 65 = vPos.x − 135 and y = vPos.y − 40. It is registered under clientPos
    /// and left active.
    /// </summary>
    public void AddButtonPrivateBlind(int clientPos, int lp)
    {
        Debug.Log("--------------- add button private blind for pos: " + clientPos);
        Vector2 vPos = GetAvatarScreenPointFromClientPos.Invoke(clientPos);

        UnityEngine.Object res = Resources.Load("ButtonPrivateBlind", typeof(UnityEngine.Object));
        GameObject go = NGUITools.AddChild(gameObject, (GameObject)res);
        ButtonBaseScript bbs = go.GetComponent<ButtonBaseScript>();
        bbs.buttonId = clientPos;
        bbs.callback = new ButtonBaseCallback(ButtonPrivateBlindClick);

        float x = 0;
        float y = 0;
        float gap = 40;
        float board_width = 130;
        float board_height = 45;
        float avatar_width = 120f;
        float avatar_height = 160f;

        bool isTop = (lp & BOARD_TOP) == BOARD_TOP;
        bool isBot = (lp & BOARD_BOTTOM) == BOARD_BOTTOM;
        bool isRight = (lp & BOARD_RIGHT) == BOARD_RIGHT;
        bool isLeft = (lp & BOARD_LEFT) == BOARD_LEFT;

        bool isAlignXCenter = (lp & BOARD_ALIGN_X_CENTER) == BOARD_ALIGN_X_CENTER;
        bool isAlignVLeft = (lp & BOARD_ALIGN_V_LEFT) == BOARD_ALIGN_V_LEFT;
        bool isAlignVRight = (lp & BOARD_ALIGN_V_RIGHT) == BOARD_ALIGN_V_RIGHT;
        bool isAlignHTop = (lp & BOARD_ALIGN_H_TOP) == BOARD_ALIGN_H_TOP;
        bool isAlignHBottom = (lp & BOARD_ALIGN_H_BOTTOM) == BOARD_ALIGN_H_BOTTOM;
        bool isAlignYCenter = (lp & BOARD_ALIGN_Y_CENTER) == BOARD_ALIGN_Y_CENTER;

        if (isTop)
        {
            y = vPos.y + (avatar_height / 2f) + gap;
        }

        if (isBot)
        {
            y = vPos.y - (avatar_height / 2f) - gap - board_height / 2f;
        }

        if (isLeft)
        {
            x = vPos.x - (avatar_width / 2f) - (gap / 4f) - board_width / 2f;
        }

        if (isRight)
        {
            x = vPos.x + (avatar_width / 2f) + (gap / 4f) + board_width / 2f;
        }

        if (isAlignXCenter)
        {
            x = vPos.x;
        }
        if (isAlignYCenter)
        {
            y = vPos.y - gap;
        }

        if (isAlignVLeft)
        {
            x = vPos.x - (avatar_width / 2f) + (board_width / 2f);
        }

        if (isAlignVRight)
        {
            x = vPos.x + (avatar_width / 2f) - (board_width / 2f);
        }

        if (isAlignHTop)
        {
            y = vPos.y + (avatar_height / 2f) - (board_height / 2f);
        }

        if (isAlignHBottom)
        {
            y = vPos.y - (avatar_height / 2f) + (board_height / 2f);
        }

        bbs.SetPostion(new Vector2(x, y));
        htbBtnPrivateBlind.Add(clientPos, go);
        go.SetActive(true);
    }

    /// <summary>
    /// Passes the seat stored in the clicked board's buttonId to mScene.confirmPrivateBlind.
    /// </summary>
    public void ButtonConfirmPrivateBlindClick(GameObject go)
    {
        ButtonBaseScript bbs = go.GetComponent<ButtonBaseScript>();
        Debug.Log("------- confirm private blind click " + bbs.buttonId);
        BasePlayer player = mScene.getPlayerClientPos(bbs.buttonId);

        mScene.confirmPrivateBlind(bbs.buttonId);
    }

    /// <summary>
    /// Spawns the board tapped to confirm a side-bet request, keyed by seat and wired to
    /// ButtonConfirmPrivateBlindClick. Its fixed size is 150 × 60 with gap 45, and its vertical
    /// offsets use half the gap. So ALIGN_Y_CENTER puts it 22.5 below the avatar centre, and BOTTOM
    /// puts it at vPos.y − 80 − 22.5 − 30 = vPos.y − 132.5.
    /// </summary>
    public void AddRequestPrivateBlind(int clientPos, int lp)
    {
        Debug.Log("--------------- add request private blind for pos: " + clientPos);
        Vector2 vPos = GetAvatarScreenPointFromClientPos.Invoke(clientPos);

        UnityEngine.Object res = Resources.Load("BoardRequestPB", typeof(UnityEngine.Object));
        GameObject go = NGUITools.AddChild(gameObject, (GameObject)res);
        ButtonBaseScript bbs = go.GetComponent<ButtonBaseScript>();
        bbs.buttonId = clientPos;
        bbs.callback = new ButtonBaseCallback(ButtonConfirmPrivateBlindClick);

        float x = 0;
        float y = 0;
        float gap = 45;
        float board_width = 150;
        float board_height = 60;
        float avatar_width = 120f;
        float avatar_height = 160f;

        bool isTop = (lp & BOARD_TOP) == BOARD_TOP;
        bool isBot = (lp & BOARD_BOTTOM) == BOARD_BOTTOM;
        bool isRight = (lp & BOARD_RIGHT) == BOARD_RIGHT;
        bool isLeft = (lp & BOARD_LEFT) == BOARD_LEFT;

        bool isAlignXCenter = (lp & BOARD_ALIGN_X_CENTER) == BOARD_ALIGN_X_CENTER;
        bool isAlignVLeft = (lp & BOARD_ALIGN_V_LEFT) == BOARD_ALIGN_V_LEFT;
        bool isAlignVRight = (lp & BOARD_ALIGN_V_RIGHT) == BOARD_ALIGN_V_RIGHT;
        bool isAlignHTop = (lp & BOARD_ALIGN_H_TOP) == BOARD_ALIGN_H_TOP;
        bool isAlignHBottom = (lp & BOARD_ALIGN_H_BOTTOM) == BOARD_ALIGN_H_BOTTOM;
        bool isAlignYCenter = (lp & BOARD_ALIGN_Y_CENTER) == BOARD_ALIGN_Y_CENTER;

        if (isTop)
        {
            y = vPos.y + (avatar_height / 2f) + gap;
        }

        if (isBot)
        {
            y = vPos.y - (avatar_height / 2f) - (gap / 2f) - board_height / 2f;
        }

        if (isLeft)
        {
            x = vPos.x - (avatar_width / 2f) - (gap / 4f) - board_width / 2f;
        }

        if (isRight)
        {
            x = vPos.x + (avatar_width / 2f) + (gap / 4f) + board_width / 2f;
        }

        if (isAlignXCenter)
        {
            x = vPos.x;
        }
        if (isAlignYCenter)
        {
            y = vPos.y - gap / 2f;
        }

        if (isAlignVLeft)
        {
            x = vPos.x - (avatar_width / 2f) + (board_width / 2f);
        }

        if (isAlignVRight)
        {
            x = vPos.x + (avatar_width / 2f) - (board_width / 2f);
        }

        if (isAlignHTop)
        {
            y = vPos.y + (avatar_height / 2f) - (board_height / 2f);
        }

        if (isAlignHBottom)
        {
            // Only a quarter of the board height is added here, where the other Add methods add
            // half.
            y = vPos.y - (avatar_height / 2f) + (board_height / 4f);
        }

        bbs.SetPostion(new Vector2(x, y));
        htbConfirmPrivateBlindPot.Add(clientPos, go);
        go.SetActive(true);
    }

    /// <summary>
    /// Destroys every card GameObject for seats 1 to 8 and empties their lists. Each list is walked
    /// from the end so removals do not shift the indices still to be visited. The lists themselves
    /// stay in the table for the next deal, and they must already exist from SetupBlindPot.
    /// </summary>
    public void ClearCard()
    {
        for (int i = 1; i <= 8; i++)
        {
            List<GameObject> lstGoCards = (List<GameObject>)htbListCard[i];
            for (int l = lstGoCards.Count - 1; l >= 0; l--)
            {
                GameObject go = lstGoCards[l];
                lstGoCards.Remove(go);

                UnityEngine.Object.Destroy(go);
            }
        }
    }

    /// <summary>
    /// Hides the buttons without destroying them; ShowBtnPrivateBlind reactivates the same objects.
    /// </summary>
    public void HideAllBtnPrivateBlind()
    {
        foreach (GameObject go in htbBtnPrivateBlind.Values)
        {
            go.SetActive(false);
        }
    }

    public void ShowBtnPrivateBlind(int clientPos)
    {
        // Positions above 8 are ignored; others are looked up in the table built by SetupBlindPot.
        if(clientPos > 8)
            return;
        GameObject go = (GameObject)htbBtnPrivateBlind[clientPos];
        go.SetActive(true);
    }

    public void HideBtnPrivateBlind(int clientPos)
    {
        if (clientPos > 8)
            return;
        GameObject go = (GameObject)htbBtnPrivateBlind[clientPos];
        go.SetActive(false);
    }

    public void HideAllRequestPrivateBlind()
    {
        foreach (GameObject go in htbConfirmPrivateBlindPot.Values)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// The amount is shown through RallatorUtil.FormatCurrencyAndRoundUp with a unit of 1000000, so
    /// the label may differ from the raw value.
    /// </summary>
    public void ShowRequestPrivateBlind(int clientPos, long koin)
    {
        if (clientPos > 8)
            return;
        GameObject go = (GameObject)htbConfirmPrivateBlindPot[clientPos];
        // The label is set before activation, so the board appears with the new amount.
        ButtonBaseScript bbs = go.GetComponent<ButtonBaseScript>();
        bbs.SetKoin(RallatorUtil.FormatCurrencyAndRoundUp(koin, 1000000L));
        go.SetActive(true);
    }

    public void HideRequestPrivateBlind(int clientPos)
    {
        if (clientPos > 8)
            return;
        GameObject go = (GameObject)htbConfirmPrivateBlindPot[clientPos];
        go.SetActive(false);
    }

    public void HideAllPrivateBlindPot()
    {
        foreach (GameObject go in htbPrivateBlindPot.Values)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the amount and activates the side-bet pot. It then shows chip_clock while the bet is
    /// still a request and chip_blue otherwise, the same sprite AddPrivateBlindPot starts with.
    /// </summary>
    public void ShowPrivateBlindPot(int clientPos, long koin, bool isRequest)
    {
        if (clientPos > 8)
            return;
        GameObject go = (GameObject)htbPrivateBlindPot[clientPos];
        PotBlind potBlind = go.GetComponent<PotBlind>();
        potBlind.SetKoin(koin);
        go.SetActive(true);

        if (isRequest)
        {
            potBlind.setSprite("chip_clock");
        }
        else
        {
            potBlind.setSprite("chip_blue");
        }
    }

    public void HidePrivateBlindPot(int clientPos)
    {
        if (clientPos > 8)
            return;
        GameObject go = (GameObject)htbPrivateBlindPot[clientPos];

        go.SetActive(false);
    }

    public void HideAllBindPot()
    {
        foreach (GameObject go in htbBlindPot.Values)
        {
            go.SetActive(false);
        }
    }

    public void ShowBlindPot(int clientPos)
    {
        if(clientPos > 8)
            return;
        GameObject go = (GameObject)htbBlindPot[clientPos];
        
        go.SetActive(true);
    }

    public void HideBlindPot(int clientPos)
    {
        if (clientPos > 8)
            return;
        GameObject go = (GameObject)htbBlindPot[clientPos];

        go.SetActive(false);
    }

    /// <summary>
    /// Replaces the pot amount and makes the pot visible. PlayerAddBlind instead adds to the
    /// current amount and leaves visibility unchanged.
    /// </summary>
    public void PlayerSetBlind(int clientPos, long koin)
    {
        GameObject go = (GameObject)htbBlindPot[clientPos];
        go.SetActive(true);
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
    /// Deals three face-down cards (cardId −1) for a seat, centred on the avatar; seat 0, and any
    /// seat without a list, returns before any card is made. Cards are scaled by 57.85/89 and
    /// overlap, with centres 46.28 apart (80% of the card width). Example with avatar x = 0: the
    /// row is 57.85 + 2 × 46.28 = 150.41 wide, the first centre is 0 − 75.205 + 28.925 = −46.28,
    /// then 0 and 46.28.
    /// </summary>
    public void PlayerInitCards(int clientPos)
    {
        float cl = 57.85f;
        float cs = cl * 0.8f;

        float aw = cl + 2 * cs;
        Vector2 vPos = GetAvatarScreenPointFromClientPos.Invoke(clientPos);

        if (clientPos == 0)
            return;
        float currentY = vPos.y;
        float x = 0;

        List<GameObject> lstGoCards = (List<GameObject>)htbListCard[clientPos];

        x = vPos.x - aw / 2f + cl / 2f;
        currentY = vPos.y;

        if (lstGoCards == null)
            return;

        float lManYPos = x;
        int depth = 10;
        for (int i = 0; i < 3; i++)
        {
            UnityEngine.Object res = Resources.Load("Card", typeof(UnityEngine.Object));
            GameObject goCard = NGUITools.AddChild(gameObject, (GameObject)res);

            CardScript cardScript = goCard.GetComponent<CardScript>();
            cardScript.SetScale(cl * 1f / 89);

            // Every card starts at the first slot and MoveTo slides it to its own slot, so the
            // second and third fan out from the first.
            cardScript.SetPostion(new Vector2(x, currentY));
            cardScript.SetCardId(-1);

            cardScript.MoveTo(new Vector2(lManYPos, currentY));

            lManYPos += cs;

            // Depth rises from 10, so each later card gets a higher depth than the one before it.
            cardScript.SetDepth(depth);
            depth += 1;

            // Appends to any cards already listed; ClearCard is what empties the list between
            // deals.
            lstGoCards.Add(goCard);
        } //for (int i = 0; i < 3; i++)
    }

    /// <summary>
    /// Reveals cards for a seat from a list of card ids. The first pass removes from lstCardId, the
    /// caller's own list, every id that some card already shows, walking backwards so RemoveAt does
    /// not skip entries. The second pass gives each remaining id to the first card whose cardId is
    /// negative at that moment. Example: cards showing [5, −1, −1] with ids [5, 9] leave [9], and
    /// the second card flips to 9.
    /// </summary>
    public void PlayerFlipCards(int clientPos, List<int> lstCardId)
    {
        List<GameObject> lstGoCards = null;

        lstGoCards = (List<GameObject>)htbListCard[clientPos];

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
    /// Returns true once at least three of the seat's cards hold a non-negative cardId; a seat
    /// without a list, such as 0, gives false.
    /// </summary>
    public bool IsPlayerFlipAll3Cards(int clientPos)
    {
        List<GameObject> lstGoCards = null;

        lstGoCards = (List<GameObject>)htbListCard[clientPos];

        if (lstGoCards == null)
            return false;

        int numberHalfFlipped = 0;

        foreach (GameObject go in lstGoCards)
        {
            CardScript cardScript = go.GetComponent<CardScript>();
            if(cardScript.cardId >= 0)
                numberHalfFlipped++;
        }
        return numberHalfFlipped >= 3;
    }
}
