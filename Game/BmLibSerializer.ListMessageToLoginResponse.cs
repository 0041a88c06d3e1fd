/*
 * Hand-written protobuf-net routines on the BmLibSerializer type model that turn list, login and
 * message objects into protobuf fields and back, working directly on ProtoWriter and ProtoReader.
 * Each Write emits a field header (field number plus wire type) and then the value. Nested
 * messages are wrapped in StartSubItem/EndSubItem so the writer can length-prefix them, with a
 * recursive call into the Write overload for the child type. Each Read loops over field headers
 * until the reader reports the end, dispatches on the field number, creates its result only when
 * first needed, and hands unknown fields to AppendExtensionData. The static parameter type picks
 * the Read or Write overload, so nested calls pass a typed null or an existing instance to select
 * the child's routine.
 */
using System;
using ProtoBuf;
using ProtoBuf.Serializers;
using System.Collections.Generic;
using ProtoBuf.Meta;

public sealed partial class BmLibSerializer : ProtoBuf.Meta.TypeModel {
	/// <summary>
	/// Reads ListMessageResponse: field 1 is a repeated Message sub-message, and fields 2 to 5 are
	/// int32 values for total, messageConfig, page and totalPage.
	/// </summary>
	private static bem.proto.ListMessageResponse Read(bem.proto.ListMessageResponse obj, ProtoBuf.ProtoReader reader) {
		int fieldNumber;
		// ReadFieldHeader returns 0 at the end of input, or at the end of the enclosing sub-item
		// when this is called inside StartSubItem, which ends the loop.
		while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1:
					// The result is created on the first field, so a caller passing an existing
					// instance has its fields overwritten in place. NoteObject registers a newly
					// created instance with the reader before its fields are filled.
					if (obj == null) {
						obj = new  global::bem.proto.ListMessageResponse();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					// Repeated entries are added to the list already on the object when there is
					// one; otherwise a new list is created to collect them.
					List<bem.proto.Message> lstMessage = obj.lstMessage;
					if (lstMessage == null)
					{
						lstMessage = new List<bem.proto.Message>();
					}
					// The current field number is kept so the do/while can take consecutive
					// entries with that number in one pass. TryReadFieldHeader advances only when
					// the next header matches. Otherwise it leaves the header for the outer loop.
					// Example: three field-1 entries in a row are read here together; a field-2
					// entry between them ends the pass, and a later field-1 entry enters case 1
					// again.
					int num = reader.FieldNumber;
					do
					{
						List<bem.proto.Message> messages = lstMessage;
						// StartSubItem reads the length prefix and limits the reader to that
						// sub-message; EndSubItem checks the position and restores the outer
						// limit. The typed null selects the Message overload and makes it build a
						// fresh item.
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						bem.proto.Message item = Read((bem.proto.Message)null, reader);
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
						messages.Add(item);
						}
						while (reader.TryReadFieldHeader(num));
					continue;
				case 2:
					if (obj == null) {
						obj = new  global::bem.proto.ListMessageResponse();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					// Each int field is a varint read with ReadInt32; if the same field appears
					// twice, the later value replaces the earlier one.
					num = reader.ReadInt32();
					 obj.total = num;
					continue;
				case 3:
					if (obj == null) {
						obj = new  global::bem.proto.ListMessageResponse();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					num = reader.ReadInt32();
					 obj.messageConfig = num;
					continue;
				case 4:
					if (obj == null) {
						obj = new  global::bem.proto.ListMessageResponse();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					num = reader.ReadInt32();
					 obj.page = num;
					continue;
				case 5:
					if (obj == null) {
						obj = new  global::bem.proto.ListMessageResponse();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					num = reader.ReadInt32();
					 obj.totalPage = num;
					continue;
				}
				// Field numbers without a case arrive here. AppendExtensionData keeps their raw
				// bytes on obj, so a later AppendExtensionData call in a writer can emit them
				// again.
				if (obj == null) {
					obj = new  global::bem.proto.ListMessageResponse();
					ProtoBuf.ProtoReader.NoteObject(obj, reader);
				}
				reader.AppendExtensionData(obj);
			}
			// Input with no fields still produces a new, empty instance rather than null.
			if (obj == null) {
				obj = new  global::bem.proto.ListMessageResponse();
				ProtoBuf.ProtoReader.NoteObject(obj, reader);
			}
			return obj;
		}
		/// <summary>
		/// Writes ListSmallPotProto. Every list is skipped when null and writes nothing when empty,
		/// and each element gets its own field header (unpacked form).
		/// </summary>
		private static void Write(bem.proto.ListSmallPotProto obj, ProtoBuf.ProtoWriter writer) {
			// Only the exact type is accepted; ThrowUnexpectedSubtype throws for a derived
			// instance, because this writer knows only this type's field layout.
			if (((object)obj).GetType() != typeof(bem.proto.ListSmallPotProto)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(bem.proto.ListSmallPotProto), ((object)obj).GetType());
			}
			List<bem.proto.SmallPotProto> aPots = obj.aPots;
			if (aPots != null) {
				List<bem.proto.SmallPotProto>.Enumerator enumerator = aPots.GetEnumerator();
				while (enumerator.MoveNext()) {
					bem.proto.SmallPotProto pot = enumerator.Current;
					// Each pot is a length-delimited field 1 entry, and its body comes from the
					// SmallPotProto Write overload between the sub-item calls.
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(pot, writer);
					Write(pot, writer);
					ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
			List<long> aUserMoney = obj.aUserMoney;
			if (aUserMoney != null) {
				List<long>.Enumerator enumerator2 = aUserMoney.GetEnumerator();
				while (enumerator2.MoveNext()) {
					long num = enumerator2.Current;
					// One header per value: aUserMoney {5, 7} produces two separate field-2 varint
					// entries, not one packed block.
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
					ProtoBuf.ProtoWriter.WriteInt64(num, writer);
				}
			}
			List<long> aPotMoney = obj.aPotMoney;
			if (aPotMoney != null) {
				List<long>.Enumerator enumerator3 = aPotMoney.GetEnumerator();
				while (enumerator3.MoveNext()) {
					long num2 = enumerator3.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
					ProtoBuf.ProtoWriter.WriteInt64(num2, writer);
				}
			}
			// aShowDown (field 4) and communityCard (field 5) follow the same unpacked pattern
			// with int32 varints.
			List<int> aShowDown = obj.aShowDown;
			if (aShowDown != null) {
				List<int>.Enumerator enumerator4 = aShowDown.GetEnumerator();
				while (enumerator4.MoveNext()) {
					int num3 = enumerator4.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
					ProtoBuf.ProtoWriter.WriteInt32(num3, writer);
				}
			}
			List<int> communityCard = obj.communityCard;
			if (communityCard != null) {
				List<int>.Enumerator enumerator5 = communityCard.GetEnumerator();
				while (enumerator5.MoveNext()) {
					int num4 = enumerator5.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
					ProtoBuf.ProtoWriter.WriteInt32(num4, writer);
				}
			}
			// Unknown fields kept by a previous Read are written after the known fields.
			ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
		}
		/// <summary>
		/// Reads ListSmallPotProto. Field 1 holds repeated pot sub-messages; fields 2 to 5 are
		/// repeated scalars accepted in both packed and unpacked form.
		/// </summary>
		private static bem.proto.ListSmallPotProto Read(bem.proto.ListSmallPotProto obj, ProtoBuf.ProtoReader reader) {
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
				switch (fieldNumber) {
					case 1:
						if (obj == null) {
							obj = new  global::bem.proto.ListSmallPotProto();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						List<bem.proto.SmallPotProto> aPots = obj.aPots;
						if (aPots == null)
						{
							aPots = new List<bem.proto.SmallPotProto>();
						}
						int num = reader.FieldNumber;
						do
						{
							List<bem.proto.SmallPotProto> pots = aPots;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
							bem.proto.SmallPotProto item = Read((bem.proto.SmallPotProto)null, reader);
							ProtoBuf.ProtoReader.EndSubItem(token, reader);
							pots.Add(item);
							}
							while (reader.TryReadFieldHeader(num));
						continue;
					case 2:
						if (obj == null) {
							obj = new  global::bem.proto.ListSmallPotProto();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						List<long> aUserMoney = obj.aUserMoney;
						if (aUserMoney == null)
						{
							aUserMoney = new List<long>();
						}
						// For a varint list, a String (length-delimited) wire type means packed
						// encoding: one block of consecutive varints. Any other wire type means
						// one value per header, read by the do/while.
						if (reader.WireType != ProtoBuf.WireType.String) {
							num = reader.FieldNumber;
							do
							{
								aUserMoney.Add(reader.ReadInt64());
								}
								while (reader.TryReadFieldHeader(num));
						} else {
							ProtoBuf.SubItemToken userMoneyToken = ProtoBuf.ProtoReader.StartSubItem(reader);
							// HasSubValue stays true while bytes remain in the packed block.
							// Example: a field-2 block holding three varints adds three longs, and
							// EndSubItem then checks that the whole block was consumed.
							while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
								aUserMoney.Add(reader.ReadInt64());
							}
							ProtoBuf.ProtoReader.EndSubItem(userMoneyToken, reader);
						}
						continue;
					case 3:
						if (obj == null) {
							obj = new  global::bem.proto.ListSmallPotProto();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						List<long> aPotMoney = obj.aPotMoney;
						if (aPotMoney == null)
						{
							aPotMoney = new List<long>();
						}
						if (reader.WireType != ProtoBuf.WireType.String) {
							num = reader.FieldNumber;
							do
							{
								aPotMoney.Add(reader.ReadInt64());
								}
								while (reader.TryReadFieldHeader(num));
						} else {
							ProtoBuf.SubItemToken potMoneyToken = ProtoBuf.ProtoReader.StartSubItem(reader);
							while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
								aPotMoney.Add(reader.ReadInt64());
							}
							ProtoBuf.ProtoReader.EndSubItem(potMoneyToken, reader);
						}
						continue;
					case 4:
						if (obj == null) {
							obj = new  global::bem.proto.ListSmallPotProto();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						List<int> aShowDown = obj.aShowDown;
						if (aShowDown == null)
						{
							aShowDown = new List<int>();
						}
						// Field 4 repeats the packed or unpacked choice for int32 values, and
						// field 5 below does the same.
						if (reader.WireType != ProtoBuf.WireType.String) {
							num = reader.FieldNumber;
							do
							{
								aShowDown.Add(reader.ReadInt32());
								}
								while (reader.TryReadFieldHeader(num));
						} else {
							ProtoBuf.SubItemToken showDownToken = ProtoBuf.ProtoReader.StartSubItem(reader);
							while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
								aShowDown.Add(reader.ReadInt32());
							}
							ProtoBuf.ProtoReader.EndSubItem(showDownToken, reader);
						}
						continue;
					case 5:
						if (obj == null) {
							obj = new  global::bem.proto.ListSmallPotProto();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						List<int> communityCard = obj.communityCard;
						if (communityCard == null)
						{
							communityCard = new List<int>();
						}
						if (reader.WireType != ProtoBuf.WireType.String) {
							num = reader.FieldNumber;
							do
							{
								communityCard.Add(reader.ReadInt32());
								}
								while (reader.TryReadFieldHeader(num));
						} else {
							ProtoBuf.SubItemToken communityCardToken = ProtoBuf.ProtoReader.StartSubItem(reader);
							while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
								communityCard.Add(reader.ReadInt32());
							}
							ProtoBuf.ProtoReader.EndSubItem(communityCardToken, reader);
							}
							continue;
				}
					// Unmatched fields are stored as extension data, as in the other readers.
					if (obj == null) {
					obj = new  global::bem.proto.ListSmallPotProto();
					ProtoBuf.ProtoReader.NoteObject(obj, reader);
				}
				reader.AppendExtensionData(obj);
			}
				if (obj == null) {
				obj = new  global::bem.proto.ListSmallPotProto();
				ProtoBuf.ProtoReader.NoteObject(obj, reader);
			}
				return obj;
		}
		/// <summary>
		/// Writes ListUserResponse: each User as its own field-1 sub-message, then reqId as field
		/// 2.
		/// </summary>
		private static void Write(bem.proto.ListUserResponse obj, ProtoBuf.ProtoWriter writer) {
			if (((object)obj).GetType() != typeof(bem.proto.ListUserResponse)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype (typeof(bem.proto.ListUserResponse), ((object)obj).GetType());
			}
			List<bem.proto.User> lstUser = obj.lstUser;
			if (lstUser != null) {
				List<bem.proto.User>.Enumerator enumerator = lstUser.GetEnumerator();
				while (enumerator.MoveNext()) {
					bem.proto.User item = enumerator.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
					Write(item, writer);
					ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
			int num = obj.reqId;
			// A reqId of 0 is omitted. A reader then leaves reqId unset, so it ends up 0 either
			// way.
			if (num != 0) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(num, writer);
			}
			ProtoBuf.ProtoWriter.AppendExtensionData (obj, writer);
		}
		/// <summary>
		/// Reads ListUserResponse: repeated User sub-messages from field 1 and an int32 reqId from
		/// field 2, with the same lazy creation and extension handling as the other readers.
		/// </summary>
		private static bem.proto.ListUserResponse Read(bem.proto.ListUserResponse obj, ProtoBuf.ProtoReader reader) {
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
				switch (fieldNumber) {
					case 1:
						if (obj == null) {
							obj = new  global::bem.proto.ListUserResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						List<bem.proto.User> lstUser = obj.lstUser;
						if (lstUser == null)
						{
							lstUser = new List<bem.proto.User>();
						}
						// Consecutive field-1 entries are read in one pass; a different header
						// stops the pass and returns to the outer switch.
						int num = reader.FieldNumber;
						do
						{
							List<bem.proto.User> users = lstUser;
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem (reader);
							bem.proto.User item = Read ((bem.proto.User)null, reader);
							ProtoBuf.ProtoReader.EndSubItem(token, reader);
							users.Add(item);
							}
							while (reader.TryReadFieldHeader(num));
							continue;
					case 2:
						if (obj == null) {
							obj = new  global::bem.proto.ListUserResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						num = reader.ReadInt32();
						obj.reqId = num;
						continue;
				}
					if (obj == null) {
						 obj = new   global::bem.proto.ListUserResponse();
						ProtoBuf.ProtoReader.NoteObject(obj, reader);
					}
					reader.AppendExtensionData (obj);
				}
				if (obj == null) {
					obj = new  global::bem.proto.ListUserResponse();
					ProtoBuf.ProtoReader.NoteObject(obj, reader);
				}
				return obj;
	}
		/// <summary>
		/// Writes LoginResponse fields 1 to 17 in number order. Default values are left out: null
		/// sub-messages and lists, zero ints, false bools, and null or empty strings.
		/// </summary>
		private static void Write (bem.proto.LoginResponse obj, ProtoBuf.ProtoWriter writer) {
			if (((object)obj).GetType() !=  typeof(bem.proto.LoginResponse)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype (typeof(bem.proto.LoginResponse), ((object)obj).GetType());
			}
			// Singular sub-messages (version as field 1, user as 3, vipSMS as 11) are written only
			// when set, through their own Write overloads.
			bem.proto.Version version = obj.version;
			if (version != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken versionToken = ProtoBuf.ProtoWriter.StartSubItem(version, writer);
				Write(version, writer);
				ProtoBuf.ProtoWriter.EndSubItem(versionToken, writer);
			}
			List<bem.proto.SmsSyntax> smsNap = obj.smsNap;
			// Each SmsSyntax in smsNap is a separate field-2 sub-message.
			if (smsNap != null) {
				List<bem.proto.SmsSyntax>.Enumerator enumerator = smsNap.GetEnumerator();
				while (enumerator.MoveNext()) {
					 bem.proto.SmsSyntax item = enumerator.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
					ProtoBuf.SubItemToken smsToken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
					Write(item, writer);
					ProtoBuf.ProtoWriter.EndSubItem(smsToken, writer);
				}
			}
			 bem.proto.User user = obj.user;
			if (user != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken userToken = ProtoBuf.ProtoWriter.StartSubItem(user, writer);
				Write(user, writer);
				ProtoBuf.ProtoWriter.EndSubItem(userToken, writer);
			}
			int num = obj.seedCode;
			// seedCode, eventType, payment and unreadMsg are omitted at 0; genSeed, thecao and
			// hasKM are written only when true.
			if (num != 0) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(num, writer);
			}
			bool flag = obj.genSeed;
			if (flag) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
			}
			num = obj.eventType;
			if (num != 0) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(num, writer);
			}
			string eventDesc = obj.eventDesc;
			// Both null and "" are skipped, so an empty string does not survive a write and read;
			// the reader sees no field and leaves the property unchanged.
			if (eventDesc != null && !(eventDesc == "")) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(eventDesc, writer);
			}
			string eventUrl = obj.eventUrl;
			if (eventUrl != null && !(eventUrl == "")) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(eventUrl, writer);
			}
			// Each entry of lstDisableGame is written as its own field-9 string. Entries are not
			// checked for being empty, unlike the singular string fields.
			List<string> lstDisableGame = obj.lstDisableGame;
			if (lstDisableGame != null) {
				List<string>.Enumerator enumerator2 = lstDisableGame.GetEnumerator();
				while (enumerator2.MoveNext()) {
					string game = enumerator2.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(game, writer);
				}
			}
			string authentic = obj.authentic;
			if (authentic != null && !(authentic == "")) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(authentic, writer);
			}
			 bem.proto.SmsSyntax vipSMS = obj.vipSMS;
			if (vipSMS != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken vipSmsToken = ProtoBuf.ProtoWriter.StartSubItem(vipSMS, writer);
				Write(vipSMS, writer);
				ProtoBuf.ProtoWriter.EndSubItem(vipSmsToken, writer);
			}
			bool flag2 = obj.thecao;
			if (flag2) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(flag2, writer);
			}
			string vipMsg = obj.vipMsg;
			if (vipMsg != null && !(vipMsg == "")) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(vipMsg, writer);
			}
			string lagInfor = obj.lagInfor;
			if (lagInfor != null && !(lagInfor == "")) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(lagInfor, writer);
			}
			bool flag3 = obj.hasKM;
			if (flag3) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(flag3, writer);
			}
			num = obj.payment;
			if (num != 0) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(num, writer);
			}
			num = obj.unreadMsg;
			if (num != 0) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(num, writer);
			}
			ProtoBuf.ProtoWriter.AppendExtensionData (obj, writer);
		}
		/// <summary>
		/// Reads LoginResponse. The fieldNumber local is reused as scratch for ints and repeat
		/// numbers; this works because the while condition assigns it again before the next switch.
		/// </summary>
		private static  bem.proto.LoginResponse Read(bem.proto.LoginResponse obj, ProtoBuf.ProtoReader reader) {
			int fieldNumber;
			string text;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
				switch (fieldNumber) {
					case 1:
					{
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						// Singular sub-messages are merged: the current obj.version is passed to
						// Read, so a second field-1 entry updates the same instance. The result is
						// stored only when non-null.
						bem.proto.Version version = obj.version;
						ProtoBuf.SubItemToken versionToken = ProtoBuf.ProtoReader.StartSubItem(reader);
						bem.proto.Version version2 = Read(version, reader);
						ProtoBuf.ProtoReader.EndSubItem(versionToken, reader);
						version = version2;
						if (version != null) {
							obj.version = version;
						}
						continue;
					}
					case 2:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						List<bem.proto.SmsSyntax> smsNap = obj.smsNap;
						if (smsNap == null)
						{
							smsNap = new List<bem.proto.SmsSyntax>();
						}
						// The repeat number for field 2 overwrites fieldNumber, which the next
						// loop header reassigns anyway.
						fieldNumber = reader.FieldNumber;
						do
						{
							List<bem.proto.SmsSyntax> syntaxes = smsNap;
							ProtoBuf.SubItemToken smsToken = ProtoBuf.ProtoReader.StartSubItem(reader);
							// Each SmsSyntax entry is read fresh through the typed null and added
							// in arrival order.
							bem.proto.SmsSyntax item = Read((bem.proto.SmsSyntax)null, reader);
							ProtoBuf.ProtoReader.EndSubItem(smsToken, reader);
							syntaxes.Add(item);
							}
							while (reader.TryReadFieldHeader(fieldNumber));
							continue;
					case 3:
					{
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						// The user field (3) merges into the existing instance in the same way as
						// version.
						bem.proto.User user = obj.user;
						ProtoBuf.SubItemToken userToken = ProtoBuf.ProtoReader.StartSubItem(reader);
						bem.proto.User user2 = Read(user, reader);
						ProtoBuf.ProtoReader.EndSubItem(userToken, reader);
						user = user2;
						if (user != null) {
							obj.user = user;
						}
						continue;
				}
					case 4:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						fieldNumber = reader.ReadInt32();
						obj.seedCode = fieldNumber;
						continue;
					case 5:
						if (obj == null)
						{
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						 obj.genSeed = reader.ReadBoolean();
						continue;
					case 6:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						fieldNumber = reader.ReadInt32();
						obj.eventType = fieldNumber;
						continue;
					case 7:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						// A string field is assigned only when ReadString returns non-null;
						// otherwise the previous value is kept.
						text = reader.ReadString();
						if (text != null) {
							obj.eventDesc = text;
						}
						continue;
					case 8:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						text = reader.ReadString();
						if (text != null) {
							obj.eventUrl = text;
						}
						continue;
					case 9:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						List<string> lstDisableGame = obj.lstDisableGame;
						if (lstDisableGame == null)
						{
							lstDisableGame = new List<string>();
						}
						// Strings have no packed form, so only the unpacked do/while is needed:
						// each consecutive field-9 entry adds one string.
						fieldNumber = reader.FieldNumber;
						do
						{
							lstDisableGame.Add(reader.ReadString());
							}
							while (reader.TryReadFieldHeader(fieldNumber));
							continue;
					case 10:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						text = reader.ReadString();
						if (text != null) {
							obj.authentic = text;
						}
						continue;
					case 11:
					{
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						// vipSMS (field 11) merges into any existing SmsSyntax, like version and
						// user.
						bem.proto.SmsSyntax vipSMS = obj.vipSMS;
						ProtoBuf.SubItemToken vipSmsToken = ProtoBuf.ProtoReader.StartSubItem(reader);
						bem.proto.SmsSyntax readSms = Read(vipSMS, reader);
						ProtoBuf.ProtoReader.EndSubItem(vipSmsToken, reader);
						bem.proto.SmsSyntax smsSyntax = readSms;
						if (smsSyntax != null)
						{
							obj.vipSMS = smsSyntax;
						}
						continue;
				}
					case 12:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						 // Bool fields are read as varints and assigned directly; a repeated entry
						 // overwrites the earlier value.
						 obj.thecao = reader.ReadBoolean();
						continue;
					case 13:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						text = reader.ReadString();
						if (text != null) {
							obj.vipMsg = text;
						}
						continue;
					case 14:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						text = reader.ReadString();
						if (text != null) {
							obj.lagInfor = text;
						}
						continue;
					case 15:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						 obj.hasKM = reader.ReadBoolean();
						continue;
					case 16:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						fieldNumber = reader.ReadInt32();
						obj.payment = fieldNumber;
						continue;
					case 17:
						if (obj == null) {
							obj = new  global::bem.proto.LoginResponse();
							ProtoBuf.ProtoReader.NoteObject(obj, reader);
						}
						fieldNumber = reader.ReadInt32();
						obj.unreadMsg = fieldNumber;
						continue;
				}
					// Unmatched field numbers, above 17 or otherwise unknown, are kept as
					// extension data.
					if (obj == null) {
					obj = new  global::bem.proto.LoginResponse();
					ProtoBuf.ProtoReader.NoteObject(obj, reader);
				}
					reader.AppendExtensionData (obj);
			}
				// An empty LoginResponse payload still returns a new instance.
				if (obj == null) {
				obj = new  global::bem.proto.LoginResponse();
				ProtoBuf.ProtoReader.NoteObject(obj, reader);
			}
				return obj;
		}
			/// <summary>
			/// Writes Message. Unlike the other writers, id (field 1) and status (field 6) are
			/// written even when 0. message, sender and date are written whenever non-null, even
			/// when empty; title and avatar are written only when non-empty. Field number 4 is
			/// never written, and date goes to field 5.
			/// </summary>
			private static void Write(bem.proto.Message obj, ProtoBuf.ProtoWriter writer) {
			if (((object)obj).GetType() != typeof(bem.proto.Message)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(bem.proto.Message), ((object)obj).GetType());
			}
			int id = obj.id;
			// id is written unconditionally, so a Message always produces at least fields 1 and 6.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(id, writer);
			string message = obj.message;
			// A non-null empty message becomes a zero-length field 2, unlike the empty-string
			// checks used for title and avatar.
			if (message != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(message, writer);
			}
			string sender = obj.sender;
			if (sender != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(sender, writer);
			}
			string date = obj.date;
			if (date != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(date, writer);
			}
			int status = obj.status;
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(status, writer);
			string title = obj.title;
			if (title != null && !(title == "")) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(title, writer);
			}
			string avatar = obj.avatar;
			if (avatar != null && !(avatar == "")) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(avatar, writer);
			}
			ProtoBuf.ProtoWriter.AppendExtensionData (obj, writer);
		}
	}
