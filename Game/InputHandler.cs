/*
 * Decodes incoming K2Packet bodies by service id and routes the results. ProcessPacket switches on
 * serviceId. A few ids are deserialized inline into CommonVectorValue or LoginResponse and written
 * straight into the BemContext singleton or StaticData. Others hand their decoded value to a
 * private Parse* helper. Everything else goes through GetKEventFromData, which takes a proto type
 * and an event id from two lookup tables and wraps the decoded object in a KEvent for
 * BemContext.ProcessKEvent. Exceptions reaching ProcessPacket are logged and disconnect the
 * session. ParseIAP, ParseLogNap, ParseQuyenLoi and ParsePriceLegend catch and log their own
 * errors, so a bad body there keeps the connection open.
 */
using System.IO;
using System;
using System.Collections.Generic;
using bem.proto;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Linq;
using UnityEngine;

/// <summary>
/// Turns one K2Packet into shared-state updates on BemContext or StaticData, or into a KEvent
/// passed to BemContext.ProcessKEvent.
/// </summary>
public class InputHandler
{
	public InputHandler()
	{
	}

	/// <summary>
	/// Reads packet.body in every case except 253. A null body in one of the inline deserializing
	/// cases throws from the MemoryStream constructor and ends in the catch that disconnects. Case
	/// 91 and the default case reach GetKEventFromData, which handles a null body itself.
	/// </summary>
	public void ProcessPacket(K2Packet packet)
	{
		try {
			switch (packet.serviceId) {
			case 20005:
			{
				using(MemoryStream stream = new MemoryStream(packet.body)) {
					BmLibSerializer serializer = new BmLibSerializer();
					CommonVectorValue proto = serializer.Deserialize(stream, null, typeof(bem.proto.CommonVectorValue)) as bem.proto.CommonVectorValue;
					// Index 0 of both lists must exist. An empty list throws
					// ArgumentOutOfRangeException, which the outer catch turns into a disconnect.
					int kinhDoanhOnOff = (int)proto.lstIntValue[0];
					BemContext.GetInstance().bitOn = kinhDoanhOnOff;
					string bitHelpString = (string)proto.lstStringValue[0];
					BemContext.GetInstance().bitHelp = bitHelpString;
					Debug.Log("bit on = " + kinhDoanhOnOff);
				}
				break;
			}
			case 253:
			{
				// Needs no body. The only action is the pong reply through the current session.
				BemContext.GetInstance().session.SendPong();
				break;
			}
			case 3007:
			{
				using(MemoryStream stream = new MemoryStream(packet.body)) {
					BmLibSerializer serializer = new BmLibSerializer();
					LoginResponse proto = serializer.Deserialize(stream, null, typeof(bem.proto.LoginResponse)) as bem.proto.LoginResponse;
					// Set before the seed check, so both branches update isKoinOnSale.
					BemContext.GetInstance().isKoinOnSale = proto.hasKM;

					// When the response asks for a seed, the client answers with TransmitAuth and
					// leaves lstDisableGame untouched. Unlike service 1, neither branch raises a
					// KEvent.
					if (proto.genSeed) {
						Debug.Log("-------- Login with seed code: " + proto.seedCode);
						BemContext.GetInstance().session.TransmitAuth(proto.seedCode);
					} else {
						Debug.Log ("----- SEVICE GET RESUME 2");
						if (proto.lstDisableGame != null) {
							BemContext.GetInstance ().lstDisableGame = proto.lstDisableGame;
							foreach (string each in proto.lstDisableGame) {
								Debug.Log ("----- disable game:" + each);
							}

						}
					}
				}
				break;
			}
			case 3006:
			{
				using (MemoryStream stream = new MemoryStream (packet.body)) {
					BmLibSerializer serializer = new BmLibSerializer ();
					CommonVectorValue proto = serializer.Deserialize(stream, null, typeof(CommonVectorValue)) as CommonVectorValue;
					List<string> lstString = proto.lstStringValue;
					string firstValue = lstString[1];
					string secondValue = lstString[2];
				}
				break;
			}
			case 1:
			{
				using(MemoryStream stream = new MemoryStream(packet.body)) {
					BmLibSerializer serializer = new BmLibSerializer();
					LoginResponse proto = serializer.Deserialize(stream, null, typeof(bem.proto.LoginResponse)) as bem.proto.LoginResponse;
					// Same seed handling as 3007, but the non-seed branch also raises a KEvent.
					// The argument order matches GetKEventFromData's KEvent(eventId, proto,
					// serviceId), so 2 is the event id and 1 the service id.
					if (proto.genSeed) {
						Debug.Log("-------- Login with seed code: " + proto.seedCode);
						BemContext.GetInstance().session.TransmitAuth(proto.seedCode);
					} else {
						if (proto.lstDisableGame != null) {
							BemContext.GetInstance().lstDisableGame = proto.lstDisableGame;

						}
						Debug.Log("-------- Received login event");
						KEvent kFendEvent = new KEvent(2, proto, 1);
						BemContext.GetInstance().ProcessKEvent(kFendEvent);
					}
				}
				break;
			}
			case 152: {
				using(MemoryStream stream = new MemoryStream(packet.body)) {
					BmLibSerializer serializer = new BmLibSerializer ();
					CommonVectorValue proto = serializer.Deserialize(stream, null, typeof(CommonVectorValue)) as CommonVectorValue;
					List<long> commVectValue = (List<long>)proto.lstIntValue;
					// StaticData.lstblind holds the very list the loop below reads, not a separate
					// copy made here.
					StaticData.lstblind = commVectValue;

					// Groups the flat list into ranges ended by -1. For [100, 1000, 5, 10, -1,
					// 1000, 5000, 50, -1] the first range is min 100, max 1000, fixed [5, 10] and
					// the second is min 1000, max 5000, fixed [50]. A -1 seen with fewer than
					// three values collected is kept as an ordinary value. Values after the last
					// accepted -1 are dropped.
					List<BlindRange> lstBlindRange = new List<BlindRange>();
					List<long> tempBlindList = new List<long>();
					for (int i = 0; i < commVectValue.Count; i++) {
						long value = commVectValue[i];
						if (tempBlindList.Count >= 3 && value == -1) {
							BlindRange blindRange = new BlindRange ();
							blindRange.minBalance = tempBlindList [0];
							blindRange.maxBalance = tempBlindList [1];
							// After min and max are taken, removing the first two leaves only the
							// fixed values for AddRange.
							tempBlindList.RemoveRange (0, 2);
							blindRange.lstFixedValue.AddRange (tempBlindList);
							lstBlindRange.Add (blindRange);
							tempBlindList = new List<long> ();
						} else {
							tempBlindList.Add (value);
						}
					}
					// Replaces the whole range list, so ranges from an earlier packet do not
					// survive.
					BemContext.GetInstance ().mLstBlindRange = lstBlindRange;
				}
				break; 
			}
			case 20001:
				{
					using(MemoryStream stream = new MemoryStream(packet.body)) {
						BmLibSerializer serializer = new BmLibSerializer ();
						CommonVectorValue proto = serializer.Deserialize(stream, null, typeof(CommonVectorValue)) as CommonVectorValue;
						ParsePriceLegend(proto);
					}
					break;
				}
			case 3011:
			{
				using(MemoryStream stream = new MemoryStream(packet.body)) {
					BmLibSerializer serializer = new BmLibSerializer ();
					CommonVectorValue proto = serializer.Deserialize(stream, null, typeof(CommonVectorValue)) as CommonVectorValue;
					// ParsePaymentData has no try/catch of its own, so a short list here throws
					// into the outer catch and disconnects.
					ParsePaymentData(proto);
				}
				break;
			}
			case 20004:
			{
				using (MemoryStream stream = new MemoryStream (packet.body)) {
						BmLibSerializer serializer = new BmLibSerializer ();
						CommonVectorValue proto = serializer.Deserialize(stream, null, typeof(CommonVectorValue)) as CommonVectorValue;
						ParseIAP(proto);
					}
					break;
				}
			case 30004:
			{
				using (MemoryStream stream = new MemoryStream (packet.body)) {
						BmLibSerializer serializer = new BmLibSerializer ();
						CommonVectorValue proto = serializer.Deserialize(stream, null, typeof(CommonVectorValue)) as CommonVectorValue;
						ParseLogNap(proto);
					}
					break;
				}
			case 30002:
			{
				using (MemoryStream stream = new MemoryStream (packet.body)) {
						BmLibSerializer serializer = new BmLibSerializer ();
						CommonVectorValue proto = serializer.Deserialize(stream, null, typeof(CommonVectorValue)) as CommonVectorValue;
						ParseQuyenLoi(proto);
					}
					break;
				}
			case 91:
			{
					// Decodes like the default case and also keeps the resulting event in
					// StaticData.kEventTimePlay after dispatch.
					int key = packet.serviceId;

					KEvent eventObj = GetKEventFromData(key, packet.body);
					if (eventObj != null) {
						BemContext.GetInstance ().ProcessKEvent (eventObj);
					}
					StaticData.kEventTimePlay = eventObj;
					break;
			}
			default: {
					// Any id without its own case uses the two lookup tables. 63994 only adds a
					// log line before the normal dispatch.
					int key = packet.serviceId;
					
					KEvent eventObj = GetKEventFromData(key, packet.body);
					if (eventObj != null) {
						if (key == 63994) {
							Debug.Log("------------ Send event msg popup to scene");
						}
						BemContext.GetInstance ().ProcessKEvent (eventObj);
					} else {
						Debug.Log("----------- Not parse service package:  " + packet.serviceId);
					}
					break;
				}
			}
		} catch (Exception ex) {
			Debug.Log("------ Error process packet: " + ex.Message + "\\n" + ex.StackTrace);
			// Every exception that escapes a case ends the socket connection. This includes a
			// malformed body, a missing list index and a failing ProcessKEvent handler.
			BemContext.GetInstance().session.DisconnectSocket();
		}
	}

