/*
 * Holds state that scenes share as static fields, so the values survive scene loads. It covers
 * table and game settings, connection and resume flags, and listUnprocessedEvent, where scenes
 * queue events to be handled after a scene change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StaticData
{

    public static string tableName;
    public static ArrayList listPlayer;

    public static long tableBlind;
    public static long minBlind;
    public static long maxBlind;
    public static long maxTo;

    /// <summary>
    /// Defaults to 9 until it is overwritten.
    /// </summary>
    public static long maxPlayer = 9;
    public static long host;
    public static long time;

    // chuong
    public static int chuongBetTime;
    public static int chuongFlipTime;
    public static long minChuong;
    public static long maxChuong;
    public static long maxPrivateBet;
    public static string turn;
    public static long commonPot;
    public static List<long> lstblind;
    public static int timeTurn;

    public static bool ReLoginBecauseOfLostConnection = false;

    public static bool isKicked = false;
    public static bool isResume = false;
    public static KEvent kEventTimePlay = null;
    /// <summary>
    /// Filled by RegisterScene and SplashScene when an event has to outlast the current scene.
    /// </summary>
    public static List<KEvent> listUnprocessedEvent = new List<KEvent>();
    public static bool isBlinding = false;
    public static bool isFlipping = false;

    // Moi 
    public static int mb2TimeStartOrEndGame = 0;
    public static bool goHome = false;
    public static string changeServerMsg = string.Empty;
    
    // TX Mini
    public static string lastRequestHelpGameCode = "sam";
    /// <summary>
    /// Starting position of the TX Mini icon, shared across scenes.
    /// </summary>
    public static Vector2 mPosIconTxMini = new Vector2(100, 100);
    public static bool mTxMiniExpandBoxInfo = false;

}
