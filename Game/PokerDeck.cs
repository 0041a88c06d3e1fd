using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The poker table, on the card-table deck CatteDeck already lays out by server seat: two hole
/// cards a seat (htbListCard), five community cards, each seat's bet this street (a pot beside
/// it) and the common pots, whose amounts are htbCommonBlindPot.
/// </summary>
public class PokerDeck : CatteDeck {
    private const float COMMON_CARD_SCALE = 0.7f;
    private const float COMMON_CARD_STEP = 66f;

    private Hashtable htbSeatPot = new Hashtable();

    private List<GameObject> mLstCommonPot = new List<GameObject>();

    private List<GameObject> mLstCommonCard = new List<GameObject>();

    void Awake() {
        SetupPot();
    }

    /// <summary>
    /// Seats wrap by the table size, 9 or else 5, as the game lays out its avatars.
    /// </summary>
    protected override int GetTblPs(int srv6hPos, int srvPos) {
        int tblPos = srvPos - srv6hPos;
        if (tblPos < 0) {
            tblPos += (StaticData.maxPlayer == 9) ? 9 : 5;
        }
        return tblPos;
    }

    public void SetupBlindPot() {
        SetupBlindPot(gameObject);
    }

    /// <summary>
    /// One hidden pot for each of the nine server seats, under parent (xi to: the game's UI Root).
    /// </summary>
    public void SetupBlindPot(GameObject parent) {
        Object res = Resources.Load("PokerPotBlind", typeof(Object));
        for (int i = 0; i < 9; i++) {
            GameObject go = NGUITools.AddChild(parent, (GameObject)res);
            go.GetComponent<PokerPotBlind>().SetKoin(0);
            go.SetActive(false);
            htbSeatPot[i] = go;
        }
    }

    public void HideAllBindPot() {
        foreach (GameObject go in htbSeatPot.Values) {
            go.SetActive(false);
        }
    }