	/// <summary>
	/// Pairs each int with the string at the same index, read as a multiplier. Ints [20000, 50000]
	/// with strings ["2"] give legends (20000, 40000) and (50000, 50000), because a missing string
	/// defaults to "1".
	/// </summary>
	private void ParseIAP(CommonVectorValue proto){
		try{
			List<long> lstValue = proto.lstIntValue;
			List<string> lstString = proto.lstStringValue;
			List<IapLegend> lstLegend = new List<IapLegend>();
            for (int i = 0; i < lstValue.Count; i++) {
                long value = lstValue[i];
                long kmValue = value;
                int km = 1;
                string kmStr = "1";
                // Same as i < lstString.Count. Ints beyond the string list keep the default "1".
                if (lstString.Count - 1 >= i) {
                    kmStr = lstString[i];
                }
                // On a non-numeric string TryParse sets km to 0, so kmValue becomes 0 rather than
                // the base value.
                int.TryParse(kmStr, out km);
                kmValue = value * km;

                Debug.Log("------- Ty gia iap: "+value+" - km:"+kmValue);
                lstLegend.Add(new IapLegend(value, kmValue));
            }

            BemContext.GetInstance().mLstIapLegend = lstLegend;

		}catch(Exception e){
			Debug.Log(e.Message);
		}
	}

