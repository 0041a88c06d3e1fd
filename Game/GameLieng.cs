using UnityEngine;

/// <summary>
/// Four-seat lieng ("lieng" and "sololieng") in SceneGame4: the game GameLieng9 plays, on the
/// four seats of that scene. Avatar6h, 3h, 12h and 9h take the nine-seat slots on the same sides
/// (0 bottom for me, 2 right, 4 top, 6 left), so the nine-seat deck, effects and rules apply as
/// they are.
/// </summary>
public class GameLieng : GameLieng9
{
    /// <summary>
    /// Server seats in turn order, as on every four-seat table, and the slot each takes when the
    /// first is mine.
    /// </summary>
    private static readonly int[] SERVER_SEATS = { 6, 3, 0, 9 };
    private static readonly int[] CLIENT_SLOTS = { 0, 2, 4, 6 };
    private static readonly string[] SEAT_NAMES = { "6h", "3h", "12h", "9h" };

    /// <summary>
    /// Binds the scene's four avatars and three invite buttons to their slots and hides the card
    /// counts, which lieng does not use; the action panel and the turn time follow as in the
    /// nine-seat layout.
    /// </summary>
    protected override void SetupLayout()
    {
        for (int i = 0; i < SEAT_NAMES.Length; i++)
        {
            GameObject avatar = GameObject.Find("Avatar" + SEAT_NAMES[i]);
            avatar.GetComponent<AvatarScript>().SetCallBack(new AvatarCallback(new AvatarCallback.AvatarClickDelegate(this.ClickOnAvatar)));
            mapClientPosToAvatar.Add(CLIENT_SLOTS[i], avatar);
            if (i > 0)
            {
                mapClientPosToInvite.Add(CLIENT_SLOTS[i], GameObject.Find("Invite" + SEAT_NAMES[i]));
                GameObject.Find("CardLeft" + SEAT_NAMES[i]).SetActive(false);
            }
        }

        GameObject uiRoot = GameObject.Find("UI Root");
        GameObject actionPanel = NGUITools.AddChild(uiRoot);
        actionPanel.name = "PanelGameAction";
        UIPanel pnl = actionPanel.AddComponent<UIPanel>();
        pnl.depth = DEPTH_ACTION_PANEL;
        mActionBtnGroup = actionPanel.AddComponent<ActionButtonGroup>();

        SetAvatarRunTime(20);
        if (StaticData.kEventTimePlay != null)
        {
            OnDispatch(StaticData.kEventTimePlay);
        }
    }

    /// <summary>
    /// Rotates the four-seat ring so my server seat takes slot 0. Example: mine is 3, so 3→0,
    /// 0→2, 9→4, 6→6. A seat not in the ring counts as the first.
    /// </summary>
    protected override void CalculateGamePostionMapping(int serverPosOf6h)
    {
        int idx6h = System.Array.IndexOf(SERVER_SEATS, serverPosOf6h);
        if (idx6h < 0)
        {
            idx6h = 0;
        }
        mapServerPosToClientPos.Clear();
        for (int i = 0; i < SERVER_SEATS.Length; i++)
        {
            mapServerPosToClientPos.Add(SERVER_SEATS[(idx6h + i) % SERVER_SEATS.Length], CLIENT_SLOTS[i]);
        }
    }

    /// <summary>
    /// An invite shows on an empty seat; solo lieng offers only the seat opposite.
    /// </summary>
    protected override void CheckShowInvite()
    {
        bool solo = BemContext.GetInstance().currentGameCode.Equals(BemConstants.GAME_LIENG_SOLO);
        foreach (int slot in mapClientPosToInvite.Keys)
        {
            GameObject avatar = (GameObject)mapClientPosToAvatar[slot];
            GameObject invite = (GameObject)mapClientPosToInvite[slot];
            invite.SetActive(!avatar.activeSelf && (!solo || slot == 4));
        }
    }

    /// <summary>
    /// My avatar sits under the left anchor in this scene, so its offset is added as for the
    /// left seat.
    /// </summary>
    public override Vector2 GetAvatarScreenPosition(int clientPos)
    {
        if (clientPos == 0)
        {
            UIAnchor anchorLeft = transform.Find("PanelAvatar/AnchorLeft").GetComponent<UIAnchor>();
            GameObject avatar = (GameObject)mapClientPosToAvatar[clientPos];
            if (avatar == null)
            {
                return new Vector2(0f, 0f);
            }
            return (avatar.transform.localPosition + anchorLeft.transform.localPosition);
        }
        return base.GetAvatarScreenPosition(clientPos);
    }
}
