/*
 * Maps 38 bem.proto message types to fixed integer keys and routes protobuf-net serialization
 * through per-type Write and Read overloads, as a precompiled TypeModel. The static constructor
 * fills the knownTypes table once, before any instance is used. The Serialize and Deserialize
 * overrides then receive a key, switch on it to pick the matching overload, and cast the untyped
 * value to that type. A key must name the same type in the table and in both switches, because
 * nothing here checks that the three agree.
 */
using bem.proto;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using ProtoBuf.Serializers;

public sealed partial class BmLibSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Runs once per AppDomain, before the first use of the class, so the table is filled before
	/// any Serialize or Deserialize call made through an instance.
	/// </summary>
	static BmLibSerializer()
	{
	    // The capacity of 38 equals the number of Add calls below, so the dictionary does not
	    // resize while it is filled. Adding a type past this count still works, since the
	    // dictionary grows as needed.
	    knownTypes = new Dictionary<System.Type,int>(38);
	    // Keys run from 0 to 37 in the alphabetical order of the type names. Dictionary.Add throws
	    // ArgumentException if a type is listed twice, and that exception would surface as a type
	    // initializer failure. Two types sharing a key would not be caught here, but then one
	    // switch case would cast the other type's values wrongly.
	    knownTypes.Add(typeof(bem.proto.Action), 0);
	    knownTypes.Add(typeof(bem.proto.Avatar), 1);
	    knownTypes.Add(typeof(bem.proto.CommonInt), 2);
	    knownTypes.Add(typeof(bem.proto.CommonPokerProto), 3);
	    knownTypes.Add(typeof(bem.proto.CommonString), 4);
	    knownTypes.Add(typeof(bem.proto.CommonVectorValue), 5);
	    knownTypes.Add(typeof(bem.proto.DealHoleCards), 6);
	    knownTypes.Add(typeof(bem.proto.ExperienceInfo), 7);
	    knownTypes.Add(typeof(bem.proto.GambPlayer), 8);
	    knownTypes.Add(typeof(bem.proto.GambPlayerResult), 9);
	    knownTypes.Add(typeof(bem.proto.GambResultResponse), 10);
	    knownTypes.Add(typeof(bem.proto.GambRoom), 11);
	    knownTypes.Add(typeof(bem.proto.GambTable), 12);
	    knownTypes.Add(typeof(bem.proto.GameTopUser), 13);
	    knownTypes.Add(typeof(bem.proto.InitInfoResponse), 14);
	    knownTypes.Add(typeof(bem.proto.Item), 15);
	    knownTypes.Add(typeof(bem.proto.JoinRoomRpgResponse), 16);
	    knownTypes.Add(typeof(bem.proto.JoinTableResponse), 17);
	    knownTypes.Add(typeof(bem.proto.ListAction), 18);
	    knownTypes.Add(typeof(bem.proto.ListAvatarResponse), 19);
	    knownTypes.Add(typeof(bem.proto.ListGambRoomResponse), 20);
	    knownTypes.Add(typeof(bem.proto.ListGambTableResponse), 21);
	    knownTypes.Add(typeof(bem.proto.ListMessageResponse), 22);
	    knownTypes.Add(typeof(bem.proto.ListSmallPotProto), 23);
	    knownTypes.Add(typeof(bem.proto.ListUserResponse), 24);
	    knownTypes.Add(typeof(bem.proto.LoginResponse), 25);
	    knownTypes.Add(typeof(bem.proto.Message), 26);
	    knownTypes.Add(typeof(bem.proto.OlpPlayerAnswer), 27);
	    knownTypes.Add(typeof(bem.proto.OlpQuestion), 28);
	    knownTypes.Add(typeof(bem.proto.PhomListBo), 29);
	    knownTypes.Add(typeof(bem.proto.PhomSendCard), 30);
	    knownTypes.Add(typeof(bem.proto.PhomSendCardResponse), 31);
	    knownTypes.Add(typeof(bem.proto.SmallPotProto), 32);
	    knownTypes.Add(typeof(bem.proto.SmsSyntax), 33);
	    knownTypes.Add(typeof(bem.proto.TopGameUserResponse), 34);
	    knownTypes.Add(typeof(bem.proto.User), 35);
	    knownTypes.Add(typeof(bem.proto.UserInfo), 36);
	    knownTypes.Add(typeof(bem.proto.Version), 37);
	}
	
	/// <summary>
	/// Holds no state of its own; all type lookup goes through the static table, so every instance
	/// behaves the same.
	/// </summary>
	public BmLibSerializer()
	{
	}
	
	/// <summary>
	/// The key chooses the Write overload, and value is cast to that key's type. For example, a
	/// LoginResponse has key 25 in the table, so case 25 casts value to LoginResponse and writes it
	/// to dest.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter dest)
	{
	    // The cases must match the table entry for entry; if a case names a different type than
	    // its key, the cast throws InvalidCastException at run time.
	    switch (key)
	    {
	        // An unrecognised key writes nothing and raises no error, so a type left out of this
	        // switch is silently dropped from the output.
	        default:
				return;
	        case 0:
	            // Each case only casts and delegates. The field-level encoding lives in the Write
	            // overload for that type, which is declared elsewhere in this partial class.
	            Write((bem.proto.Action) value, dest);
	            break;
	        case 1:
	            Write((bem.proto.Avatar) value, dest);
	            break;
	        case 2:
	            Write((bem.proto.CommonInt) value, dest);
	            break;
	        case 3:
	            Write((bem.proto.CommonPokerProto) value, dest);
	            break;
	        case 4:
	            Write((bem.proto.CommonString) value, dest);
	            break;
	        case 5:
	            Write((bem.proto.CommonVectorValue) value, dest);
	            break;
	        case 6:
	            Write((bem.proto.DealHoleCards) value, dest);
	            break;
	        case 7:
	            Write((bem.proto.ExperienceInfo) value, dest);
	            break;
	        case 8:
	            Write((bem.proto.GambPlayer) value, dest);
	            break;
	        case 9:
	            Write((bem.proto.GambPlayerResult) value, dest);
	            break;
	        case 10:
	            Write((bem.proto.GambResultResponse) value, dest);
	            break;
	        case 11:
	            Write((bem.proto.GambRoom) value, dest);
	            break;
	        case 12:
	            Write((bem.proto.GambTable) value, dest);
	            break;
	        case 13:
	            Write((bem.proto.GameTopUser) value, dest);
	            break;
	        case 14:
	            Write((bem.proto.InitInfoResponse) value, dest);
	            break;
	        case 15:
	            Write((bem.proto.Item) value, dest);
	            break;
	        case 16:
	            Write((bem.proto.JoinRoomRpgResponse) value, dest);
	            break;
	        case 17:
	            Write((bem.proto.JoinTableResponse) value, dest);
	            break;
	        case 18:
	            Write((bem.proto.ListAction) value, dest);
	            break;
	        case 19:
	            Write((bem.proto.ListAvatarResponse) value, dest);
	            break;
	        case 20:
	            Write((bem.proto.ListGambRoomResponse) value, dest);
	            break;
	        case 21:
	            Write((bem.proto.ListGambTableResponse) value, dest);
	            break;
	        case 22:
	            Write((bem.proto.ListMessageResponse) value, dest);
	            break;
	        case 23:
	            Write((bem.proto.ListSmallPotProto) value, dest);
	            break;
	        case 24:
	            Write((bem.proto.ListUserResponse) value, dest);
	            break;
	        case 25:
	            Write((bem.proto.LoginResponse) value, dest);
	            break;
	        case 26:
	            Write((bem.proto.Message) value, dest);
	            break;
	        case 27:
	            Write((bem.proto.OlpPlayerAnswer) value, dest);
	            break;
	        case 28:
	            Write((bem.proto.OlpQuestion) value, dest);
	            break;
	        case 29:
	            Write((bem.proto.PhomListBo) value, dest);
	            break;
	        case 30:
	            Write((bem.proto.PhomSendCard) value, dest);
	            break;
	        case 31:
	            Write((bem.proto.PhomSendCardResponse) value, dest);
	            break;
	        case 32:
	            Write((bem.proto.SmallPotProto) value, dest);
	            break;
	        case 33:
	            Write((bem.proto.SmsSyntax) value, dest);
	            break;
	        case 34:
	            Write((bem.proto.TopGameUserResponse) value, dest);
	            break;
	        case 35:
	            Write((bem.proto.User) value, dest);
	            break;
	        case 36:
	            Write((bem.proto.UserInfo) value, dest);
	            break;
	        case 37:
	            Write((bem.proto.Version) value, dest);
	            break;
	    }
	}
	
	/// <summary>
	/// Under the protobuf-net TypeModel contract, value is the existing instance to merge into, or
	/// null when a new one is needed. The Read overload picked by key gets it after the cast and
	/// returns the resulting object.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader source)
	{
	    // Uses the same key-to-type pairs as the table and the Serialize switch. Key 0 must mean
	    // Action here just as it does there, or bytes written as one type would be read as
	    // another.
	    switch (key)
	    {
	        // An unrecognised key yields null instead of throwing, so callers get no object and no
	        // exception for a type missing from this switch.
	        default:
				return null;
	        case 0:
				// Each case returns the result of its Read overload directly, so there is no
				// shared exit path after the switch.
				return Read((bem.proto.Action) value, source);
	        case 1:
				return Read((bem.proto.Avatar) value, source);
	        case 2:
				return Read((bem.proto.CommonInt) value, source);
	        case 3:
				return Read((bem.proto.CommonPokerProto) value, source);
	        case 4:
				return Read((bem.proto.CommonString) value, source);
	        case 5:
				return Read((bem.proto.CommonVectorValue) value, source);
	        case 6:
				return Read((bem.proto.DealHoleCards) value, source);
	        case 7:
				return Read((bem.proto.ExperienceInfo) value, source);
	        case 8:
				return Read((bem.proto.GambPlayer) value, source);
	        case 9:
				return Read((bem.proto.GambPlayerResult) value, source);
	        case 10:
				return Read((bem.proto.GambResultResponse) value, source);
	        case 11:
				return Read((bem.proto.GambRoom) value, source);
	        case 12:
				return Read((bem.proto.GambTable) value, source);
	        case 13:
				return Read((bem.proto.GameTopUser) value, source);
	        case 14:
				return Read((bem.proto.InitInfoResponse) value, source);
	        case 15:
				return Read((bem.proto.Item) value, source);
	        case 16:
				return Read((bem.proto.JoinRoomRpgResponse) value, source);
	        case 17:
				return Read((bem.proto.JoinTableResponse) value, source);
	        case 18:
				return Read((bem.proto.ListAction) value, source);
	        case 19:
				return Read((bem.proto.ListAvatarResponse) value, source);
	        case 20:
				return Read((bem.proto.ListGambRoomResponse) value, source);
	        case 21:
				return Read((bem.proto.ListGambTableResponse) value, source);
	        case 22:
				return Read((bem.proto.ListMessageResponse) value, source);
	        case 23:
				return Read((bem.proto.ListSmallPotProto) value, source);
	        case 24:
				return Read((bem.proto.ListUserResponse) value, source);
	        case 25:
				return Read((bem.proto.LoginResponse) value, source);
	        case 26:
				return Read((bem.proto.Message) value, source);
	        case 27:
				return Read((bem.proto.OlpPlayerAnswer) value, source);
	        case 28:
				return Read((bem.proto.OlpQuestion) value, source);
	        case 29:
				return Read((bem.proto.PhomListBo) value, source);
	        case 30:
				return Read((bem.proto.PhomSendCard) value, source);
	        case 31:
				return Read((bem.proto.PhomSendCardResponse) value, source);
	        case 32:
				return Read((bem.proto.SmallPotProto) value, source);
	        case 33:
				return Read((bem.proto.SmsSyntax) value, source);
	        case 34:
				return Read((bem.proto.TopGameUserResponse) value, source);
	        case 35:
				return Read((bem.proto.User) value, source);
	        case 36:
				return Read((bem.proto.UserInfo) value, source);
	        case 37:
				// Key 37 is the last entry, matching the final table entry and the last Serialize
				// case. Any new type needs its next key added to all three places.
				return Read((bem.proto.Version) value, source);
	    }
	}
}