	/// <summary>
	/// Expects strings[0] to be the rate HTML and ints[0..3] to be theCaoKm, mobiStatus,
	/// theCaoStatus and iapStatus. Each SMS entry after that uses two ints (km, price) and three
	/// strings (txt, to, type).
	/// </summary>
	private void ParsePaymentData(CommonVectorValue proto) {
        List<long> lstInt = proto.lstIntValue;
        List<string> lstString = proto.lstStringValue;
		var paymentInfo = new PaymentInfo();
		paymentInfo.mHtmlTyGia = lstString [0];
		// Published before the remaining reads. If a later index throws, htmlTygia is already
		// updated while mPaymentInfo keeps its old value.
		BemContext.GetInstance ().htmlTygia = paymentInfo.mHtmlTyGia;
		int theCaoKm = (int)lstInt[0];
		int mobiStatus = (int) lstInt [1];
		int theCaoStatus = (int)lstInt [2];
		int iapStatus = (int)lstInt [3];
		Debug.Log("------- Mobi status:"+mobiStatus);
		Debug.Log("------ iap status: "+iapStatus);
		paymentInfo.SetTheCaoStatus (theCaoStatus, mobiStatus, theCaoKm);
		paymentInfo.mIapStatus = iapStatus;
		Debug.Log("------ Num sms = :" + (lstInt.Count - 4) / 2);
		// With 9 ints the count is (9 - 4) / 2 = 2 entries, and the odd leftover int is ignored.
		// Entry j = 1 reads ints 6 and 7 and strings 4, 5 and 6.
		for (int j = 0; j < (lstInt.Count - 4) / 2; j++) {
			int km = (int)lstInt [4 + (j * 2 +0)];
			int price = (int)lstInt [4 + (j * 2 +1)];
			string txt = lstString [1 + (j * 3 +0)];
			string to = lstString [1 + (j * 3 +1)];
			string type = lstString [1 + (j * 3 +2)];
			PaymentInfo.SmsInfo smsInfo = new PaymentInfo.SmsInfo (txt, km, to, type, price);
			Debug.Log("------- SMS syntax: "+txt+" , "+km);
			paymentInfo.AddSmsInfo (smsInfo);
		}
		// Assigned only after every SMS entry is read, so a partly built PaymentInfo is never
		// stored.
		BemContext.GetInstance ().mPaymentInfo = paymentInfo;
	}

	

