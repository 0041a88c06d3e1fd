using System.Collections;
using UnityEngine;

/// <summary>
/// The xi to table: the poker deck with up to five cards a seat, dealt one at a time by the
/// four-argument PlayerInitCards, and one board pot (xitoPot) showing the total the server sends.
/// </summary>
public class XitoDeck : PokerDeck {

    public GameObject xitoPot;

    public void setBoardKoin(long koin) {
        xitoPot.GetComponent<PokerPotBlind>().SetKoin(koin);
    }

    /// <summary>
    /// A winner's koin fly from the board pot to the avatar and leave the board; a loss (koin 0 or
    /// less) is already on the board.
    /// </summary>
    public IEnumerator PlayerFlyChipFromCommonPot(int srv6hPos, int srvPos, float delay, long koin) {
        yield return new WaitForSeconds(delay);
        if (koin <= 0) {
            yield break;
        }
        PokerPotBlind pot = xitoPot.GetComponent<PokerPotBlind>();
        FlyChip(xitoPot.transform.localPosition, GetAvatarPokerScreenPos(srv6hPos, srvPos), koin);
        pot.SetKoin(System.Math.Max(0, pot.mKoin - koin));
    }

    public new IEnumerator PlayerFlyingCommonPotToAvatar(int srv6hPos, int srvPos, int pot, bool isLast, float delay) {
        yield return new WaitForSeconds(delay);
        StartCoroutine(PlayerFlyingCommonPotToAvatar(srv6hPos, srvPos, pot, isLast));
    }
}
