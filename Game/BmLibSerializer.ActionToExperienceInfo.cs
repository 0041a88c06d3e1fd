/*
 * Encodes and decodes eight bem.proto message types to and from the protobuf wire format. Each
 * type has a pair of static Write and Read overloads inside this partial TypeModel subclass. Each
 * Write rejects subclasses, writes fields in ascending field-number order with a header before
 * every value, and ends by appending the extension data kept on the object. Each Read loops over
 * field headers until the reader reports the end of the message, creating and registering the
 * target object on demand and merging values into it. Unknown field numbers become extension data,
 * so a later Write passes them on, and repeated numeric fields are read packed or unpacked but
 * always written unpacked.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
public sealed partial class BmLibSerializer : TypeModel {
    /// <summary>
    /// Maps each message type below to a distinct integer index, 0 through 7, in the same order as
    /// the Write/Read pairs that follow; each index must stay unique to one type.
    /// </summary>
    private static readonly Dictionary<Type,int> knownTypes = new Dictionary<Type,int>(26) {
        {typeof(bem.proto.Action),0},
        {typeof(bem.proto.Avatar),1},
        {typeof(bem.proto.CommonInt),2},
        {typeof(bem.proto.CommonPokerProto),3},
        {typeof(bem.proto.CommonString),4},
        {typeof(bem.proto.CommonVectorValue),5},
        {typeof(bem.proto.DealHoleCards),6},
        {typeof(bem.proto.ExperienceInfo),7}
    };
    /// <summary>
    /// Writes an Action as field 1 (service, varint) and field 2 (data, length-delimited bytes). A
    /// null data array produces no bytes, but an empty non-null array is still written as field 2
    /// with length 0.
    /// </summary>
    private static void  Write(bem.proto.Action obj,ProtoWriter writer) {
        // Only the exact Action type is accepted; a subclass instance throws here, so a derived
        // type is never encoded as if it were only its base fields.
        if (
         obj.GetType() != typeof(bem.proto.Action))
        ThrowUnexpectedSubtype(typeof(bem.proto.Action),obj.GetType());
        System.Int32 service;
        service = obj.service;
        // A service of 0 is omitted. Read assigns only the fields present, so decoding into an
        // existing Action leaves its previous service in place rather than resetting it to 0.
        if(service != default(System.Int32))
        {
            // A negative int32 sent as a plain varint is sign-extended to 64 bits and takes ten
            // bytes; small positive values take one or two.
            ProtoWriter.WriteFieldHeader(1,WireType.Variant, writer);
            ProtoWriter.WriteInt32(service,writer);
        }
        System.Byte[] data;
        data = obj.data;
        if(data != default(System.Byte[]))
        {
            ProtoWriter.WriteFieldHeader(2,WireType.String, writer);
            ProtoWriter.WriteBytes(data,writer);
        }
        // Written last so that fields captured by Read's default branch are sent again after the
        // known ones, keeping unrecognised data through a read-then-write round trip.
        ProtoWriter.AppendExtensionData(obj,writer);
    }
    /// <summary>
    /// Decodes fields into obj, or into a new Action if obj is null, and returns it. The loop ends
    /// when ReadFieldHeader returns 0, at the end of the stream or the enclosing sub-item. Fields
    /// may come in any order, and a repeated scalar field overwrites the earlier value, so the last
    /// occurrence wins.
    /// </summary>
    private static bem.proto.Action  Read(bem.proto.Action obj,ProtoReader reader) {
        int field;
        while((field = reader.ReadFieldHeader())>0) {
            switch(field) {
                case 1:
                // The object is created on the first field seen and passed to NoteObject so the
                // reader registers it. Every branch repeats this check because any field may
                // arrive first.
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.Action(),reader);
                System.Int32 service;
                service = reader.ReadInt32();
                obj.service = service;
                continue;
                case 2:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.Action(),reader);
                System.Byte[] data;
                // AppendBytes joins the incoming bytes onto any array already in obj.data. A field
                // 2 seen twice, or a merge into an Action that already holds data, yields the
                // joined bytes: 3 existing bytes plus 2 incoming give a 5-byte array.
                data = ProtoReader.AppendBytes(obj.data,reader);
                if(data != null) {
                    obj.data = data;
                }
                continue;
                // Unknown field numbers are kept, not dropped, as extension data on obj. The break
                // leaves only the switch, and the while loop goes on to the next header.
                default:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.Action(),reader);
                reader.AppendExtensionData(obj);
                break;
            }
        }
        // Reached when the input held no fields at all, so even an empty message yields a new,
        // registered Action and the method never returns null.
        if(obj == null)
        ProtoReader.NoteObject(obj = new bem.proto.Action(),reader);
        return obj;
    }
    /// <summary>
    /// Writes id (1) and price (4) even when they are 0, so each costs a header and a one-byte
    /// varint. Name (2) and image (3) are omitted only when null, so an empty string still goes out
    /// as a zero-length field.
    /// </summary>
    private static void  Write(bem.proto.Avatar obj,ProtoWriter writer) {
        if (
         obj.GetType() != typeof(bem.proto.Avatar))
        ThrowUnexpectedSubtype(typeof(bem.proto.Avatar),obj.GetType());
        System.Int32 id;
        id = obj.id;
        ProtoWriter.WriteFieldHeader(1,WireType.Variant, writer);
        ProtoWriter.WriteInt32(id,writer);
        System.String name;
        name = obj.name;
        if(name != default(System.String))
        {
            ProtoWriter.WriteFieldHeader(2,WireType.String, writer);
            ProtoWriter.WriteString(name,writer);
        }
        System.String image;
        image = obj.image;
        if(image != default(System.String))
        {
            ProtoWriter.WriteFieldHeader(3,WireType.String, writer);
            ProtoWriter.WriteString(image,writer);
        }
        System.Int32 price;
        price = obj.price;
        ProtoWriter.WriteFieldHeader(4,WireType.Variant, writer);
        ProtoWriter.WriteInt32(price,writer);
        ProtoWriter.AppendExtensionData(obj,writer);
    }
    /// <summary>
    /// Uses the same merge loop as Action: each known field overwrites its member, and fields
    /// absent from the input keep the value obj already had.
    /// </summary>
    private static bem.proto.Avatar  Read(bem.proto.Avatar obj,ProtoReader reader) {
        int field;
        while((field = reader.ReadFieldHeader())>0) {
            switch(field) {
                case 1:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.Avatar(),reader);
                System.Int32 id;
                id = reader.ReadInt32();
                obj.id = id;
                continue;
                case 2:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.Avatar(),reader);
                System.String name;
                // A null result leaves any existing name in place; only a string that was actually
                // read replaces it.
                name = reader.ReadString();
                if(name != null) {
                    obj.name = name;
                }
                continue;
                case 3:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.Avatar(),reader);
                System.String image;
                image = reader.ReadString();
                if(image != null) {
                    obj.image = image;
                }
                continue;
                case 4:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.Avatar(),reader);
                System.Int32 price;
                price = reader.ReadInt32();
                obj.price = price;
                continue;
                default:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.Avatar(),reader);
                reader.AppendExtensionData(obj);
                break;
            }
        }
        if(obj == null)
        ProtoReader.NoteObject(obj = new bem.proto.Avatar(),reader);
        return obj;
    }
    /// <summary>
    /// Holds a single int64 in field 1, written even when it is 0, so every encoded CommonInt
    /// carries that field.
    /// </summary>
    private static void  Write(bem.proto.CommonInt obj,ProtoWriter writer) {
        if (
         obj.GetType() != typeof(bem.proto.CommonInt))
        ThrowUnexpectedSubtype(typeof(bem.proto.CommonInt),obj.GetType());
        System.Int64 value;
        value = obj.value;
        ProtoWriter.WriteFieldHeader(1,WireType.Variant, writer);
        ProtoWriter.WriteInt64(value,writer);
        ProtoWriter.AppendExtensionData(obj,writer);
    }
    /// <summary>
    /// Reads field 1 as an int64. A message without field 1 leaves value as obj already had it, or
    /// as the new object's initial value.
    /// </summary>
    private static bem.proto.CommonInt  Read(bem.proto.CommonInt obj,ProtoReader reader) {
        int field;
        while((field = reader.ReadFieldHeader())>0) {
            switch(field) {
                case 1:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.CommonInt(),reader);
                System.Int64 value;
                value = reader.ReadInt64();
                obj.value = value;
                continue;
                default:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.CommonInt(),reader);
                reader.AppendExtensionData(obj);
                break;
            }
        }
        if(obj == null)
        ProtoReader.NoteObject(obj = new bem.proto.CommonInt(),reader);
        return obj;
    }
    /// <summary>
    /// Writes each element of aCard as its own field-1 entry and each element of aMoney as its own
    /// field-2 entry, in list order. A null or empty list writes nothing; for aCard = [5, 12] the
    /// output is header 1, 5, header 1, 12.
    /// </summary>
    private static void  Write(bem.proto.CommonPokerProto obj,ProtoWriter writer) {
        if (
         obj.GetType() != typeof(bem.proto.CommonPokerProto))
        ThrowUnexpectedSubtype(typeof(bem.proto.CommonPokerProto),obj.GetType());
        System.Collections.Generic.List<System.Int32> cards;
        cards = obj.aCard;
        if(cards != default(System.Collections.Generic.List<System.Int32>))
        {
            foreach(var card in cards)
            {
                ProtoWriter.WriteFieldHeader(1,WireType.Variant, writer);
                ProtoWriter.WriteInt32(card,writer);
            }
        }
        System.Collections.Generic.List<System.Int64> moneys;
        moneys = obj.aMoney;
        if(moneys != default(System.Collections.Generic.List<System.Int64>))
        {
            foreach(var money in moneys)
            {
                ProtoWriter.WriteFieldHeader(2,WireType.Variant, writer);
                ProtoWriter.WriteInt64(money,writer);
            }
        }
        ProtoWriter.AppendExtensionData(obj,writer);
    }
    /// <summary>
    /// Appends repeated values to the lists already on obj, so decoding into an object that has
    /// elements adds to them rather than replacing them.
    /// </summary>
    private static bem.proto.CommonPokerProto  Read(bem.proto.CommonPokerProto obj,ProtoReader reader) {
        int field;
        while((field = reader.ReadFieldHeader())>0) {
            switch(field) {
                case 1:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.CommonPokerProto(),reader);
                var cards = obj.aCard;
                if(cards == null) cards = new System.Collections.Generic.List<System.Int32>();
                // A wire type other than length-delimited means unpacked encoding. The first
                // value's header is already consumed, and TryReadFieldHeader takes further headers
                // only while they carry the same number. For 1:5, 1:12, 2:100 the loop adds 5 and
                // 12, then sees field 2, returns false without consuming it, and the outer loop
                // reads field 2.
                if(reader.WireType != WireType.String)
                {
                    int fieldNumber;
                    fieldNumber = reader.FieldNumber;
                    do {
                        cards.Add(reader.ReadInt32());
                    } while(reader.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    // A length-delimited field 1 is a packed run. StartSubItem limits reading to
                    // its length, HasSubValue stays true until that length is used up, and
                    // EndSubItem must get the same token to restore the outer limit. A three-byte
                    // packed field holding varints 5, 12 and 40 adds all three.
                    var token = ProtoReader.StartSubItem(reader);
                    while(ProtoReader.HasSubValue(WireType.Variant,reader))
                    cards.Add(reader.ReadInt32());
                    ProtoReader.EndSubItem(token,reader);
                }
                continue;
                case 2:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.CommonPokerProto(),reader);
                // Field 2 takes the same packed and unpacked paths with int64 values instead of
                // int32.
                var moneys = obj.aMoney;
                if(moneys == null) moneys = new System.Collections.Generic.List<System.Int64>();
                if(reader.WireType != WireType.String)
                {
                    int fieldNumber;
                    fieldNumber = reader.FieldNumber;
                    do {
                        moneys.Add(reader.ReadInt64());
                    } while(reader.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    var token = ProtoReader.StartSubItem(reader);
                    while(ProtoReader.HasSubValue(WireType.Variant,reader))
                    moneys.Add(reader.ReadInt64());
                    ProtoReader.EndSubItem(token,reader);
                }
                continue;
                default:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.CommonPokerProto(),reader);
                reader.AppendExtensionData(obj);
                break;
            }
        }
        if(obj == null)
        ProtoReader.NoteObject(obj = new bem.proto.CommonPokerProto(),reader);
        return obj;
    }
    /// <summary>
    /// Writes value as field 1 only when it is not null; an empty string is still written, as a
    /// zero-length field.
    /// </summary>
    private static void  Write(bem.proto.CommonString obj,ProtoWriter writer) {
        if (
         obj.GetType() != typeof(bem.proto.CommonString))
        ThrowUnexpectedSubtype(typeof(bem.proto.CommonString),obj.GetType());
        System.String value;
        value = obj.value;
        if(value != default(System.String))
        {
            ProtoWriter.WriteFieldHeader(1,WireType.String, writer);
            ProtoWriter.WriteString(value,writer);
        }
        ProtoWriter.AppendExtensionData(obj,writer);
    }
    private static bem.proto.CommonString  Read(bem.proto.CommonString obj,ProtoReader reader) {
        int field;
        while((field = reader.ReadFieldHeader())>0) {
            switch(field) {
                case 1:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.CommonString(),reader);
                System.String value;
                // A null read leaves the previous value untouched; any string read, empty
                // included, replaces it.
                value = reader.ReadString();
                if(value != null) {
                    obj.value = value;
                }
                continue;
                default:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.CommonString(),reader);
                reader.AppendExtensionData(obj);
                break;
            }
        }
        if(obj == null)
        ProtoReader.NoteObject(obj = new bem.proto.CommonString(),reader);
        return obj;
    }
    /// <summary>
    /// Writes lstIntValue as unpacked int64 entries under field 1, then lstStringValue as one
    /// length-delimited entry per string under field 2, each in list order.
    /// </summary>
    private static void  Write(bem.proto.CommonVectorValue obj,ProtoWriter writer) {
        if (
         obj.GetType() != typeof(bem.proto.CommonVectorValue))
        ThrowUnexpectedSubtype(typeof(bem.proto.CommonVectorValue),obj.GetType());
        System.Collections.Generic.List<System.Int64> intValues;
        intValues = obj.lstIntValue;
        if(intValues != default(System.Collections.Generic.List<System.Int64>))
        {
            foreach(var intValue in intValues)
            {
                ProtoWriter.WriteFieldHeader(1,WireType.Variant, writer);
                ProtoWriter.WriteInt64(intValue,writer);
            }
        }
        System.Collections.Generic.List<System.String> stringValues;
        stringValues = obj.lstStringValue;
        if(stringValues != default(System.Collections.Generic.List<System.String>))
        {
            foreach(var stringValue in stringValues)
            {
                ProtoWriter.WriteFieldHeader(2,WireType.String, writer);
                ProtoWriter.WriteString(stringValue,writer);
            }
        }
        ProtoWriter.AppendExtensionData(obj,writer);
    }
    private static bem.proto.CommonVectorValue  Read(bem.proto.CommonVectorValue obj,ProtoReader reader) {
        int field;
        while((field = reader.ReadFieldHeader())>0) {
            switch(field) {
                case 1:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.CommonVectorValue(),reader);
                // Uses the same packed/unpacked split as CommonPokerProto's list fields, here for
                // int64 values appended to lstIntValue.
                var intValues = obj.lstIntValue;
                if(intValues == null) intValues = new System.Collections.Generic.List<System.Int64>();
                if(reader.WireType != WireType.String)
                {
                    int fieldNumber;
                    fieldNumber = reader.FieldNumber;
                    do {
                        intValues.Add(reader.ReadInt64());
                    } while(reader.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    var token = ProtoReader.StartSubItem(reader);
                    while(ProtoReader.HasSubValue(WireType.Variant,reader))
                    intValues.Add(reader.ReadInt64());
                    ProtoReader.EndSubItem(token,reader);
                }
                continue;
                case 2:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.CommonVectorValue(),reader);
                // Strings cannot be packed, so field 2 has no packed path. Each length-delimited
                // header is one string, and the do-while takes consecutive field-2 headers
                // together, stopping at the first header with another number.
                var stringValues = obj.lstStringValue;
                if(stringValues == null) stringValues = new System.Collections.Generic.List<System.String>();
                int stringFieldNumber;
                stringFieldNumber = reader.FieldNumber;
                do {
                    stringValues.Add(reader.ReadString());
                } while(reader.TryReadFieldHeader(stringFieldNumber));
                continue;
                default:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.CommonVectorValue(),reader);
                reader.AppendExtensionData(obj);
                break;
            }
        }
        if(obj == null)
        ProtoReader.NoteObject(obj = new bem.proto.CommonVectorValue(),reader);
        return obj;
    }
    /// <summary>
    /// Skips scalar fields 1 to 4 when they are zero, so a dealerPosition or blind of 0 is not sent
    /// and a reader keeps its existing value. The int64 lists in fields 5 and 8 and the int32 lists
    /// in fields 6 and 7 go out unpacked, one entry per element, and aUsername goes out as one
    /// field-9 string per element.
    /// </summary>
    private static void  Write(bem.proto.DealHoleCards obj,ProtoWriter writer) {
        if (
         obj.GetType() != typeof(bem.proto.DealHoleCards))
        ThrowUnexpectedSubtype(typeof(bem.proto.DealHoleCards),obj.GetType());
        System.Int32 dealerPosition;
        dealerPosition = obj.dealerPosition;
        if(dealerPosition != default(System.Int32))
        {
            ProtoWriter.WriteFieldHeader(1,WireType.Variant, writer);
            ProtoWriter.WriteInt32(dealerPosition,writer);
        }
        System.Int64 smallBlind;
        smallBlind = obj.smallBlind;
        if(smallBlind != default(System.Int64))
        {
            ProtoWriter.WriteFieldHeader(2,WireType.Variant, writer);
            ProtoWriter.WriteInt64(smallBlind,writer);
        }
        System.Int64 bigBlind;
        bigBlind = obj.bigBlind;
        if(bigBlind != default(System.Int64))
        {
            ProtoWriter.WriteFieldHeader(3,WireType.Variant, writer);
            ProtoWriter.WriteInt64(bigBlind,writer);
        }
        System.Int64 smallBlindPos;
        smallBlindPos = obj.smallBlindPos;
        if(smallBlindPos != default(System.Int64))
        {
            ProtoWriter.WriteFieldHeader(4,WireType.Variant, writer);
            ProtoWriter.WriteInt64(smallBlindPos,writer);
        }
        System.Collections.Generic.List<System.Int64> bigBlindPositions;
        bigBlindPositions = obj.bigBlindPos;
        if(bigBlindPositions != default(System.Collections.Generic.List<System.Int64>))
        {
            // Each position gets its own field-5 header; Read accepts this unpacked form and also
            // a packed run of the same field.
            foreach(var position in bigBlindPositions)
            {
                ProtoWriter.WriteFieldHeader(5,WireType.Variant, writer);
                ProtoWriter.WriteInt64(position,writer);
            }
        }
        System.Collections.Generic.List<System.Int32> users;
        users = obj.listUser;
        if(users != default(System.Collections.Generic.List<System.Int32>))
        {
            foreach(var user in users)
            {
                ProtoWriter.WriteFieldHeader(6,WireType.Variant, writer);
                ProtoWriter.WriteInt32(user,writer);
            }
        }
        System.Collections.Generic.List<System.Int32> cards;
        cards = obj.cards;
        if(cards != default(System.Collections.Generic.List<System.Int32>))
        {
            foreach(var card in cards)
            {
                ProtoWriter.WriteFieldHeader(7,WireType.Variant, writer);
                ProtoWriter.WriteInt32(card,writer);
            }
        }
        System.Collections.Generic.List<System.Int64> turns;
        turns = obj.turn;
        if(turns != default(System.Collections.Generic.List<System.Int64>))
        {
            foreach(var turnValue in turns)
            {
                ProtoWriter.WriteFieldHeader(8,WireType.Variant, writer);
                ProtoWriter.WriteInt64(turnValue,writer);
            }
        }
        System.Collections.Generic.List<System.String> usernames;
        usernames = obj.aUsername;
        if(usernames != default(System.Collections.Generic.List<System.String>))
        {
            foreach(var username in usernames)
            {
                ProtoWriter.WriteFieldHeader(9,WireType.String, writer);
                ProtoWriter.WriteString(username,writer);
            }
        }
        ProtoWriter.AppendExtensionData(obj,writer);
    }
    /// <summary>
    /// Handles nine field numbers. Fields 5 to 8 accept both packed and unpacked repeated
    /// encodings, field 9 accepts only one string per header, and any other number becomes
    /// extension data.
    /// </summary>
    private static bem.proto.DealHoleCards  Read(bem.proto.DealHoleCards obj,ProtoReader reader) {
        int field;
        while((field = reader.ReadFieldHeader())>0) {
            switch(field) {
                case 1:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.DealHoleCards(),reader);
                System.Int32 dealerPosition;
                dealerPosition = reader.ReadInt32();
                obj.dealerPosition = dealerPosition;
                continue;
                case 2:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.DealHoleCards(),reader);
                System.Int64 smallBlind;
                smallBlind = reader.ReadInt64();
                obj.smallBlind = smallBlind;
                continue;
                case 3:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.DealHoleCards(),reader);
                System.Int64 bigBlind;
                bigBlind = reader.ReadInt64();
                obj.bigBlind = bigBlind;
                continue;
                case 4:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.DealHoleCards(),reader);
                System.Int64 smallBlindPos;
                smallBlindPos = reader.ReadInt64();
                obj.smallBlindPos = smallBlindPos;
                continue;
                case 5:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.DealHoleCards(),reader);
                var bigBlindPositions = obj.bigBlindPos;
                if(bigBlindPositions == null) bigBlindPositions = new System.Collections.Generic.List<System.Int64>();
                // Field 5 holds int64 positions; the two branches mirror the packed and unpacked
                // handling used for every numeric list in this type.
                if(reader.WireType != WireType.String)
                {
                    int fieldNumber;
                    fieldNumber = reader.FieldNumber;
                    do {
                        bigBlindPositions.Add(reader.ReadInt64());
                    } while(reader.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    var token = ProtoReader.StartSubItem(reader);
                    while(ProtoReader.HasSubValue(WireType.Variant,reader))
                    bigBlindPositions.Add(reader.ReadInt64());
                    ProtoReader.EndSubItem(token,reader);
                }
                continue;
                case 6:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.DealHoleCards(),reader);
                var users = obj.listUser;
                if(users == null) users = new System.Collections.Generic.List<System.Int32>();
                if(reader.WireType != WireType.String)
                {
                    int fieldNumber;
                    fieldNumber = reader.FieldNumber;
                    do {
                        users.Add(reader.ReadInt32());
                    } while(reader.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    var token = ProtoReader.StartSubItem(reader);
                    while(ProtoReader.HasSubValue(WireType.Variant,reader))
                    users.Add(reader.ReadInt32());
                    ProtoReader.EndSubItem(token,reader);
                }
                continue;
                case 7:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.DealHoleCards(),reader);
                var cards = obj.cards;
                if(cards == null) cards = new System.Collections.Generic.List<System.Int32>();
                if(reader.WireType != WireType.String)
                {
                    int fieldNumber;
                    fieldNumber = reader.FieldNumber;
                    do {
                        cards.Add(reader.ReadInt32());
                    } while(reader.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    var token = ProtoReader.StartSubItem(reader);
                    while(ProtoReader.HasSubValue(WireType.Variant,reader))
                    cards.Add(reader.ReadInt32());
                    ProtoReader.EndSubItem(token,reader);
                }
                continue;
                case 8:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.DealHoleCards(),reader);
                var turns = obj.turn;
                if(turns == null) turns = new System.Collections.Generic.List<System.Int64>();
                if(reader.WireType != WireType.String)
                {
                    int fieldNumber;
                    fieldNumber = reader.FieldNumber;
                    do {
                        turns.Add(reader.ReadInt64());
                    } while(reader.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    var token = ProtoReader.StartSubItem(reader);
                    while(ProtoReader.HasSubValue(WireType.Variant,reader))
                    turns.Add(reader.ReadInt64());
                    ProtoReader.EndSubItem(token,reader);
                }
                continue;
                case 9:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.DealHoleCards(),reader);
                var usernames = obj.aUsername;
                if(usernames == null) usernames = new System.Collections.Generic.List<System.String>();
                int usernameFieldNumber;
                usernameFieldNumber = reader.FieldNumber;
                // Consecutive field-9 headers are read as a group here; a later non-adjacent field
                // 9 re-enters this case and appends after the strings already added.
                do {
                    usernames.Add(reader.ReadString());
                } while(reader.TryReadFieldHeader(usernameFieldNumber));
                continue;
                default:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.DealHoleCards(),reader);
                reader.AppendExtensionData(obj);
                break;
            }
        }
        if(obj == null)
        ProtoReader.NoteObject(obj = new bem.proto.DealHoleCards(),reader);
        return obj;
    }
    /// <summary>
    /// Writes fields 1 to 4 (level, looseMatch, winMatch, rate) even when 0. Field 5 is omitted
    /// only for null, but fields 6 and 7 are omitted for both null and the empty string. An empty
    /// experience or deuceMatch is therefore not sent, and a reader keeps its prior value. Field 8
    /// is omitted when 0.
    /// </summary>
    private static void  Write(bem.proto.ExperienceInfo obj,ProtoWriter writer) {
        if (
         obj.GetType() != typeof(bem.proto.ExperienceInfo))
        ThrowUnexpectedSubtype(typeof(bem.proto.ExperienceInfo),obj.GetType());
        System.Int32 level;
        level = obj.level;
        ProtoWriter.WriteFieldHeader(1,WireType.Variant, writer);
        ProtoWriter.WriteInt32(level,writer);
        System.Int32 looseMatch;
        looseMatch = obj.looseMatch;
        ProtoWriter.WriteFieldHeader(2,WireType.Variant, writer);
        ProtoWriter.WriteInt32(looseMatch,writer);
        System.Int32 winMatch;
        winMatch = obj.winMatch;
        ProtoWriter.WriteFieldHeader(3,WireType.Variant, writer);
        ProtoWriter.WriteInt32(winMatch,writer);
        System.Int32 rate;
        rate = obj.rate;
        ProtoWriter.WriteFieldHeader(4,WireType.Variant, writer);
        ProtoWriter.WriteInt32(rate,writer);
        System.String gameTitle;
        gameTitle = obj.gameTitle;
        if(gameTitle != default(System.String))
        {
            ProtoWriter.WriteFieldHeader(5,WireType.String, writer);
            ProtoWriter.WriteString(gameTitle,writer);
        }
        System.String experience;
        experience = obj.experience;
        if(experience != default(System.String))
        {
            // The empty-string check applies only to experience and deuceMatch; an empty gameTitle
            // above is still written as a zero-length field.
            if (
             experience != String.Empty)
            {
                ProtoWriter.WriteFieldHeader(6,WireType.String, writer);
                ProtoWriter.WriteString(experience,writer);
            }
        }
        System.String deuceMatch;
        deuceMatch = obj.deuceMatch;
        if(deuceMatch != default(System.String))
        {
            if (
             deuceMatch != String.Empty)
            {
                ProtoWriter.WriteFieldHeader(7,WireType.String, writer);
                ProtoWriter.WriteString(deuceMatch,writer);
            }
        }
        System.Int32 medal;
        medal = obj.medal;
        // A medal of 0 is not sent, so after decoding it reads as whatever the target object held
        // before.
        if(medal != default(System.Int32))
        {
            ProtoWriter.WriteFieldHeader(8,WireType.Variant, writer);
            ProtoWriter.WriteInt32(medal,writer);
        }
        ProtoWriter.AppendExtensionData(obj,writer);
    }
    /// <summary>
    /// Reads the eight ExperienceInfo fields, with the last occurrence of each winning. Null
    /// strings from the reader keep the existing value, and unknown fields become extension data.
    /// </summary>
    private static bem.proto.ExperienceInfo  Read(bem.proto.ExperienceInfo obj,ProtoReader reader) {
        int field;
        while((field = reader.ReadFieldHeader())>0) {
            switch(field) {
                case 1:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.ExperienceInfo(),reader);
                System.Int32 level;
                level = reader.ReadInt32();
                obj.level = level;
                continue;
                case 2:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.ExperienceInfo(),reader);
                System.Int32 looseMatch;
                looseMatch = reader.ReadInt32();
                obj.looseMatch = looseMatch;
                continue;
                case 3:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.ExperienceInfo(),reader);
                System.Int32 winMatch;
                winMatch = reader.ReadInt32();
                obj.winMatch = winMatch;
                continue;
                case 4:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.ExperienceInfo(),reader);
                System.Int32 rate;
                rate = reader.ReadInt32();
                obj.rate = rate;
                continue;
                case 5:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.ExperienceInfo(),reader);
                System.String gameTitle;
                gameTitle = reader.ReadString();
                if(gameTitle != null) {
                    obj.gameTitle = gameTitle;
                }
                continue;
                case 6:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.ExperienceInfo(),reader);
                System.String experience;
                experience = reader.ReadString();
                if(experience != null) {
                    obj.experience = experience;
                }
                continue;
                case 7:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.ExperienceInfo(),reader);
                System.String deuceMatch;
                deuceMatch = reader.ReadString();
                if(deuceMatch != null) {
                    obj.deuceMatch = deuceMatch;
                }
                continue;
                case 8:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.ExperienceInfo(),reader);
                System.Int32 medal;
                medal = reader.ReadInt32();
                obj.medal = medal;
                continue;
                default:
                if(obj == null)
                ProtoReader.NoteObject(obj = new bem.proto.ExperienceInfo(),reader);
                reader.AppendExtensionData(obj);
                break;
            }
        }
        // Empty input still returns a new ExperienceInfo registered with the reader, never null.
        if(obj == null)
        ProtoReader.NoteObject(obj = new bem.proto.ExperienceInfo(),reader);
        return obj;
    }
}