	private void ParseLogNap (CommonVectorValue proto){
		try{
			List<string> lstString = proto.lstStringValue;
			// An empty string list throws, is caught and logged, and htmlLognap keeps its previous
			// value.
			BemContext.GetInstance().htmlLognap = lstString[0];
			Debug.Log("================> log nap" + BemContext.GetInstance().htmlLognap);
		}catch(Exception e){
			Debug.Log(e.Message);
		}
	}

	/// <summary>
	/// strings[0] is the header, and each int in order is paired with the next string from index 1.
	/// Ints [1, 2] with strings ["H", "a", "b"] produce two tab-indented lines, "&lt;title for
	/// 1&gt;: a" and "&lt;title for 2&gt;: b". Too few strings throws before the assignment,
	/// leaving htmlQuyenloi unchanged.
	/// </summary>
	private void ParseQuyenLoi (CommonVectorValue proto){
		try{
			List<string> lstString = proto.lstStringValue;
			List<long> lstInt = proto.lstIntValue;
			string chiTiet = "";
			int stringId = 1;
			foreach(long lv in lstInt){
				string tittle = RallatorUtil.GetVipTittleFromLevel((int)lv);
				string imageName = RallatorUtil.GetVipImageNameFromLevel((int)lv);

				string t = lstString[stringId];
				stringId ++;
				chiTiet += "\t\t" + tittle+ ": " +t + "\n";
			}

			string html = lstString[0] + "\n\n" + "Bảng mô tả quyền lợi các VIP khi nạp tiền (Sắp xếp từ thấp lên cao)" + "\n\n" + chiTiet +"\t";
			BemContext.GetInstance().htmlQuyenloi = html;
			Debug.Log("================> log quyen loi" + html);
		}catch(Exception e){
			Debug.Log(e.Message);
		}
	}

