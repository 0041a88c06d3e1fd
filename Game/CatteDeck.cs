/*
 * Builds, places, moves and destroys card objects for a table of up to five seats, in a coordinate
 * space 640 units tall whose width follows the camera aspect and whose origin is the screen
 * centre. Every new card is the "Card" prefab from Resources, added under this object with
 * NGUITools.AddChild and driven through its CardScript. Two families of state are kept: lists
 * indexed by client seat 0..4 (Chung, OnHand, OffHand and one shared board list), and htbListCard,
 * keyed by server position, which is filled by PlayerInitCards and read by the fold, flip,
 * selection and layout methods. Server positions become table seats through GetTblPs, and avatar
 * anchors come either from GetAvatarScreenPos or from the externally assigned delegates. SetupPot
 * must run before any method that reads htbListCard without a null check, and the delegates must
 * be assigned before the methods that invoke them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CatteDeck : GambDeck {
    /// <summary>
    /// Every BOARD_* value is a distinct power of two, so several can be OR-ed into one int and
    /// tested bit by bit.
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
    /// PlayerFold uses this as a 15-unit nudge along the axis across the fold direction, not as an
    /// angle.
    /// </summary>
    public const int ROTATE_LEFT = 15;
    public const int ROTATE_RIGHT = -15;
    public const float CARD_WIDTH_SMALL = 53.4f;
    public const float CARD_HEIGHT_SMALL = 69.600006f;
    /// <summary>
    /// The *_2 constants are exact halves of the small card size (53.4 / 2 = 26.7, 69.6 / 2 =
    /// 34.8), used to turn an edge position into a centre.
    /// </summary>
    public const float CARD_WIDTH_SMALL_2 = 26.7f;
    public const float CARD_HEIGHT_SMALL_2 = 34.800003f;
    /// <summary>
    /// The step between cards in a row: 42.72 is 0.8 of the small width and 41.76 is 0.6 of the
    /// small height, so neighbouring cards overlap.
    /// </summary>
    public const float CARD_OFFSET_X = 42.72f;
    public const float CARD_OFFSET_Y = 41.760006f;
    /// <summary>
    /// Half of the 120 x 160 avatar box that GetAvatarScreenPos assumes; it offsets cards and chips
    /// from an avatar's centre to its edge.
    /// </summary>
    public const float AVATAR_WIDTH_2 = 60;
    public const float AVATAR_HEIGHT_2 = 80;

    /// <summary>
    /// The dealer marker object; ResetGame destroys it and sets it to null.
    /// </summary>
    protected GameObject goDealer;

    public delegate Vector2 GetAvatarPokerScreenPositionDelegate(int srv6hPos, int srvPos);
    /// <summary>
    /// Supplied from outside; maps the local player's server position and another server position
    /// to that avatar's centre. PlayerInitCards, layoutCard, the dealer and chip helpers and the
    /// pot coroutine call it without a null check.
    /// </summary>
    public GetAvatarPokerScreenPositionDelegate GetAvatarPokerScreenPos;

    public delegate Vector2 Get6hCardPostionDelegate(int cardId);
    /// <summary>
    /// Supplied from outside; returns where a card with this id currently sits in the local
    /// player's hand, so a played card can start its flight from there.
    /// </summary>
    public Get6hCardPostionDelegate Get6hCardPostion;

    public delegate void DestroyListCard6hDelegate(List<int> lstCardId);
    /// <summary>
    /// Supplied from outside; asked to remove the given ids from the local player's hand once
    /// GetDropCardStartPoint has taken a card's position.
    /// </summary>
    public DestroyListCard6hDelegate DestroyListCard6h;

    /// <summary>
    /// Per-seat lists: suffix 1..5 stands for client seat 0..4. OffHand lists are only emptied by
    /// ClearCard(int, int); nothing shown adds to them.
    /// </summary>
    private List<GameObject> mLstCardOffHand1 = new List<GameObject>();
    private List<GameObject> mLstCardOffHand2 = new List<GameObject>();
    private List<GameObject> mLstCardOffHand3 = new List<GameObject>();
    private List<GameObject> mLstCardOffHand4 = new List<GameObject>();
    private List<GameObject> mLstCardOffHand5 = new List<GameObject>();

    private List<GameObject> mLstCardChung1 = new List<GameObject>();
    private List<GameObject> mLstCardChung2 = new List<GameObject>();
    private List<GameObject> mLstCardChung3 = new List<GameObject>();
    private List<GameObject> mLstCardChung4 = new List<GameObject>();
    private List<GameObject> mLstCardChung5 = new List<GameObject>();

    private List<GameObject> mLstCardOnHand1 = new List<GameObject>();
    private List<GameObject> mLstCardOnHand2 = new List<GameObject>();
    private List<GameObject> mLstCardOnHand3 = new List<GameObject>();
    private List<GameObject> mLstCardOnHand4 = new List<GameObject>();
    private List<GameObject> mLstCardOnHand5 = new List<GameObject>();

    /// <summary>
    /// Cards played to the centre. PlayerDropCard appends here, PLayerOnCard can take a card back
    /// out, and ClearCardOnBoard removes them.
    /// </summary>
    private List<GameObject> mLstCardOnBoard = new List<GameObject>();

    private Hashtable htbBlindPot = new Hashtable();

    /// <summary>
    /// Maps server position to that seat's list of card objects. SetupPot creates the keys 0..8; a
    /// position outside that range reads back as null.
    /// </summary>
    public Hashtable htbListCard = new Hashtable();

    private Hashtable htbListChip = new Hashtable();

    /// <summary>
    /// Ten pot amounts that ResetGame sets back to zero.
    /// </summary>
    public long[] htbCommonBlindPot = new long[10];

    /// <summary>
    /// Used by GetAvatarScreenPos as the margin on both the vertical and the horizontal edges.
    /// </summary>
    public int PADDING_TOP = 20;

    public int PADDING_LEFT = 10;

    public int PADDING_RIGHT = 10;

    /// <summary>
    /// Server position of the seat holding the dealer marker, or -1 when no seat has it.
    /// </summary>
    protected int lastDealer = -1;

    public CatteDeck() {
    }

    /// <summary>
    /// Replaces htbListCard with a fresh table of nine empty lists under keys 0..8. Old card
    /// objects are not destroyed here, so call ClearCard or ResetGame first if cards are still on
    /// screen.
    /// </summary>
    public void SetupPot() {
        htbListCard = new Hashtable();
        for (int i = 0; i <=8; i++) {
            htbListCard.Add(i, new List<GameObject>());
        }
    }

    /// <summary>
    /// Zeroes the pots, destroys and empties every list in htbListCard, and removes the dealer
    /// marker. The null check lets it run before SetupPot without error; the seat-indexed lists are
    /// left as they are.
    /// </summary>
    public void ResetGame() {
        //clear pots
        for (int i = 0; i < 10; i++) {
            htbCommonBlindPot[i] = 0;
        }
        for (int i = 0; i < 9; i++) {
            List<GameObject> lstCard = (List<GameObject>)htbListCard[i];
            if (lstCard != null) {
                foreach (GameObject go in lstCard) {
                    Destroy(go);
                }
                lstCard.Clear();
            }
        }

        if (goDealer!= null) {
            Destroy(goDealer);
            goDealer = null;
        }
        lastDealer = -1;
    }

    /// <summary>
    /// Drops the dealer marker only when the leaving seat is the recorded dealer, so a leaving
    /// non-dealer keeps the marker where it is.
    /// </summary>
    public void  RemoveDealerWhenPlayerLeave(int srvPos) {
        if (srvPos == lastDealer) {
            if (goDealer != null) {
                Destroy(goDealer);
            }
            lastDealer = -1;
        }
    }

    /*
    Vi tri cua cac avatar tren game, tinh tu giua ban co
    */
    public Vector2 GetAvatarScreenPos(int sittingPos) {
        // Seat anchors for a five-seat layout. With a 16:9 camera w is about 1137.78, so
        // spaceAvatarVet = (1137.78 - 240 - 480) / 3 is about 139.26. Seat 0 lands at (0, -170),
        // seat 1 at about (-488.89, 0), seat 2 at about (-208.89, 220), seat 3 at its mirror
        // (208.89, 220) and seat 4 at about (468.89, 0). Any other value returns (0, 0).
        float h = 640;
        float w = h * UICamera.mainCamera.aspect;
        float heiAvatar = 160;
        float widAvatar = 120;
        float spaceAvatarVet = (w - 240 - 4 * widAvatar) / 3;
        int paddingTop = 70;
        Vector2 pos = new Vector2(0, 0);

        if (sittingPos == 0) {//bottom center
            pos.x = 0;
            pos.y =  -(h - paddingTop - (h / 2) - (heiAvatar / 2));
        } else if (sittingPos == 1) {//left
            pos.x = -(w - PADDING_TOP - (w / 2) - (widAvatar / 2));
            pos.y = 0;
        } else if (sittingPos == 2) {//left top
            pos.x = (-(spaceAvatarVet / 2) - spaceAvatarVet);
            pos.y = (h - PADDING_TOP - (h / 2) - (heiAvatar / 2));
        } else if (sittingPos == 3) {//right top
            pos.x = (spaceAvatarVet / 2) + spaceAvatarVet;
            pos.y = (h - PADDING_TOP - (h / 2) - (heiAvatar / 2));
        } else if (sittingPos == 4) {//right
            pos.x = (w - PADDING_TOP - (w / 2) - (widAvatar / 2) - 20);
            pos.y = 0;
        }
        return pos;
    }

    /// <summary>
    /// Seats 1..4 start a played card at their avatar. Seat 0 starts it where the card sits in the
    /// local hand and asks for that hand card to be removed, so the card is never drawn twice.
    /// Without the delegates, or for an unknown seat, it returns (0, 0).
    /// </summary>
    private Vector2 GetDropCardStartPoint(int clientPos, int cardId) {
        Vector2 posAvt = GetAvatarScreenPos(clientPos);

        float x = 0;
        float y = 0;

        switch (clientPos) {
            case 1:
            case 2:
            case 3:
            case 4:
                x = posAvt.x;
                y = posAvt.y;
                break;
            case 0:
                if (Get6hCardPostion != null) {
                    Vector2 v = Get6hCardPostion(cardId);
                    if (DestroyListCard6h != null) {
                        DestroyListCard6h(new List<int> { cardId });
                    } else {
                        Debug.Log("DestroyListCard6h is nulllllllllllllllllllllllllllll");
                    }
                    return v;
                } else {
                    Debug.Log("Get6hCardPostion is nulllllllllllllllllllllllllllll");
                }
                break;
        }
        return new Vector2(x, y);
    }

    /// <summary>
    /// Reveals one face-down Chung card of the seat. The loop keeps the last card whose id is -1,
    /// so with several hidden cards the newest one gets the id; when no card is hidden, nothing
    /// changes.
    /// </summary>
    public void PlayerFlipCard(int clientPos, int cardId) {
        List<GameObject> listCard=null;
        switch (clientPos) {
            case 0:
                listCard = mLstCardChung1;
                break;
            case 2:
                listCard = mLstCardChung3;
                break;
            case 3:
                listCard = mLstCardChung4;
                break;
            case 1:
                listCard = mLstCardChung2;
                break;
            case 4:
                listCard = mLstCardChung5;
                break;
            default:
                break;
        }
        CardScript tmpCardScript = null;
        if (listCard != null) {
            //tim card de lat
            foreach (GameObject go in listCard) {
                CardScript cs = go.GetComponent<CardScript>();
                // Every later match overwrites tmpCardScript, so the card nearest the end of the
                // list wins.
                if (cs.cardId == -1) {
                    tmpCardScript = cs;
                }
            }
        }
        if (tmpCardScript != null) {
            tmpCardScript.SetCardId(cardId);
        }
    }

    /// <summary>
    /// Adds one card to the seat's Chung pile and lays out the whole pile again as a diagonal run.
    /// Each card is 42.72 right and 41.76 below the one before it, and depth rises along the run so
    /// later cards draw on top. An unknown seat creates a card at (0, 0) that no list tracks.
    /// </summary>
    public void PlayerChungCard(int clientPos, int cardId, int typeCard) {
        float screenWidth = 640 * UICamera.mainCamera.aspect;
        float screenHeight = 640;

        Vector2 posAvatar = GetAvatarScreenPos(clientPos);

        float paddingCard = 30;
        float startX = 0;
        float startY = 0;
        float w = 0;
        float count = 0;
        List<GameObject> lstCard = null;
        Object loadCard = Resources.Load("Card", typeof(Object));
        GameObject goCard = NGUITools.AddChild(gameObject, (GameObject)loadCard);
        CardScript cs = goCard.GetComponent<CardScript>();
        cs.SetPostion(new Vector2(0, 0));
        cs.SetCardId(cardId);
        // The local seat's Chung cards are drawn larger (0.8) than the other seats' (0.6).
        if (clientPos == 0) {
            cs.SetScale(0.8f);
        } else {
            cs.SetScale(0.6f);
        }

        switch (clientPos) {
            case 0:
                mLstCardChung1.Add(goCard);
                count = mLstCardChung1.Count;
                // The start moves right as the pile grows, by half a card width per card. With two
                // cards, startX = 2 * 26.7 / 2 = 26.7 and startY = -320 + 108 = -212, so the cards
                // sit at (26.7, -212) and (69.42, -253.76).
                startX = (count * CARD_WIDTH_SMALL_2) / 2;
                startY = -screenHeight/2+50+58;
                lstCard = mLstCardChung1;
                break;
            case 2:
                mLstCardChung3.Add(goCard);
                startX = posAvatar.x + AVATAR_WIDTH_2 + paddingCard + CARD_WIDTH_SMALL_2;
                startY = screenHeight/2- CARD_HEIGHT_SMALL_2- paddingCard;
                lstCard = mLstCardChung3;
                break;
            case 3:
                mLstCardChung4.Add(goCard);
                startX = posAvatar.x + AVATAR_WIDTH_2 + paddingCard + CARD_WIDTH_SMALL_2;
                startY = screenHeight / 2- CARD_HEIGHT_SMALL_2 - paddingCard;
                lstCard = mLstCardChung4;
                break;
            case 1:
                mLstCardChung2.Add(goCard);
                // Seat 1 is on the left edge, so the run starts a fixed distance in from
                // -screenWidth / 2 rather than from the avatar.
                startX = -screenWidth / 2 + paddingCard + CARD_WIDTH_SMALL_2+85.44f;
                startY = posAvatar.y - CARD_HEIGHT_SMALL;
                lstCard = mLstCardChung2;
                break;
            case 4:
                mLstCardChung5.Add(goCard);
                w = CARD_WIDTH_SMALL;
                // Seat 4 is on the right edge, so the run starts to the left of the avatar by half
                // an avatar, the padding and one card width.
                startX = posAvatar.x - AVATAR_WIDTH_2 - paddingCard - w + CARD_WIDTH_SMALL_2;
                startY = posAvatar.y - CARD_HEIGHT_SMALL;
                lstCard = mLstCardChung5;
                break;
            default:
                break;
        }

        int depth = 0;
        if (lstCard != null) {
            foreach (GameObject go in lstCard) {
                CardScript f = go.GetComponent<CardScript>();
                f.SetPostion(new Vector2(startX, startY));
                // When a known card (id not -1) arrives with typeCard 0, every card already in the
                // pile is marked isCatched, not just the new one.
                if(cardId != -1 && typeCard == 0) {
                    f.isCatched = true;
                }
                f.SetDepth(depth);
                startX += CARD_OFFSET_X;
                startY -= CARD_OFFSET_Y;
                depth++;
            }
        }
    }

    /// <summary>
    /// Creates a card at the seat's start point (for seat 0 this takes the card out of the local
    /// hand), adds it to the board list, and sends it toward the centre. The card is added to the
    /// board before it moves, so ClearCardOnBoard can reach it while it is in flight.
    /// </summary>
    public void PlayerDropCard(int clientPos, int cardId) {
        Debug.Log(" ------ PlayerDropCard client pos "+ clientPos);
        Vector2 posStart = GetDropCardStartPoint(clientPos, cardId);
        Object loadCard = Resources.Load("Card", typeof(Object));
        GameObject goCard = NGUITools.AddChild(gameObject, (GameObject)loadCard);
        CardScript cs = goCard.GetComponent<CardScript>();
        cs.SetPostion(posStart);
        cs.SetCardId(cardId);
        cs.SetScale(0.7f);
        mLstCardOnBoard.Add(goCard);
        cs.MoveTo(new Vector2(0, 0));
    }


    //chia 1 la
    public void PLayerOnCard(int clientPos, int cardId, bool isOnBoard, bool isWin) {
        Debug.Log("======= on card for cPos "+ clientPos+ " ---- cardId "+ cardId+ "----- isOnboard"+ isOnBoard);
        Vector2 posStart = new Vector2(0, 0);
        GameObject goCard = null;
        if (isOnBoard) {
            foreach (GameObject go in mLstCardOnBoard) {
                CardScript cs = go.GetComponent<CardScript>();
                // The loop does not break, so when two board cards share an id, the last one is
                // taken.
                if (cs.cardId == cardId) {
                    goCard = go;
                }
            }
            if (goCard != null) {
                // transform.position is a world-space Vector3; it is narrowed to a Vector2 here
                // and passed to SetPostion as the start point.
                posStart = goCard.transform.position;
                mLstCardOnBoard.Remove(goCard);
            } else {
                Object loadBoardCard = Resources.Load("Card", typeof(Object));
                goCard = NGUITools.AddChild(gameObject, (GameObject)loadBoardCard);
            }

        } else {
            Object loadCard = Resources.Load("Card", typeof(Object));
            goCard = NGUITools.AddChild(gameObject, (GameObject)loadCard);
            posStart = GetDropCardStartPoint(clientPos, cardId);
        }
        
        // Seat -1 is not a player, so the card goes back on the board list and is not added to any
        // hand by the switch below.
        if (clientPos == -1) { 
            mLstCardOnBoard.Add(goCard);
        }
        CardScript cs1 = goCard.GetComponent<CardScript>();

        cs1.SetPostion(posStart);
        cs1.SetCardId(cardId);
        cs1.SetScale(0.6f);
        // When the seat is not the winner, the local seat's card gets SetCatched and its face
        // stays visible, while other seats' cards lose their id and show as face down.
        if (!isWin) {
            if (clientPos == 0) {
                cs1.SetCatched();
            } else {
                cs1.SetCardId(-1);
            }
        }
        
        switch (clientPos) {
            case 0:
                mLstCardOnHand1.Add(goCard);
                break;
            case 1:
                mLstCardOnHand2.Add(goCard);
                break;
            case 2:
                mLstCardOnHand3.Add(goCard);
                break;
            case 3:
                mLstCardOnHand4.Add(goCard);
                break;
            case 4:
                mLstCardOnHand5.Add(goCard);
                break;
            default:
                break;
        }

        // The full row is laid out again with animation, so cards already in the hand slide over
        // to make room.
        LayoutOnHandCard(clientPos, true, isWin);
    }

    /// <summary>
    /// Lays out a seat's on-hand row left to right with a 42.72 step and rising depth. animated
    /// chooses MoveTo over an instant SetPostion; isWin is not read here.
    /// </summary>
    private void LayoutOnHandCard(int clientPos, bool animated, bool isWin) {
        float screenWidth = 640 * UICamera.mainCamera.aspect;
        float screenHeight = 640;

        Vector2 posAvatar = GetAvatarScreenPos(clientPos);

        float paddingCard = 5;
        float startX = 0;
        float startY = 0;
        float w = 0;
        float count=0;
        List<GameObject> lstCard = null;
        switch (clientPos) {
            case 0:
                count = mLstCardOnHand1.Count;
                // Seat 0 is centred on x = 0. With three cards, w = 53.4 + 2 * 42.72 = 138.84 and
                // startX = -69.42 + 26.7 = -42.72, so the cards sit at -42.72, 0 and 42.72. startY
                // = -320 + 50 + 116 + 69.6 = -84.4.
                w = CARD_WIDTH_SMALL +  (count - 1) * CARD_OFFSET_X;
                startX = 0 - w/2 + CARD_WIDTH_SMALL_2;
                startY = -screenHeight / 2 + 50 + 116 +CARD_HEIGHT_SMALL;
                lstCard = mLstCardOnHand1;
                break;
            case 2:
                count = mLstCardOnHand3.Count ;
                // The top seats centre the row on the avatar, shifting left by half a step for
                // each extra card, and place it 129.6 below the avatar.
                startX = posAvatar.x - (count - 1)*CARD_OFFSET_X/2;
                startY = posAvatar.y - CARD_HEIGHT_SMALL - paddingCard * 12;
                lstCard = mLstCardOnHand3;
                break;
            case 3:
                count = mLstCardOnHand4.Count;
                startX = posAvatar.x - (count - 1) * CARD_OFFSET_X / 2;
                startY = posAvatar.y - CARD_HEIGHT_SMALL - paddingCard * 12;
                lstCard = mLstCardOnHand4;
                break;
            case 1:
                // Seat 1 does not set count: its row starts 85.1 right of the avatar and only
                // grows to the right.
                startX = posAvatar.x + paddingCard + 80.100006f;
                startY = posAvatar.y ;
                lstCard = mLstCardOnHand2;
                break;
            case 4:
                count = mLstCardOnHand5.Count;
                w = CARD_WIDTH_SMALL + (count - 1) * CARD_OFFSET_X;
                // Seat 4 grows leftward. The last card always lands at avatar x - 91.7, because
                // startX takes off the full row width and each card then adds one step back.
                startX = posAvatar.x - AVATAR_WIDTH_2 - paddingCard - w + CARD_WIDTH_SMALL_2;
                startY = posAvatar.y;
                lstCard = mLstCardOnHand5;
                break;
            default:
                break;
        }

        int depth = 0;
        if (lstCard != null) {
            foreach (GameObject go in lstCard) {
                CardScript f = go.GetComponent<CardScript>();

                if (!animated) {
                    f.SetPostion(new Vector2(startX, startY));
                } else {
                    
                    f.MoveTo(new Vector2(startX, startY));
                }
                f.SetDepth(depth);
                startX +=  CARD_OFFSET_X;
                depth++;
            }
        }
    }

    /// <summary>
    /// Destroys and forgets every card: all lists in htbListCard plus the Chung, OnHand and board
    /// lists. The first loop reads keys 0..8 without a null check, so SetupPot must have run first.
    /// </summary>
    public void ClearCard() {
        //destroy tat ca cac bai dang chia
        for (int i = 0; i <= 8; i++) {
            List<GameObject> lstCard = (List<GameObject>)htbListCard[i];
            // Walking backwards keeps the indices valid while items are removed from the same
            // list.
            for (int j = lstCard.Count - 1; j >= 0; j--) {
                GameObject go = lstCard[j];
                lstCard.Remove(go);
                Destroy(go);
            }
        }

        foreach (GameObject go in mLstCardChung1) {
            Destroy(go);
        }
        foreach (GameObject go in mLstCardChung2) {
            Destroy(go);
        }
        foreach (GameObject go in mLstCardChung3) {
            Destroy(go);
        }
        foreach (GameObject go in mLstCardChung4) {
            Destroy(go);
        }
        foreach (GameObject go in mLstCardChung5) {
            Destroy(go);
        }
        mLstCardChung1.Clear();
        mLstCardChung2.Clear();
        mLstCardChung3.Clear();
        mLstCardChung4.Clear();
        mLstCardChung5.Clear();
        //on card
        foreach (GameObject go in mLstCardOnHand1) {
            Destroy(go);
        }
        foreach (GameObject go in mLstCardOnHand2) {
            Destroy(go);
        }
        foreach (GameObject go in mLstCardOnHand3) {
            Destroy(go);
        }
        foreach (GameObject go in mLstCardOnHand4) {
            Destroy(go);
        }
        foreach (GameObject go in mLstCardOnHand5) {
            Destroy(go);
        }
        mLstCardOnHand1.Clear();
        mLstCardOnHand2.Clear();
        mLstCardOnHand3.Clear();
        mLstCardOnHand4.Clear();
        mLstCardOnHand5.Clear();
        foreach (GameObject go in mLstCardOnBoard) {
            Destroy(go);
        }
        mLstCardOnBoard.Clear();
    }

    //Hien tai da ban 1 la bai
    public void ClearCardOnBoard() {
        foreach (GameObject go in mLstCardOnBoard) {
            Destroy(go);
        }
        mLstCardOnBoard.Clear();
    }

    /// <summary>
    /// Removes the first board card with this id. The break right after Remove stops the foreach
    /// before its enumerator sees the list change; a missing id leaves everything as it is.
    /// </summary>
    public void ClearCardOnBoard(int cardId) {
        Debug.Log("--------clear card id on board " + cardId);
        foreach (GameObject go in mLstCardOnBoard) {
            if (go != null) {
                CardScript cs = go.GetComponent<CardScript>();
                if (cs.cardId == cardId) {
                    Destroy(go);
                    mLstCardOnBoard.Remove(go);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Clears one seat completely: its htbListCard list by server position, then its Chung, OffHand
    /// and OnHand lists by client position. htbListCard must hold srvPos, because the cast result
    /// is used without a null check.
    /// </summary>
    public void ClearCard(int clientPos, int srvPos) {
        List<GameObject> lstCard = (List<GameObject>)htbListCard[srvPos];
        for (int j = lstCard.Count - 1; j >= 0; j--) {
            GameObject go = lstCard[j];
            CardScript cs = go.GetComponent<CardScript>();
            Debug.Log("------- cs destroy "+cs.cardId);
            Destroy(go);
        }

        switch (clientPos) {
            case 0:
                //chung
                foreach (GameObject go in mLstCardChung1) {
                    Destroy(go);
                }
                mLstCardChung1.Clear();
                //offhand
                foreach (GameObject go in mLstCardOffHand1) {
                    Destroy(go);
                }
                mLstCardOffHand1.Clear();
                foreach (GameObject go in mLstCardOnHand1) {
                    Destroy(go);
                }
                mLstCardOnHand1.Clear();
                break;
            case 1:
                //chung
                foreach (GameObject go in mLstCardChung2) {
                    Destroy(go);
                }
                mLstCardChung2.Clear();
                //offhand
                foreach (GameObject go in mLstCardOffHand2) {
                    Destroy(go);
                }
                mLstCardOffHand2.Clear();
                foreach (GameObject go in mLstCardOnHand2) {
                    Destroy(go);
                }
                mLstCardOnHand2.Clear();
                break;
            case 2:
                //chung
                foreach (GameObject go in mLstCardChung3) {
                    Destroy(go);
                }
                mLstCardChung3.Clear();
                //offhand
                foreach (GameObject go in mLstCardOffHand3) {
                    Destroy(go);
                }
                mLstCardOffHand3.Clear();
                foreach (GameObject go in mLstCardOnHand3) {
                    Destroy(go);
                }
                mLstCardOnHand3.Clear();
                break;
            case 3:
                //chung
                foreach (GameObject go in mLstCardChung4) {
                    Destroy(go);
                }
                mLstCardChung4.Clear();
                //offhand
                foreach (GameObject go in mLstCardOffHand4) {
                    Destroy(go);
                }
                mLstCardOffHand4.Clear();
                foreach (GameObject go in mLstCardOnHand4) {
                    Destroy(go);
                }
                mLstCardOnHand4.Clear();
                break;
            case 4:
                //chung
                foreach (GameObject go in mLstCardChung5) {
                    Destroy(go);
                }
                mLstCardChung5.Clear();
                //offhand
                foreach (GameObject go in mLstCardOffHand5) {
                    Destroy(go);
                }
                mLstCardOffHand5.Clear();
                foreach (GameObject go in mLstCardOnHand5) {
                    Destroy(go);
                }
                mLstCardOnHand5.Clear();
                break;
            default:
                break;
        }
        // The hashtable list is emptied only after its objects are destroyed. Destroy takes effect
        // at the end of the frame, so the list still holds valid references until this point.
        lstCard.Clear();
    }

    /// <summary>
    /// Slides a seat's cards to a new anchor when the seat moves. The row is tight: offset = 26.7 *
    /// 0.5 = 13.35 per card, and it starts at to.x - 40.05 / 2 + 13.35 = to.x - 6.675, 10 units
    /// below to.y.
    /// </summary>
    public void xoayUser(int srvPos, int newTblPos, Vector2 to, bool isMe) {
        //try xoay list card
        Debug.Log("------xoay card = "+ srvPos+"|"+newTblPos+"|"+to.x+"|"+to.y);

        List<GameObject> listCard = (List<GameObject>)htbListCard[srvPos];
        if (listCard == null) {
            return;
        }
        float wCard = CARD_WIDTH_SMALL_2;
        float offset = wCard * 0.5f;
        float cardW = wCard + offset;
        float startY = to.y;
        float startX = 0;
        startX = to.x - cardW / 2 + wCard / 2;
        startY = to.y;
        startY -= 10;
        
        // For 9- and 5-seat tables the row shifts one half-avatar right for the listed seats and
        // left for the rest; other table sizes get no shift.
        if( StaticData.maxPlayer == 9) {
            if (newTblPos == 0 || newTblPos == 1 || newTblPos == 2 || newTblPos == 3 || newTblPos == 4 || newTblPos == 5 || newTblPos == 8) {
                startX += AVATAR_WIDTH_2;
            } else {
                startX -= AVATAR_WIDTH_2;
            }
        }else if (StaticData.maxPlayer == 5) {
            if (newTblPos == 0 || newTblPos == 1 || newTblPos == 2 || newTblPos == 3) {
                startX += AVATAR_WIDTH_2;
            } else {
                startX -= AVATAR_WIDTH_2;
            }
        }

        float cx = startX;
        for (int i = 0; i < listCard.Count; i++) {
            GameObject gob = listCard[i];
            CardScript cs = gob.GetComponent<CardScript>();
            cs.MoveTo(new Vector2(cx, startY));
            cx += offset;
        }

        float fromX = 3;
        float fromY = 35;
        float widChip = 100;
        float heiChip = 40;
        Vector2 toChip = GetIndividualChipPosOnTbl(newTblPos, to);
        float toChipX = toChip.x;
        float toChipY = toChip.y;

        Vector2 toPot = GetIndividualPotPosOnTbl(newTblPos, to);
        float toPotX = toPot.x;
        float toPotY = toPot.y;

    }

    /// <summary>
    /// Two passes: the first clears selection on every known card, the second selects those whose
    /// id is in lstSelectedCard. Cards with id -1 are never touched, and a duplicate id in the list
    /// only selects the same card twice.
    /// </summary>
    public void SetMyCardSelected(int srv6h, List<int> lstSelectedCard) {
        List<GameObject> listCard = (List<GameObject>)htbListCard[srv6h];
        if (listCard != null) {
            foreach (GameObject go in listCard) {
                CardScript cs = go.GetComponent<CardScript>();
                if (cs.cardId != -1) {
                    cs.ShowSelected(false);
                }
            }
            foreach (GameObject go in listCard) {
                CardScript cs = go.GetComponent<CardScript>();
                if (cs.cardId != -1) {
                    for (int i = 0; i < lstSelectedCard.Count; i++) {
                        if (cs.cardId == lstSelectedCard[i]) {
                            cs.ShowSelected(true);
                        }
                    }
                }
            }
        }
    }

    // get card id cho trang danh sach
    public List<int> GetLstMyCard(int srv6h) {
        List<int> listCard = new List<int>();
        List<GameObject> list = (List<GameObject>)htbListCard[srv6h];
        if (list == null) {
            return listCard;
        }

        foreach (GameObject go in list) {
            CardScript cs = go.GetComponent<CardScript>();
            if (cs.cardId != -1) {
                listCard.Add(cs.cardId);
            }
        }
        return listCard;
    }

    //===========Player fold===========
    public void PlayerFold(int srv6hPos, int srvPos) {
        Debug.Log("------player fold = " + srvPos);
        List<GameObject> listCard = (List<GameObject>)htbListCard[srvPos];
        if (listCard == null) {
            return;
        }
        if (listCard.Count != 2) {
            return;
        }
        int tblPos = GetTblPs(srv6hPos, srvPos);
        float cardWidthMove = 50;
        int rotateLeft = ROTATE_LEFT;

        float startX = listCard[0].transform.localPosition.x;
        float startY = listCard[0].transform.localPosition.y;

        // The distance from card 0 to card 1 is captured so both cards keep the same spacing after
        // the move.
        float distanceHideCardX = listCard[1].transform.localPosition.x - startX;
        float distanceHideCardY = listCard[1].transform.localPosition.y - startY;

        if (StaticData.maxPlayer == 9) {

            switch (tblPos) {
                case 0:
                    startX += rotateLeft;
                    startY += cardWidthMove;
                    break;
                case 1:
                    startX += rotateLeft;
                    startY += cardWidthMove;
                    break;
                case 2:
                    startX += cardWidthMove;
                    startY += rotateLeft;
                    break;
                case 3:
                    startX += rotateLeft;
                    startY -= cardWidthMove;
                    break;
                case 4:
                    startX += rotateLeft;
                    startY -= cardWidthMove;
                    break;
                case 5:
                    startX += rotateLeft;
                    startY -= cardWidthMove;
                    break;
                case 6:
                    startX -= rotateLeft;
                    startY -= cardWidthMove;
                    break;
                case 7:
                    startX -= cardWidthMove;
                    startY += rotateLeft;
                    break;
                case 8:
                    startX -= rotateLeft;
                    startY += cardWidthMove;
                    break;
            }
        } else if (StaticData.maxPlayer == 5) {
            // On a 5-seat table the direction follows the seat: seat 1 moves +50 in x and +15 in
            // y, seat 4 moves -50 in x and +15 in y, and seats 2 and 3 move down by 50.
            switch (tblPos) {
                case 0:
                    startX += rotateLeft;
                    startY += cardWidthMove;
                    break;
                case 1:
                    startX += cardWidthMove;
                    startY += rotateLeft;
                    break;
                case 2:
                    startX += rotateLeft;
                    startY -= cardWidthMove;
                    break;
                case 3:
                    startX -= rotateLeft;
                    startY -= cardWidthMove;
                    break;
                case 4:
                    startX -= cardWidthMove;
                    startY += rotateLeft;
                    break;
            }
        }

        // Always removing index 0 walks the list from the front, so each card gets the next step
        // of the preserved spacing.
        while (listCard.Count > 0) {
            GameObject go = listCard[0];
            CardScript f = go.GetComponent<CardScript>();

            f.MoveTo(new Vector2(startX, startY), true);

            startX += distanceHideCardX;
            startY += distanceHideCardY;
            listCard.Remove(go);
        }
    }

    //===========Player init cards===========
    public void PlayerInitCards(int srv6hPos, int srvPos, bool isHide, int cardId) {

        int tblPos = GetTblPs(srv6hPos, srvPos);

        float wCardSmall = 62.3f;
        float offsetCard = wCardSmall * 1.45f;
        float cardW = wCardSmall + offsetCard;
        Vector2 posAvatar = GetAvatarPokerScreenPos(srv6hPos, srvPos);
        float startY = posAvatar.y;
        float startX = 0;

        List<GameObject> listCard = (List<GameObject>)htbListCard[srvPos];
        if (listCard == null || listCard.Count >= 5) {
            return;
        }

        // Each card already held pushes the first target 62.3 / 1.2 (about 51.92) units to the
        // right.
        startX = posAvatar.x + wCardSmall / 1.2f * listCard.Count;
        startY = posAvatar.y - wCardSmall / 2;

        startY -= 10;

        if (tblPos == 0) {
            startX -= 180;
        } else if (tblPos == 1 || tblPos == 2 || tblPos == 3 ) {
            startX += AVATAR_WIDTH_2;
        } else {
            startX -= AVATAR_WIDTH_2;
        }

        float cx = startX;
        Debug.Log("player init card = "+ StaticData.maxPlayer + "|"+startX + "|" + startY + "|" + tblPos);

        int depth = 10;
        Object loadCard = Resources.Load("Card", typeof(Object));
        GameObject goCard;
        goCard = NGUITools.AddChild(gameObject, (GameObject)loadCard);
        CardScript cs = goCard.GetComponent<CardScript>();
        // 62.3 / 89 is about 0.7, which scales the 89-wide card art down to the small width.
        cs.SetScale(wCardSmall * 1f / 89);
        cs.SetPostion(new Vector2(0, 0));
        cs.SetCardId(-1);
        // The card flies from the centre. The layout call at the end issues a new MoveTo for every
        // card in the list, this one included.
        cs.MoveTo(new Vector2(cx, startY));

        cx += cardW;
        cs.SetDepth(depth);
        depth = depth + 3;

        listCard.Add(goCard);
        //try lat the
        if (cardId > -1) {
            cs.FlipToCardId(cardId);
        }

        if (isHide) {
            cs.SetCatched();
        }
        //layout lai 
        if (tblPos == 0) {
            layoutCard6h(srvPos);
        } else {
            layoutCard(srv6hPos, srvPos);
        }
    }


    /// <summary>
    /// Centres the local hand on screen at full scale with an 80.1 step. If the row would be wider
    /// than the screen, the step shrinks to fit. With w about 1137.78 and five cards the row is
    /// 409.4 wide and runs from x = -160.2 to 160.2 at y = 80 + 58 - 320 = -182.
    /// </summary>
    private void layoutCard6h(int srvPos) {
        //layout lai 
        List<GameObject> listCard = (List<GameObject>)htbListCard[srvPos];
        if (listCard == null) {
            return;
        }
        float scale = 1;
        float h = 640;
        float w = h * UICamera.mainCamera.aspect;

        float offset = 80.1f * scale;
        int countCard = listCard.Count;
        float cardAllW = 89 * scale + (countCard - 1) * offset;
        // Fifteen cards at 80.1 need 1210.4 units, so on that width the step becomes (1137.78 -
        // 89) / 14, about 74.91. A single card is 89 wide and never reaches this branch, which
        // keeps the division off zero.
        if (cardAllW > w) {
            offset = (w - 89 * scale) / (countCard - 1);
            cardAllW = 89 * scale + (countCard - 1) * offset;
        }
        float startY = AVATAR_HEIGHT_2 + 116*scale/2;
        float startX = (w - cardAllW) / 2 + 89 * scale / 2;
        float sfY = startY - h/ 2;
        float sfX = startX - w/ 2;
        float cx = sfX;

        int depth = 1;
        float selYOffset = CARD_HEIGHT_SMALL_2;
        float timeAnimationWhenMove = 0;
        foreach (GameObject go in listCard) {
            CardScript cs = go.GetComponent<CardScript>();
            cs.SetScale(scale);
            float cy = sfY;
            // A selected card sits 34.8 units higher than the rest of the row.
            if (cs.selected) {
                cy += selYOffset;
            }
            
            cs.MoveTo(new Vector2(cx, cy));
            cx += offset;
            cs.SetDepth(depth);
            depth++;
            timeAnimationWhenMove += 0.1f;
        }
    }

    /// <summary>
    /// Lays out another seat's hand next to its avatar with a fixed 55.625 step. Seats 0 and
    /// anything above 4 keep x and y at 0, so their cards go toward (0, 0). The list must exist,
    /// because Count is read without a null check.
    /// </summary>
    private void layoutCard(int srv6hPos, int svPos) {
        Debug.Log("------- init card for srv6hPos "+srv6hPos +" svPos "+svPos);
        int tblPos = GetTblPs(srv6hPos, svPos);
        List<GameObject> listCard = (List<GameObject>)htbListCard[svPos];
        int countCard = listCard.Count;

        float x = 0;
        float y = 0;
        float cardW = 0;
        float scale = 0.8f;
        float scale2 = 0.7f;
        float w = 640 * UICamera.mainCamera.aspect;
        float h = 640;
        float xGap = 0;
        int padding = 4;

        int cardHW = 60;
        int cardHW2 = 60;
        int cardSmallOffset = 5;
        Vector2 posAvatar = GetAvatarPokerScreenPos(srv6hPos, svPos);

        switch (tblPos) {
            case 1:
                // For seat 1 cardW does not affect x or y; the row starts 80.2 right of the avatar
                // and 20 below it.
                cardW = Mathf.CeilToInt((float)countCard / 5);
                x = posAvatar.x + padding + cardSmallOffset + 89 * scale;
                y = posAvatar.y - padding * 5;
                break;
            case 2:
                cardW = (countCard - 1) * scale * 89;
                x = posAvatar.x - cardW / 2;
                y = posAvatar.y - 116 - padding * 0;
                break;
            case 3:
                cardW = (countCard - 1) * scale * 89;
                x = posAvatar.x - cardW / 2 ;
                y = posAvatar.y - 116 - padding * 0;
                break;
            case 4:
                // Seat 4 starts count * 71.2 left of the avatar, so the start moves further left
                // as cards are added.
                cardW = (countCard) * scale * 89;
                x = posAvatar.x - cardW;
                y = posAvatar.y - padding * 5;
                break;
        }
        float cx = x;
        Debug.Log("------- init card for pos " + tblPos+" xCard "+cx);
        

        foreach (GameObject go in listCard) {
            CardScript cs = go.GetComponent<CardScript>();
            cs.MoveTo(new Vector2(cx, y));
            cx += 55.625f;
        }

    }

    /// <summary>
    /// Reveals at most one card at the end of a game. Among the first arrCardId.Count cards it
    /// takes the last face-down one, and from arrCardId the last id that is not already shown. With
    /// ids [12, -1] and arrCardId [12, 30], the second card flips to 30. The list must hold at
    /// least arrCardId.Count cards, or listCard[i] throws.
    /// </summary>
    public void cardForSvpos(int srv6hPos, int svPos, List<int> arrCardId) {
        Debug.Log("------Flip card end game svPos " + svPos);
        List<GameObject> listCard = (List<GameObject>)htbListCard[svPos];

        CardScript csCardNeed = null;
        int cardIdNeedFlip = -1;

        List<int> lstCardId = new List<int>();
        foreach (GameObject go in listCard) {
            CardScript cs = go.GetComponent<CardScript>();
            lstCardId.Add(cs.cardId);
        }

        for (int i = 0; i < arrCardId.Count; i++) {
            GameObject goCard = listCard[i];
            CardScript cs = goCard.GetComponent<CardScript>();
            if (cs.cardId == -1) {
                csCardNeed = cs;
            }
            if (!lstCardId.Contains(arrCardId[i])) {
                cardIdNeedFlip = arrCardId[i];
            }
        }

        if (csCardNeed!=null && cardIdNeedFlip>-1) { 
            Debug.Log("------Flip card ID " + cardIdNeedFlip);
            csCardNeed.FlipToCardId(cardIdNeedFlip);
        }
    }

    /// <summary>
    /// A coroutine, so it must be started with StartCoroutine. It waits delay seconds, then works
    /// out the seat, its avatar anchor and the pot's slot from GetCommonPotPosOnTbl.
    /// </summary>
    public IEnumerator PlayerFlyingCommonPotToAvatar(int srv6hPos, int srvPos, int pot, bool hide, float delay) {
        yield return new WaitForSeconds(delay);
        Debug.Log("Fly form common Pot = "+ pot);
        int clientPos = GetTblPs(srv6hPos, srvPos);
        float PADDING = 3;
        float HW_CHIP = 35;
        float W_POT = 160;
        float H_POT = 40;
        Vector2 to = GetAvatarPokerScreenPos(srv6hPos, srvPos);
        Vector2 fromChip = GetCommonPotPosOnTbl(pot);
    }

    /// <summary>
    /// Reveals a seat's hidden cards with the given ids. This changes the caller's lstCardId: ids
    /// already shown in the hand are removed from it first.
    /// </summary>
    public void PlayerFlipCards(int srvPos, List<int> lstCardId) {
        List<GameObject> lstCardOnHand = null;

        //chia la, avatar co bai roi thi ok
        lstCardOnHand = (List<GameObject>)htbListCard[srvPos];
        
        if(lstCardOnHand == null) {
            return;
        }

        //roi bai nay ra khoi danh sach lstCardId
        for (int j = lstCardId.Count - 1; j >= 0; j--) {
            int id = lstCardId[j];
            foreach (GameObject go in lstCardOnHand) {
                CardScript cs = go.GetComponent<CardScript>();
                if (cs.cardId == id) {
                    lstCardId.RemoveAt(j);
                    break;
                }
            }
        }
        // Each remaining id goes to the first card whose cardId is still negative at that moment.
        // Ids beyond the number of hidden cards find no card and are skipped.
        for (int j=0;j< lstCardId.Count; j++) {
            int id = lstCardId[j];
            foreach (GameObject go in lstCardOnHand) {
                CardScript cs = go.GetComponent<CardScript>();
                if (cs.cardId < 0) {
                    cs.FlipToCardId(id);
                    break;
                }
            }
        }
    }

    public void ChipMoveDone() {
    }

    /// <summary>
    /// Turns a server position into a table seat relative to the local player. Negative differences
    /// wrap by 5: local 3, other 1 gives -2 + 5 = 3. Inputs in 0..4 give 0..4. It is virtual so a
    /// subclass can map seats another way.
    /// </summary>
    protected virtual int GetTblPs(int srv6hPos, int srvPos) {
        int clientSeat = 0;
        clientSeat = srvPos - srv6hPos;

        if (clientSeat < 0) {
            clientSeat += 5;
        }
        return clientSeat;
    }

    /// <summary>
    /// The dealer marker goes half an avatar to the side of the avatar and above or below it,
    /// depending on the seat. For any maxPlayer other than 9 or 5 the avatar centre comes back
    /// unchanged.
    /// </summary>
    protected Vector2 GetDealerPosOnTbl(int srv6hPos, int srvPos) {
        int clietnPos = GetTblPs(srv6hPos,srvPos);
        
        Vector2 posAvt = GetAvatarPokerScreenPos(srv6hPos, srvPos);
        float padding = 40;

        float x = posAvt.x;
        float y = posAvt.y;
        if (StaticData.maxPlayer == 9) {
            if (clietnPos == 0 || clietnPos == 1 || clietnPos == 2 || clietnPos == 8) {
                x -= AVATAR_WIDTH_2;
                y -= AVATAR_HEIGHT_2 - padding;
            } else if (clietnPos == 3 || clietnPos == 4 || clietnPos == 5 || clietnPos == 6) {
                x -= AVATAR_WIDTH_2;
                y += AVATAR_HEIGHT_2;
            } else if (clietnPos == 7) {
                x += AVATAR_WIDTH_2;
                y -= AVATAR_HEIGHT_2;
            }
        } else if (StaticData.maxPlayer == 5) { 
            if (clietnPos == 0 || clietnPos == 1) {
                x -= AVATAR_WIDTH_2;
                y -= AVATAR_HEIGHT_2 ;
            } else if (clietnPos == 2 || clietnPos == 3) {
                x -= AVATAR_WIDTH_2;
                y += AVATAR_HEIGHT_2;
            } else if (clietnPos == 4) {
                x += AVATAR_WIDTH_2;
                y -= AVATAR_HEIGHT_2;
            }
        }
        return new Vector2(x, y);
    }

    //Pha de tinh toa do mac dinh
    private Vector2 GetIndividualChipPosOnTbl(int clientPos, Vector2 posAvt) {

        float PADDING_TABLE_CHIP = 3;
        float W_CHIP = 35;
        float W_POT = 100;
        float H_POT = 40;

        float x = posAvt.x;
        float y = posAvt.y;

        if (StaticData.maxPlayer == 9) {
            if (clientPos == 0 || clientPos == 1 || clientPos == 2 || clientPos == 8) {//bottom
                x += AVATAR_WIDTH_2 + W_CHIP / 2 + PADDING_TABLE_CHIP;
                y += AVATAR_HEIGHT_2;
            } else if (clientPos == 3 || clientPos == 4 || clientPos == 5) {//left
                x += AVATAR_WIDTH_2 + W_CHIP / 2 + PADDING_TABLE_CHIP;
                y -= (AVATAR_HEIGHT_2 + W_CHIP / 3);
            } else if (clientPos == 6) {//top
                x -= AVATAR_WIDTH_2;
                y -= (AVATAR_HEIGHT_2 + W_CHIP / 2 - PADDING_TABLE_CHIP);
            } else if (clientPos == 7) {//right
                x -= (AVATAR_WIDTH_2 + 2 * W_CHIP);
                y += 2 * W_CHIP;
            }
        } else if (StaticData.maxPlayer == 5) {
            if (clientPos == 0) {
                x += AVATAR_WIDTH_2 + W_CHIP / 2 + PADDING_TABLE_CHIP;
                y += AVATAR_HEIGHT_2;
            } else if (clientPos == 1) {
                x += AVATAR_WIDTH_2 + W_CHIP / 2 + PADDING_TABLE_CHIP;
                y += AVATAR_HEIGHT_2;
            } else if (clientPos == 2 || clientPos==3) {
                x += AVATAR_WIDTH_2 + W_CHIP / 2 + PADDING_TABLE_CHIP;
                y -= (AVATAR_HEIGHT_2 + W_CHIP);
            } else if (clientPos == 4) {
                x -= (AVATAR_WIDTH_2 + 2 * W_CHIP);
                y += 2 * W_CHIP;
            }
        } 
        return new Vector2(x, y);
    }


    /// <summary>
    /// Convenience overload that resolves the seat and avatar anchor from server positions and
    /// passes them to the overload above.
    /// </summary>
    private Vector2 GetIndividualChipPosOnTbl(int srv6hPos, int srvPos) {
        int clientPos = GetTblPs(srv6hPos, srvPos);
        Vector2 posAvt = GetAvatarPokerScreenPos(srv6hPos, srvPos);
        return GetIndividualChipPosOnTbl(clientPos, posAvt);
    }

    /// <summary>
    /// Fixed slots for the shared pots around the table centre: pot 0 at (0, 75), 1 at (140, 75), 8
    /// at (-140, 75), 2 and 7 at (+/-222.5, 0), and 3..6 along y = -75 at x = 210, 70, -70 and
    /// -210. Any other number gives (0, 0).
    /// </summary>
    protected Vector2 GetCommonPotPosOnTbl(int pot) {
        float PADDING = 0;
        float W_CHIP = 89;
        float H_CHIP = 116;

        float W_CARD_DEAL = W_CHIP * 5;
        float w = 640;
        float h = 640 * UICamera.mainCamera.aspect;

        float W_POT = 140;
        float H_POT = 34;

        float xPot = 0;
        float yPot = 0;
        switch (pot) {
            
            case 0:
                xPot = 0;
                yPot= H_CHIP / 2+PADDING+H_POT/2;
                break;
            case 1:
                xPot = W_POT /2 + PADDING+ W_POT/2;
                yPot = H_CHIP / 2 + PADDING+H_POT/2;
                break; 
            case 2:
                xPot = W_CARD_DEAL / 2 + PADDING;
                yPot = 0;
                break;
            case 3:
                xPot = PADDING / 2 + W_POT + PADDING + W_POT / 2;
                yPot = -(H_CHIP / 2 + PADDING + H_POT / 2);
                break;
            case 4:
                xPot = PADDING / 2 + W_POT / 2;
                yPot = -(H_CHIP / 2 + PADDING + H_POT / 2);
                break;
            case 5:
                xPot = -(PADDING / 2 + W_POT / 2);
                yPot = -(H_CHIP / 2 + PADDING + H_POT / 2);
                break;
            case 6:
                xPot = -(PADDING / 2 + W_POT + PADDING + W_POT / 2);
                yPot = -(H_CHIP / 2 + PADDING + H_POT / 2);
                break;
            case 7:
                xPot = -(W_CARD_DEAL / 2 + PADDING);
                yPot = 0;
                break;
            case 8:
                xPot = -(W_POT / 2 + PADDING + W_POT / 2);
                yPot = H_CHIP / 2 + PADDING + H_POT / 2;
                break;
            
        }
        return new Vector2(xPot, yPot);
    }

    /// <summary>
    /// Uses the same seat offsets as the chip position (plus an extra H_POT / 3 for the bottom and
    /// left seats on 9-seat tables), then returns a point 40 below or above it, or 35 to the right
    /// for the top seat. On a 5-seat table, seat 2 ends at avatar + (80.5, -115 + 40) = (+80.5,
    /// -75).
    /// </summary>
    protected Vector2 GetIndividualPotPosOnTbl(int clientPos, Vector2 posAvt) {
        float PADDING_TABLE_CHIP = 3;
        float W_CHIP = 35;
        float W_POT = 100;
        float H_POT = 40;

        float x = posAvt.x;
        float y = posAvt.y;

        float xPot = posAvt.x;
        float yPot = posAvt.y;
        if (StaticData.maxPlayer == 9) {
            if (clientPos == 0 || clientPos == 1 || clientPos == 2 || clientPos == 8) {//bottom
                x += AVATAR_WIDTH_2 + W_CHIP / 2 + PADDING_TABLE_CHIP;
                y += AVATAR_HEIGHT_2 + H_POT / 3;
                xPot = x;
                yPot = y - H_POT;
            } else if (clientPos == 3 || clientPos == 4 || clientPos == 5 ) {//left
                x += AVATAR_WIDTH_2 + W_CHIP / 2 + PADDING_TABLE_CHIP;
                y -= (AVATAR_HEIGHT_2 + W_CHIP / 3 + H_POT / 3);
                xPot = x;
                yPot = y + H_POT;
            } else if (clientPos == 6) {//top
                x -= AVATAR_WIDTH_2;
                y -= (AVATAR_HEIGHT_2 + W_CHIP / 2 - PADDING_TABLE_CHIP);
                xPot = x + W_CHIP;
                yPot = y;
            } else if (clientPos == 7) {//right
                x -= (AVATAR_WIDTH_2 + 2 * W_CHIP);
                y += 2 * W_CHIP;
                xPot = x;
                yPot = y - H_POT;
            }
        } else if (StaticData.maxPlayer == 5) {
            if (clientPos == 0) {
                x += AVATAR_WIDTH_2 + W_CHIP / 2 + PADDING_TABLE_CHIP;
                y += AVATAR_HEIGHT_2 ;
                xPot = x;
                yPot = y - H_POT;
            } else if (clientPos == 1) {
                x += AVATAR_WIDTH_2 + W_CHIP / 2 + PADDING_TABLE_CHIP;
                y += AVATAR_HEIGHT_2 ;
                xPot = x;
                yPot = y - H_POT;
            } else if (clientPos == 2 || clientPos ==3) {
                x += AVATAR_WIDTH_2 + W_CHIP / 2 + PADDING_TABLE_CHIP;
                y -= (AVATAR_HEIGHT_2 + W_CHIP );
                xPot = x;
                yPot = y + H_POT;
            } else if (clientPos == 4) {
                x -= (AVATAR_WIDTH_2 + 2 * W_CHIP);
                y += 2 * W_CHIP;
                xPot = x;
                yPot = y - H_POT;
            }
        } 
        return new Vector2(xPot, yPot);
    }
}