    public void ShowBlindPot(int srvPos) {
        GameObject go = (GameObject)htbSeatPot[srvPos];
        if (go != null) {
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Empties the seat's pot and places it beside the seat, hidden until chips reach it.
    /// </summary>
    public void PlayerInitPot(int srv6hPos, int srvPos) {
        GameObject go = (GameObject)htbSeatPot[srvPos];
        PokerPotBlind pot = go.GetComponent<PokerPotBlind>();
        pot.SetKoin(0);
        pot.SetPostion(GetSeatPotPos(srv6hPos, srvPos));
        go.SetActive(false);
    }

    /// <summary>
    /// Nine hidden common pots, main pot first, around the community cards.
    /// </summary>
    public void MatchInitCommonPot() {
        Object res = Resources.Load("PokerPotBlind", typeof(Object));
        for (int i = mLstCommonPot.Count; i < 9; i++) {
            GameObject go = NGUITools.AddChild(gameObject, (GameObject)res);
            PokerPotBlind pot = go.GetComponent<PokerPotBlind>();
            pot.SetKoin(0);
            pot.SetPostion(GetCommonPotPosOnTbl(i));
            go.SetActive(false);
            mLstCommonPot.Add(go);
        }
    }

    /// <summary>
    /// Deals the seat two face-down hole cards. My own are marked as hidden from the table, as a
    /// hidden card is in xi to; they turn face up when my ids arrive.
    /// </summary>
    public void PlayerInitCards(int srv6hPos, int srvPos, bool isMe) {
        PlayerInitCards(srv6hPos, srvPos, isMe, -1);
        PlayerInitCards(srv6hPos, srvPos, isMe, -1);
    }

    public void ClearCard(int srvPos) {
        List<GameObject> lstCard = (List<GameObject>)htbListCard[srvPos];
        if (lstCard == null) {
            return;
        }
        foreach (GameObject go in lstCard) {
            Destroy(go);
        }
        lstCard.Clear();
    }

    /// <summary>
    /// Five face-down community cards, all made at once so a deal that follows finds them, then
    /// slid to their places 0.1 s apart.
    /// </summary>
    public IEnumerator MatchInitCommonCards() {
        DestroyCommonCards();
        for (int i = 0; i < 5; i++) {
            AddCommonCard(new Vector2(0, 0));
        }
        List<GameObject> lstCard = new List<GameObject>(mLstCommonCard);
        for (int i = 0; i < lstCard.Count; i++) {
            if (lstCard[i] != null) {
                lstCard[i].GetComponent<CardScript>().MoveTo(GetCommonCardPos(i));
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Ids already face up are skipped, so the list may hold the whole board or only the new
    /// cards; each other id turns the next face-down card. Cards missing (joined mid-hand) are
    /// added in place.
    /// </summary>
    public void MatchDealCommonCards(List<int> lstCardId) {
        foreach (int cardId in lstCardId) {
            if (cardId < 0 || GetCommonCard(cardId) != null) {
                continue;
            }
            CardScript csHidden = GetCommonCard(-1);
            if (csHidden == null) {
                if (mLstCommonCard.Count >= 5) {
                    return;
                }
                csHidden = AddCommonCard(GetCommonCardPos(mLstCommonCard.Count)).GetComponent<CardScript>();
            }
            csHidden.FlipToCardId(cardId);
        }
    }

    /// <summary>
    /// Turns the seat's hole cards to the ids shown and darkens the ones left out of its best five.
    /// The hand type is shown by the game on the avatar.
    /// </summary>
    public void PlayerDoShowDown(int srv6hPos, int srvPos, List<int> lstCard, List<int> lstCardReject, int cardType) {
        PlayerFlipCards(srvPos, new List<int>(lstCard));
        List<GameObject> lstGo = (List<GameObject>)htbListCard[srvPos];
        if (lstGo == null) {
            return;
        }
        foreach (GameObject go in lstGo) {
            CardScript cs = go.GetComponent<CardScript>();
            if (cs.cardId >= 0 && lstCardReject.Contains(cs.cardId)) {
                cs.ShowBlackOverlay(true);
            }
        }
    }

    /// <summary>
    /// My cards for the hand check: my hole cards, then the community cards face up.
    /// </summary>
    public new List<int> GetLstMyCard(int srv6h) {
        List<int> lstCard = base.GetLstMyCard(srv6h);
        foreach (GameObject go in mLstCommonCard) {
            int cardId = go.GetComponent<CardScript>().cardId;
            if (cardId >= 0) {
                lstCard.Add(cardId);
            }
        }
        return lstCard;
    }

    public new void SetMyCardSelected(int srv6h, List<int> lstSelectedCard) {
        base.SetMyCardSelected(srv6h, lstSelectedCard);
        foreach (GameObject go in mLstCommonCard) {
            CardScript cs = go.GetComponent<CardScript>();
            if (cs.cardId >= 0) {
                cs.ShowSelected(lstSelectedCard.Contains(cs.cardId));
            }
        }
    }

    public void SetPokerDealer(int srv6hPos, int dealerPos) {
        if (goDealer != null) {
            Destroy(goDealer);
        }
        Object res = Resources.Load("Dealer", typeof(Object));
        goDealer = NGUITools.AddChild(gameObject, (GameObject)res);
        goDealer.transform.localPosition = GetDealerPosOnTbl(srv6hPos, dealerPos);
        lastDealer = dealerPos;
    }

    public void xoayUser(int srvPos, int newTblPos, Vector2 to) {
        xoayUser(srvPos, newTblPos, to, false);
    }

    /// <summary>
    /// Moves the seat's cards, as the base does, and its pot to the seat's new place.
    /// </summary>
    public new void xoayUser(int srvPos, int newTblPos, Vector2 to, bool isMe) {
        base.xoayUser(srvPos, newTblPos, to, isMe);
        GameObject go = (GameObject)htbSeatPot[srvPos];
        if (go != null) {
            go.GetComponent<PokerPotBlind>().MoveTo(GetIndividualPotPosOnTbl(newTblPos, to));
        }
    }

    public IEnumerator PlayerFlyChipToIndividualPot(int srv6hPos, int srvPos, long koin) {
        return PlayerFlyChipToIndividualPot(srv6hPos, srvPos, 0f, koin);
    }

    /// <summary>
    /// After the delay a chip flies from the avatar to the seat's pot, which then shows koin, the
    /// seat's whole bet this street.
    /// </summary>
    public IEnumerator PlayerFlyChipToIndividualPot(int srv6hPos, int srvPos, float delay, long koin) {
        yield return new WaitForSeconds(delay);
        Vector2 posPot = GetSeatPotPos(srv6hPos, srvPos);
        FlyChip(GetAvatarPokerScreenPos(srv6hPos, srvPos), posPot, koin);
        GameObject go = (GameObject)htbSeatPot[srvPos];
        PokerPotBlind pot = go.GetComponent<PokerPotBlind>();
        pot.SetPostion(posPot);
        pot.SetKoin(koin);
        go.SetActive(true);
    }

    /// <summary>
    /// After the delay the amount leaves the seat's pot (hidden once empty) and is added to the
    /// common pot it names.
    /// </summary>
    public IEnumerator PlayerFlyChipToCommonPot(PokerPot pokerPot, int srv6hPos, float delay) {
        yield return new WaitForSeconds(delay);
        int srvPos = (int)pokerPot.fromPosition;
        int index = (int)pokerPot.potIndex;
        GameObject goSeat = (GameObject)htbSeatPot[srvPos];
        if (goSeat != null) {
            PokerPotBlind seatPot = goSeat.GetComponent<PokerPotBlind>();
            seatPot.AddKoin(-pokerPot.money);
            if (seatPot.mKoin <= 0) {
                seatPot.SetKoin(0);
                goSeat.SetActive(false);
            }
        }
        FlyChip(GetSeatPotPos(srv6hPos, srvPos), GetCommonPotPosOnTbl(index), pokerPot.money);
        htbCommonBlindPot[index] += pokerPot.money;
        GameObject goCommon = mLstCommonPot[index];
        goCommon.GetComponent<PokerPotBlind>().SetKoin(htbCommonBlindPot[index]);
        goCommon.SetActive(true);
    }

    /// <summary>
    /// Chips of the common pot fly to a winner; the last winner of the pot empties it.
    /// </summary>
    public IEnumerator PlayerFlyingCommonPotToAvatar(int srv6hPos, int srvPos, int pot, bool isLast) {
        FlyChip(GetCommonPotPosOnTbl(pot), GetAvatarPokerScreenPos(srv6hPos, srvPos), htbCommonBlindPot[pot]);
        if (isLast) {
            htbCommonBlindPot[pot] = 0;
            mLstCommonPot[pot].GetComponent<PokerPotBlind>().SetKoin(0);
            mLstCommonPot[pot].SetActive(false);
        }
        yield break;
    }

    /// <summary>
    /// The base empties the pot amounts, the seats' cards and the dealer; this also removes the
    /// community cards and empties and hides every pot.
    /// </summary>
    public new void ResetGame() {
        base.ResetGame();
        DestroyCommonCards();
        foreach (GameObject go in mLstCommonPot) {
            go.GetComponent<PokerPotBlind>().SetKoin(0);
            go.SetActive(false);
        }
        foreach (GameObject go in htbSeatPot.Values) {
            go.GetComponent<PokerPotBlind>().SetKoin(0);
            go.SetActive(false);
        }
    }

    /// <summary>
    /// A one-shot chip showing koin that destroys itself when it arrives.
    /// </summary>
    protected void FlyChip(Vector2 from, Vector2 to, long koin) {
        Object res = Resources.Load("PokerPotBlind2", typeof(Object));
        GameObject go = NGUITools.AddChild(gameObject, (GameObject)res);
        PokerPotBlind2 chip = go.GetComponent<PokerPotBlind2>();
        chip.SetKoin(koin);
        chip.Move(from, to);
    }

    private Vector2 GetSeatPotPos(int srv6hPos, int srvPos) {
        return GetIndividualPotPosOnTbl(GetTblPs(srv6hPos, srvPos), GetAvatarPokerScreenPos(srv6hPos, srvPos));
    }

    private Vector2 GetCommonCardPos(int index) {
        return new Vector2((index - 2) * COMMON_CARD_STEP, 0);
    }

    private GameObject AddCommonCard(Vector2 pos) {
        Object loadCard = Resources.Load("Card", typeof(Object));
        GameObject goCard = NGUITools.AddChild(gameObject, (GameObject)loadCard);
        CardScript cs = goCard.GetComponent<CardScript>();
        cs.SetScale(COMMON_CARD_SCALE);
        cs.SetPostion(pos);
        cs.SetCardId(-1);
        cs.SetDepth(mLstCommonCard.Count);
        mLstCommonCard.Add(goCard);
        return goCard;
    }

    /// <summary>
    /// The first community card with this id; -1 finds the first face-down one.
    /// </summary>
    private CardScript GetCommonCard(int cardId) {
        foreach (GameObject go in mLstCommonCard) {
            CardScript cs = go.GetComponent<CardScript>();
            if (cs.cardId == cardId) {
                return cs;
            }
        }
        return null;
    }

    private void DestroyCommonCards() {
        foreach (GameObject go in mLstCommonCard) {
            Destroy(go);
        }
        mLstCommonCard.Clear();
    }
}