	private void ParsePriceLegend(CommonVectorValue proto){
		try{
			List<string> lstString = proto.lstStringValue;
			int start = 0;
			int endSmsLegend = -1;
			int endCardLegend = -1;
			// Scans from index 1 and keeps the last "xsolla" found. endCardLegend is set one past
			// it, or stays -1 when there is none.
			for (int i = start + 1; i < lstString.Count; i++) {
				if(lstString[i].Equals("xsolla")){
					endCardLegend = i + 1;
				}
			}

			// These reads sit two, three and four places after the marker. Without a marker they
			// fall back to indices 0, 1 and 2. Only htmlNewCard is stored.
			string isLocked = lstString [endCardLegend + 1];
			string uri = lstString [endCardLegend + 2];
			string htmlNewCard = lstString [endCardLegend + 3];
			BemContext.GetInstance().htmlNewCard = htmlNewCard;
			List<long>smsLegend = new List<long>();
			// Reads numeric (prefix, value) pairs from index 1 until the entry after a pair is
			// "card". For ["x","10","20","30","40","card","50","60","xsolla",...] it yields [10,
			// 20, 30, 40] with endSmsLegend = 5. If no "card" follows, reading past the end or a
			// non-numeric entry throws. That is caught below, leaving htmlNewCard already updated
			// but both legend lists unchanged.
			for (int i = start + 1; i < lstString.Count ; i += 2) {
				string prefix = lstString[i];
				string val = lstString[i+1];
				long pre = long.Parse(prefix);
				long p = long.Parse(val);
				smsLegend.Add(pre);
				smsLegend.Add(p);
				string phoneType = lstString[i+2];

				if(phoneType == "card"){
					endSmsLegend = i + 2;
					break;
				}
			}

			// Stored before the card loop runs, so a failure while parsing cards still keeps this
			// SMS legend.
			BemContext.GetInstance().lstSmsLegend = smsLegend;

			List<long>cardLegend = new List<long>();
			// The card loop stops before the "xsolla" marker, so only the numeric pairs before it
			// are parsed.
			int cardEnd = endCardLegend > 0 ? endCardLegend - 1 : lstString.Count;
			// Continuing the example, cardEnd is 8 and the loop reads the pair at 6 and 7, giving
			// [50, 60].
			for (int i = endSmsLegend + 1; i + 1 < cardEnd ; i += 2) {
				string prefix = lstString[i];
				string val = lstString[i+1];
				long pre = long.Parse(prefix);
				long p = long.Parse(val);
				cardLegend.Add(pre);
				cardLegend.Add(p);
			}

			BemContext.GetInstance().lstCardLegend = cardLegend;
		}catch(Exception e){
			Debug.Log(e.Message);
		}
	}

	/**
	 * Convert a list of package (array of bytes) to instance of object of proto
	 */
	private KEvent GetKEventFromData(int serviceId, byte[] data)
	{
		
		// A body-less packet skips the proto-type lookup and yields an event with only its event
		// id and service id.
		if (data == null)
		{
			int eventId = GetEventIdFromServiceId(serviceId);
			return new KEvent(eventId, serviceId);
		}
		using (var cStream = new MemoryStream(data)) {
			BmLibSerializer serializer = new BmLibSerializer();
			
			// The two tables are independent. An id with a type but no event mapping, such as 90,
			// gets event id -1. An id with an event id but no type, such as 3016, 20000 or 514, is
			// dispatched without a payload even when it has a body.
			int key = GetEventIdFromServiceId(serviceId);
			System.Type protoType = GetTypeOfProtoFromServiceId(serviceId);
			if (protoType == null)
			{
				
				return new KEvent(key, serviceId);
			}
			// Deserialization errors are not caught here. They reach ProcessPacket's catch and
			// disconnect.
			object protoObject = serializer.Deserialize(cStream, null, protoType);
			
			KEvent eventObj = new KEvent(key, protoObject, serviceId);
			
			
			return eventObj;
		}

	}

