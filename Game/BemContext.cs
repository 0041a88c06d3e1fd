/*
 * Keeps the client's shared state in one lazily created instance: the K2Socket1 connection, the
 * user's identity, balance and avatar, assorted lists and html text fields, notification counters
 * and the current scene. A KEvent handed to ProcessKEvent goes to the single NetEventCallback
 * stored through SetNetEventCallback and is dropped while none is set. Connect and disconnect
 * calls go straight to the session object.
 */
using System.Collections.Generic;
using bem.proto;
using UnityEngine;

public class BemContext
{
    private static BemContext instance;
    private NetEventCallback netCallback;
	public K2Socket1 session;
	
    public int gender;
	
	public bool isKoinOnSale;

	public string bitHelp = string.Empty;

	public string operatorName = string.Empty;

	public string username = string.Empty;

	public string password = string.Empty;

	public long balance = 1L;

	public string screenname = string.Empty;

	public string imageAvatarName = string.Empty;

	public string userSessionId = string.Empty;

	/// <summary>
	/// Defaults to 0, which is BemConstants.TOPUP_UNDEFINED.
	/// </summary>
	public int mTopUpType;

	public List<IapLegend> mLstIapLegend = new List<IapLegend>();

	public string currentGameCode = string.Empty;

	/// <summary>
	/// Starts at -1, outside the LOGIN_ codes 1 to 3, so it reads as no login until one is stored.
	/// </summary>
	public int mLastLoginType = -1;

	public SmsSyntax mSyntaxRecoverPwd;

	public string deviceId = string.Empty;

	public int bitOn = -1;

	public List<BlindRange> mLstBlindRange = new List<BlindRange>();

	public List<ServerMessage> lstServerMsg = new List<ServerMessage>();


	public List<long> lstSmsLegend = new List<long>();

	public List<long> lstCardLegend = new List<long>();

	public string htmlTygia = string.Empty;

	public string htmlLognap = string.Empty;

	public string htmlQuyenloi = string.Empty;

	public string htmlNewCard = string.Empty;

	public List<string> lstDisableGame = new List<string>();

	public PaymentInfo mPaymentInfo;

	public string fbTokenAccess = string.Empty;

	public string fbId = string.Empty;

	public int vipLevel;
	public string clientIp = string.Empty;

	public int numberNotifyEvent;

	public int numberNotifyTransfer;

	public int numberNotifyAdminChat;

	public int numberUnreadMsg;

	public bool imageAvatarChanged = true;

	public BaseScene mCurrentScence;

	public bool mIgnoreAllInvitePlay;

	/// <summary>
	/// Every BemContext builds its own K2Socket1, including any made directly rather than through
	/// GetInstance.
	/// </summary>
	public BemContext()
	{
		this.session = new K2Socket1();
		this.mLstBlindRange = new List<BlindRange>();
	}

	public static BemContext GetInstance()
	{
		// Created on the first call and reused afterwards. The constructor is public, so other
		// instances can still exist beside this one.
		if (BemContext.instance == null)
		{
			BemContext.instance = new BemContext();
		}
		return BemContext.instance;
	}

    /// <summary>
    /// Replaces any earlier callback, so only one receives events at a time, and passing null stops
    /// delivery.
    /// </summary>
    public void SetNetEventCallback(NetEventCallback callback)
    {
        this.netCallback = callback;
    }

    public NetEventCallback GetNetEventCallback()
    {
        return this.netCallback;
    }

	public void ProcessKEvent(KEvent kEvent)
	{
        if (this.netCallback != null)
        {
            this.netCallback.netEventCallback(kEvent);
        }
	}

	public bool IsSocketConnected()
	{
		// Checks session for null first because the field is public and can be cleared.
		return this.session != null && this.session.IsSocketConnected();
	}

	public void ConnectSocket()
	{
		this.session.Connect();
    }

	public void DisconnectSocket()
	{
		this.session.DisconnectSocket();
	}
}