	/**
	 * Get type of proto object from service Id
	 * Return the proto type
	 */
	private System.Type GetTypeOfProtoFromServiceId(int serviceId)
	{
		// Stays null. Ids that are not listed fall to the default log and return null, which
		// produces an event without a payload.
		System.Type retval = null;
		switch (serviceId)
		{
			case 45:
				return typeof(GameTopUser);
			case 150:
				return typeof(InitInfoResponse);
			case 1:
			case 90:
				return typeof(LoginResponse);

			case 5:
			case 354:
				return typeof(ListGambTableResponse);
			case 4:
				// Ids that deliberately carry no proto, like 249 below, still reach ProcessKEvent
				// with their event id.
				return null;
			case 51:
				return typeof(JoinTableResponse);
			case 62:
				return typeof(GambResultResponse);
			case 58:
				return typeof(PhomListBo);
			case 61:
				// The same service id decodes to different types depending on currentGameCode, so
				// that field must be set before such packets arrive. Case 500 below works the same
				// way.
				if (BemContext.GetInstance().currentGameCode == "catte")
				{
					return typeof(CommonVectorValue);
				}
				return typeof(PhomSendCardResponse);
			case 10:
				return typeof(User);
			case 30:
				return typeof(ListUserResponse);
			case 12:
			case 3517:
				return typeof(ListMessageResponse);
			case 247:
				return typeof(GambPlayerResult);
			case 0:
			case 15:
			case 16:
			case 17:
			case 22:
			case 29:
			case 33:
			case 35:
			case 38:
			case 41:
			case 50:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 57:
			case 69:
			case 70:
			case 72:
			case 76:
			case 78:
			case 85:
			case 86:
			case 87:
			case 88:
			case 89:
			case 91:
			case 96:
			case 97:
			case 98:
			case 99:
			case 3500:
			case 3504:
			case 3505:
			case 3507:
			case 3508:
			case 3509:
			case 3510:
			case 3511:
			case 3512:
			case 3513:
			case 3514:
			case 3518:
			case 3520:
			case 3521:
			case 3522:
			case 3523:
			case 3525:
			case 3526:
			case 3527:
			case 3528:
			case 3529:
			case 501:
			case 506:
			case 507:
			case 508:
			case 510:
			case 511:
			case 516:
			case 518:
			case 519:
			case 197:
			case 198:
			case 199:
			case 200:
			case 201:
			case 202:
			case 205:
			case 206:
			case 208:
			case 209:
			case 243:
			case 244:
			case 245:
			case 246:
			case 248:
			case 255:
			case 1100:
			case 1102:
			case 1104:
			case 1105:
			case 1106:
			case 3009:
			case 63999:
			case 319:
			case 320:
			case 323:
			case 152:
			case 3605:
			case 3606:
			case 23801:
			case 23802:
			case 30000:
			case 30001:
			case 222:
			case 3014:
				return typeof(CommonVectorValue);

			case 7:
			case 8:
			case 11:
			case 73:
			case 74:
			case 3003:
			case 63994:
			case 63995:
			case 64000:
			case 151:
			case 332:
				return typeof(CommonString);

			case 25:
			case 36:
			case 68:
			case 3502:
			case 3004:
			case 3005:
				return typeof(CommonInt);

			case 500:
				return BemContext.GetInstance().currentGameCode == "bingnew" ? typeof(JoinTableResponse) : typeof(GambPlayer);
			case 504:
				return typeof(DealHoleCards);
			case 512:
				return typeof(CommonPokerProto);
			case 513:
				return typeof(ListSmallPotProto);
			case 249:
				return null;
			default:
				Debug.Log("============== Unparsing proto - service id:" + serviceId);
				break;
		}
		return retval;
	}

	/**
	 * 
	 * Get event Id from service Id
	 * 
	 * eventId is the Id inform to other parts in game which an event has been arrived
	 */
	private int GetEventIdFromServiceId(int serviceId)
	{
		// Maps a service id to the event id given to ProcessKEvent. Unlisted ids log and return
		// -1. Mappings need not be one to one: 97 and 85 both give 263.
		switch (serviceId)
		{
			case 1100:
				return 411;
			case 1105:
				return 412;
			case 1102:
				return 413;
			case 1104:
				return 414;
			case 1106:
				return 415;
			case 3525:
				return 402;
			case 3523:
				return 401;
			case 3529:
				return 403;
			case 3521:
				return 38;
			case 23802:
				return 381;
			case 248:
				return 382;
			case 249:
				return 383;
			case 320:
				return 384;
			case 247:
				return 385;
			case 319:
				return 386;
			case 3520:
				return 387;
			case 246:
				return 388;
			case 323:
				return 389;
			case 23801:
				return 390;
			case 255:
				return 3891;
			case 197:
				return 197;
			case 199:
				return 199;
			case 209:
				return 209;
			case 201:
				return 201;
			case 202:
				return 202;
			case 198:
				return 198;
			case 3605:
				return 3605;
			case 3606:
				return 3606;
			case 35:
				return 35;
			case 3510:
				return 3510;
			case 63999:
				return 903;
			case 63995:
				return 904;
			case 63994:
				return 905;
			case 30:
				return 1311;
			case 12:
				return 1322;
			case 10:
				return 133;
			case 45:
				return 1321;
			case 51:
				return 7;
			case 62:
				return 14;
			case 64000:
				return 901;
			case 150:
				return 1;
			case 354:
				return 51;
			case 3528:
				return 52;
			case 8:
				return 902;
			case 222:
				return 33;
			case 25:
				return 32;
			case 3522:
				return 321;
			case 3500:
				return 31;
			case 41:
				return 30;
			case 11:
				return 28;
			case 7:
				return 3;
			case 52:
				return 8;
			case 74:
				return 9;
			case 73:
				return 10;
			case 53:
				return 11;
			case 70:
				return 12;
			case 54:
				return 13;
			case 3526:
				return 391;
			case 3014:
				return 1471;
			case 3016:
				return 1472;
			case 200:
				return 15;
			case 50:
				return 16;
			case 72:
				return 17;
			case 57:
				return 18;
			case 55:
				return 19;
			case 56:
				return 20;
			case 58:
				return 22;
			case 61:
				return 24;
			case 64:
				return 23;
			case 59:
				return 21;
			case 76:
				return 25;
			case 78:
				return 26;
			case 91:
				return 29;
			case 98:
				return 261;
			case 99:
				return 262;
			case 97:
				return 263;
			case 85:
				return 263;
			case 88:
				return 264;
			case 86:
				return 265;
			case 89:
				return 266;
			case 516:
				return 274;
			case 501:
				return 267;
			case 500:
				return 268;
			case 504:
				return 269;
			case 511:
				return 270;
			case 512:
				return 271;
			case 514:
				return 272;
			case 513:
				return 273;
			case 243:
				return 359;
			case 3518:
				return 37;
			case 3517:
				return 371;
			case 3527:
				return 53;
			case 0:
				return 135;
			case 33:
				return 136;
			case 38:
				return 137;
			case 36:
				return 134;
			case 68:
				return 138;
			case 22:
				return 139;
			case 87:
				return 141;
			case 69:
				return 142;
			case 17:
				return 143;
			case 16:
				return 144;
			case 15:
				return 1441;
			case 151:
				return 146;
			case 20000:
				return 147;
			case 3004:
				return 148;
			case 3005:
				return 149;
			case 3003:
				return 1331;
			case 96:
				return 34;
			case 332:
				// The event id for 332 depends on StaticData.lastRequestHelpGameCode at arrival
				// time, not on the packet content.
				if (StaticData.lastRequestHelpGameCode == "taixiusv")
				{
					return 3451;
				}
				return 345;
			case 3507:
				return 346;
			case 3009:
				return 347;
			case 3502:
				return 348;
			case 3505:
				return 349;
			case 3508:
				return 350;
			case 3509:
				return 351;
			case 29:
				return 352;
			case 518:
				return 353;
			case 507:
				return 275;
			case 510:
				return 276;
			case 508:
				return 278;
			case 506:
				return 277;
			case 208:
				return 354;
			case 206:
				return 357;
			case 205:
				return 356;
			case 519:
				return 358;
			case 3513:
				return 35130;
			case 3511:
				return 35110;
			case 3512:
				return 35120;
			case 3514:
				return 35140;
			case 30001:
				return 3001;
			case 4:
				return 6;
			case 244:
				return 360;
			case 245:
				return 361;
			case 3504:
				return 3504;
			default:
				Debug.Log("============== Un mapping event of service id:" + serviceId);
				break;
		}
		return -1;
	}
}
