/*
 * Encodes and decodes six message types (GambRoom, GambTable, GameTopUser, InitInfoResponse, Item
 * and JoinRoomRpgResponse) to and from the protobuf wire format through protobuf-net's ProtoWriter
 * and ProtoReader. Each type has a Write overload that emits its fields in ascending field-number
 * order, then any stored extension data, and a Read overload that loops over field headers until
 * the current message ends. Nested messages and repeated entries call the Write or Read overload
 * for their element type. Each such call sits between StartSubItem and EndSubItem, so the
 * overloads call one another recursively over one shared writer or reader. Field numbers that Read
 * does not recognise are kept as extension data, and Write emits that data again.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class BmLibSerializer : TypeModel 
{
	#region bem.proto.GambRoom Serializer
    /// <summary>
    /// Field 1 (id) is always emitted. name, rate, gameType and number are left out when empty or
    /// zero, so a reader keeps its own defaults for them.
    /// </summary>
    private static void Write(bem.proto.GambRoom obj, ProtoWriter dest)
    {
        // Only the exact type is accepted: a subclass could carry fields this method does not
        // know, so it raises an error instead of writing a partial record.
        if (obj.GetType() != typeof(bem.proto.GambRoom)) ThrowUnexpectedSubtype(typeof(bem.proto.GambRoom), obj.GetType());
        // id is written even when it is 0; for id = 0 the output is the header byte 0x08 (field 1,
        // varint) followed by the byte 0x00.
        int field = obj.id;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(field, dest);
        // A null name and an empty name are treated the same and produce no bytes.
        string _name = obj.name;
        if (_name == null) {}
        else if(_name == "") {}
        else
        {
            // Length-delimited header for field 2, byte 0x12; WriteString then adds the UTF-8 byte
            // length and the bytes.
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(_name, dest);
        }
        int _rate = obj.rate;
        // A zero rate writes nothing. When reading, an absent field leaves the property at
        // whatever value it already had.
        if (_rate == 0) {}
        else
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            // Following standard protobuf int32 encoding, a negative rate is written as a ten-byte
            // varint.
            ProtoWriter.WriteInt32(_rate, dest);
        }
        string _gametype = obj.gameType;
        if (_gametype == null) {}
        else if(_gametype == "") {}
        else
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoWriter.WriteString(_gametype, dest);
        }
        int _number = obj.number;
        if (_number == 0) {}
        else
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(_number, dest);
        }
        // Emits, after the known fields, any unrecognised fields that Read stored on this object.
        ProtoWriter.AppendExtensionData(obj, dest);
    }


    /// <summary>
    /// obj may be null. The instance is created on the first field header, or at the end if the
    /// message is empty. When an existing object is passed in, only the fields present in the input
    /// are overwritten.
    /// </summary>
    private static bem.proto.GambRoom Read(bem.proto.GambRoom obj, ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num == 1)
            {
                // The new instance is registered with the reader through NoteObject before any
                // field is assigned. The same create-and-note step is repeated in every branch
                // because any field may arrive first.
                if (obj == null) {bem.proto.GambRoom newObj = new bem.proto.GambRoom(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.id = val2;
                continue;
            }
            if (num == 2)
            {
                if (obj == null) {bem.proto.GambRoom newObj = new bem.proto.GambRoom(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                string val2 = source.ReadString();
                // A null result leaves the existing name in place.
                if(val2 != null) obj.name = val2;
                continue;
            }
            if (num == 3)
            {
                if (obj == null) {bem.proto.GambRoom newObj = new bem.proto.GambRoom(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.rate = val2;
                continue;
            }
            if (num == 4)
            {
                if (obj == null) {bem.proto.GambRoom newObj = new bem.proto.GambRoom(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                string val2 = source.ReadString();
                if(val2 != null) obj.gameType = val2;
                continue;
            }
            if (num == 5)
            {
                if (obj == null) {bem.proto.GambRoom newObj = new bem.proto.GambRoom(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.number = val2;
                continue;
            }
            // For an unknown field number, AppendExtensionData copies the field's payload into
            // obj's extension data, which also moves the reader past that payload.
            if (obj == null) {bem.proto.GambRoom newObj = new bem.proto.GambRoom(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
            source.AppendExtensionData(obj);
        }
        // Input with no fields still returns a new default object rather than null.
        if (obj == null) {bem.proto.GambRoom newObj = new bem.proto.GambRoom(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
        return obj;
    }
    #endregion

    #region bem.proto.GambTable Serializer
    /// <summary>
    /// Fields 1 through 7 are written even when zero; only field 8 depends on its value. An
    /// all-zero table therefore produces seven header/value pairs of one byte each, 14 bytes, plus
    /// any extension data.
    /// </summary>
    private static void Write(bem.proto.GambTable obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(bem.proto.GambTable)) ThrowUnexpectedSubtype(typeof(bem.proto.GambTable), obj.GetType());
        int field = obj.id;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(field, dest);
        int _roomid = obj.roomId;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(_roomid, dest);
        // blind is a 64-bit value, written as a varint with WriteInt64.
        long _blind = obj.blind;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt64(_blind, dest);
        int _numplayer = obj.numPlayer;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(_numplayer, dest);
        int _maxplayer = obj.maxPlayer;
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoWriter.WriteInt32(_maxplayer, dest);
        int _isplaying = obj.isPlaying;
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
        ProtoWriter.WriteInt32(_isplaying, dest);
        int _islocked = obj.isLocked;
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
        ProtoWriter.WriteInt32(_islocked, dest);
        // The value of isQuick is held in _disableaction and is skipped when it is 0.
        int _disableaction = obj.isQuick;
        if (_disableaction == 0) {}
        else
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(_disableaction, dest);
        }
        // Any unrecognised fields captured on read are written after field 8.
        ProtoWriter.AppendExtensionData(obj, dest);
    }


    /// <summary>
    /// Maps field numbers 1 to 8 back to id, roomId, blind, numPlayer, maxPlayer, isPlaying,
    /// isLocked and isQuick.
    /// </summary>
    private static bem.proto.GambTable Read(bem.proto.GambTable obj, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num == 1)
            {
                if (obj == null) {bem.proto.GambTable newObj = new bem.proto.GambTable(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.id = val2;
                continue;
            }
            if (num == 2)
            {
                if (obj == null) {bem.proto.GambTable newObj = new bem.proto.GambTable(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.roomId = val2;
                continue;
            }
            if (num == 3)
            {
                if (obj == null) {bem.proto.GambTable newObj = new bem.proto.GambTable(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                // Field 3 is read with ReadInt64, so a blind value beyond the 32-bit range still
                // fits.
                long val2 = source.ReadInt64();
                obj.blind = val2;
                continue;
            }
            if (num == 4)
            {
                if (obj == null) {bem.proto.GambTable newObj = new bem.proto.GambTable(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.numPlayer = val2;
                continue;
            }
            if (num == 5)
            {
                if (obj == null) {bem.proto.GambTable newObj = new bem.proto.GambTable(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.maxPlayer = val2;
                continue;
            }
            if (num == 6)
            {
                if (obj == null) {bem.proto.GambTable newObj = new bem.proto.GambTable(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.isPlaying = val2;
                continue;
            }
            if (num == 7)
            {
                if (obj == null) {bem.proto.GambTable newObj = new bem.proto.GambTable(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.isLocked = val2;
                continue;
            }
            if (num == 8)
            {
                if (obj == null) {bem.proto.GambTable newObj = new bem.proto.GambTable(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.isQuick = val2;
                continue;
            }
            // Unrecognised fields go to extension data, as in the GambRoom reader.
            if (obj == null) {bem.proto.GambTable newObj = new bem.proto.GambTable(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
            source.AppendExtensionData(obj);
        }
        if (obj == null) {bem.proto.GambTable newObj = new bem.proto.GambTable(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
        return obj;
    }
    #endregion

    #region bem.proto.GameTopUser Serializer
    /// <summary>
    /// gameName is skipped only when it is null. An empty string is still sent as field 1 with
    /// length 0, unlike the string fields of GambRoom and Item.
    /// </summary>
    private static void Write(bem.proto.GameTopUser obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(bem.proto.GameTopUser)) ThrowUnexpectedSubtype(typeof(bem.proto.GameTopUser), obj.GetType());
        string _gamename = obj.gameName;
        if (_gamename == null) {}
        else
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(_gamename, dest);
        }
        // A null list and an empty list both produce no field-2 bytes.
        List<bem.proto.User> _luser = obj.lstUser;
        if(_luser == null) {}
        else
        {
            // Each user becomes its own field-2 record rather than one packed block. Example:
            // three users give three separate 0x12 headers, each followed by that user's
            // length-prefixed bytes.
            foreach(bem.proto.User _item in _luser)
			{
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                // StartSubItem opens a length-prefixed region that EndSubItem closes and fills in.
                // The token pairs must be closed in the order they were opened.
                SubItemToken token = ProtoWriter.StartSubItem(_item, dest);
                Write(_item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        // A zero sessionId is left out.
        int _sessionid = obj.sessionId;
        if (_sessionid == 0) {}
        else
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(_sessionid, dest);
        }
        ProtoWriter.AppendExtensionData(obj, dest);
    }


    /// <summary>
    /// Field 1 is gameName, field 2 is one user per record, and field 3 is sessionId.
    /// </summary>
    private static bem.proto.GameTopUser Read(bem.proto.GameTopUser obj, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num == 1)
            {
                if (obj == null) {bem.proto.GameTopUser newObj = new bem.proto.GameTopUser(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                string val2 = source.ReadString();
                if(val2 != null) obj.gameName = val2;
                continue;
            }
            if (num == 2)
            {
                if (obj == null) {bem.proto.GameTopUser newObj = new bem.proto.GameTopUser(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                List<bem.proto.User> val2 = obj.lstUser;
                if(val2 == null) val2 = new List<bem.proto.User>();
                // The current field number is saved so the loop below can keep reading consecutive
                // entries that use the same number.
                int fieldNumber = source.FieldNumber, defaultFieldNumber = fieldNumber;
                // TryReadFieldHeader consumes the next header only if it carries that same number,
                // and otherwise leaves it for the outer loop. Example: fields 2, 2, 3 give two
                // users here, and field 3 is then handled by the outer loop.
                do
                {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    // Each element is decoded from null, so every entry gets a new User instance.
                    bem.proto.User item = Read((bem.proto.User)null, source);
                    ProtoReader.EndSubItem(token, source);
                    val2.Add(item);
				}
                while (source.TryReadFieldHeader(defaultFieldNumber));
                continue;
            }
            if (num == 3)
            {
                if (obj == null) {bem.proto.GameTopUser newObj = new bem.proto.GameTopUser(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.sessionId = val2;
                continue;
            }
            // Any other field number is kept as extension data.
            if (obj == null) {bem.proto.GameTopUser newObj = new bem.proto.GameTopUser(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
            source.AppendExtensionData(obj);
        }
        if (obj == null) {bem.proto.GameTopUser newObj = new bem.proto.GameTopUser(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
        return obj;
    }
    #endregion

    #region bem.proto.InitInfoResponse Serializer
    /// <summary>
    /// The three SmsSyntax sub-messages are written only when they are non-null. hasError is always
    /// written, and message is written only when it is non-empty.
    /// </summary>
    private static void Write(bem.proto.InitInfoResponse obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(bem.proto.InitInfoResponse)) ThrowUnexpectedSubtype(typeof(bem.proto.InitInfoResponse), obj.GetType());
        bem.proto.SmsSyntax field = obj.smsDK;
        if (field == null) {}
        else
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            // The nested message is encoded by the SmsSyntax Write overload inside a
            // length-prefixed region.
            SubItemToken token = ProtoWriter.StartSubItem(field, dest);
            Write(field, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        bem.proto.SmsSyntax _smsrecoverpwd = obj.smsRecoverPwd;
        if (_smsrecoverpwd == null) {}
        else
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(_smsrecoverpwd, dest);
            Write(_smsrecoverpwd, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        bem.proto.SmsSyntax _smstang = obj.smsTang;
        if (_smstang == null) {}
        else
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(_smstang, dest);
            Write(_smstang, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        bool _haserror = obj.hasError;
        // hasError is always written, so false still emits the header 0x20 followed by 0x00.
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(_haserror, dest);
        string _message = obj.message;
        // A null message and an empty message both produce no bytes.
        if (_message == null) {}
        else if(_message == "") {}
        else
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(_message, dest);
        }
        // Any unknown fields captured earlier follow field 5.
        ProtoWriter.AppendExtensionData(obj, dest);
    }


    /// <summary>
    /// For fields 1 to 3, the object already present is passed to the nested reader. A second
    /// record with the same field number is therefore merged into that object rather than replacing
    /// it.
    /// </summary>
    private static bem.proto.InitInfoResponse Read(bem.proto.InitInfoResponse obj, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num == 1)
            {
                if (obj == null) {bem.proto.InitInfoResponse newObj = new bem.proto.InitInfoResponse(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                // The current smsDK, possibly null, is handed to the SmsSyntax reader, which fills
                // it in or creates a new one.
                bem.proto.SmsSyntax field = obj.smsDK;
                SubItemToken token = ProtoReader.StartSubItem(source);
                bem.proto.SmsSyntax val2 = Read(field, source);
                ProtoReader.EndSubItem(token, source);
                // The property is assigned only when the nested read returns an object.
                if(val2 != null) obj.smsDK = val2;
                continue;
            }
            if (num == 2)
            {
                if (obj == null) {bem.proto.InitInfoResponse newObj = new bem.proto.InitInfoResponse(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                bem.proto.SmsSyntax _smsrecoverpwd = obj.smsRecoverPwd;
                SubItemToken token = ProtoReader.StartSubItem(source);
                bem.proto.SmsSyntax val2 = Read(_smsrecoverpwd, source);
                ProtoReader.EndSubItem(token, source);
                if(val2 != null) obj.smsRecoverPwd = val2;
                continue;
            }
            if (num == 3)
            {
                if (obj == null) {bem.proto.InitInfoResponse newObj = new bem.proto.InitInfoResponse(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                bem.proto.SmsSyntax _smstang = obj.smsTang;
                SubItemToken token = ProtoReader.StartSubItem(source);
                bem.proto.SmsSyntax val2 = Read(_smstang, source);
                ProtoReader.EndSubItem(token, source);
                if(val2 != null) obj.smsTang = val2;
                continue;
            }
            if (num == 4)
            {
                if (obj == null) {bem.proto.InitInfoResponse newObj = new bem.proto.InitInfoResponse(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                // ReadBoolean reads the varint that Write produced with WriteBoolean.
                bool val2 = source.ReadBoolean();
                obj.hasError = val2;
                continue;
            }
            if (num == 5)
            {
                if (obj == null) {bem.proto.InitInfoResponse newObj = new bem.proto.InitInfoResponse(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                string val2 = source.ReadString();
                // A null string keeps the previous message.
                if(val2 != null) obj.message = val2;
                continue;
            }
            // Unknown field numbers are stored as extension data.
            if (obj == null) {bem.proto.InitInfoResponse newObj = new bem.proto.InitInfoResponse(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
            source.AppendExtensionData(obj);
        }
        if (obj == null) {bem.proto.InitInfoResponse newObj = new bem.proto.InitInfoResponse(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
        return obj;
    }
    #endregion

    #region bem.proto.Item Serializer
    /// <summary>
    /// id and quantity are always written. name and desc are skipped when null or empty, and
    /// expired, price, posX and posY are skipped when zero.
    /// </summary>
    private static void Write(bem.proto.Item obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(bem.proto.Item)) ThrowUnexpectedSubtype(typeof(bem.proto.Item), obj.GetType());
        int field = obj.id;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(field, dest);
        string _name = obj.name;
        if (_name == null) {}
        else if(_name == "") {}
        else
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(_name, dest);
        }
        string _desc = obj.desc;
        if (_desc == null) {}
        else if(_desc == "") {}
        else
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(_desc, dest);
        }
        int _quantity = obj.quantity;
        // quantity is written even when it is 0, so the record always carries it.
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(_quantity, dest);
        int _expired = obj.expired;
        if (_expired == 0) {}
        else
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(_expired, dest);
        }
        int _price = obj.price;
        if (_price == 0) {}
        else
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(_price, dest);
        }
        // The coordinates are written independently. Example: posX = 0 and posY = 5 writes only
        // field 8, and the reader keeps its default for posX.
        int _posx = obj.posX;
        if (_posx == 0) {}
        else
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteInt32(_posx, dest);
        }
        int _posy = obj.posY;
        if (_posy == 0) {}
        else
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(_posy, dest);
        }
        ProtoWriter.AppendExtensionData(obj, dest);
    }


    /// <summary>
    /// Field numbers 1 to 8 map to id, name, desc, quantity, expired, price, posX and posY in the
    /// same order that Write uses.
    /// </summary>
    private static bem.proto.Item Read(bem.proto.Item obj, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num == 1)
            {
                if (obj == null) {bem.proto.Item newObj = new bem.proto.Item(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.id = val2;
                continue;
            }
            if (num == 2)
            {
                if (obj == null) {bem.proto.Item newObj = new bem.proto.Item(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                string val2 = source.ReadString();
                // A null string leaves the current name unchanged.
                if(val2 != null) obj.name = val2;
                continue;
            }
            if (num == 3)
            {
                if (obj == null) {bem.proto.Item newObj = new bem.proto.Item(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                string val2 = source.ReadString();
                if(val2 != null) obj.desc = val2;
                continue;
            }
            if (num == 4)
            {
                if (obj == null) {bem.proto.Item newObj = new bem.proto.Item(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.quantity = val2;
                continue;
            }
            if (num == 5)
            {
                if (obj == null) {bem.proto.Item newObj = new bem.proto.Item(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.expired = val2;
                continue;
            }
            if (num == 6)
            {
                if (obj == null) {bem.proto.Item newObj = new bem.proto.Item(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.price = val2;
                continue;
            }
            if (num == 7)
            {
                if (obj == null) {bem.proto.Item newObj = new bem.proto.Item(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.posX = val2;
                continue;
            }
            if (num == 8)
            {
                if (obj == null) {bem.proto.Item newObj = new bem.proto.Item(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                int val2 = source.ReadInt32();
                obj.posY = val2;
                continue;
            }
            // Unrecognised fields are kept as extension data so they can be written again.
            if (obj == null) {bem.proto.Item newObj = new bem.proto.Item(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
            source.AppendExtensionData(obj);
        }
        if (obj == null) {bem.proto.Item newObj = new bem.proto.Item(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
        return obj;
    }
    #endregion

    #region bem.proto.JoinRoomRpgResponse Serializer
    /// <summary>
    /// All users are written as field-1 records first, then all items as field-2 records, with each
    /// element in its own length-prefixed sub-item.
    /// </summary>
    private static void Write(bem.proto.JoinRoomRpgResponse obj, ProtoWriter dest)
    {
        if (obj.GetType() != typeof(bem.proto.JoinRoomRpgResponse)) ThrowUnexpectedSubtype(typeof(bem.proto.JoinRoomRpgResponse), obj.GetType());
        List<bem.proto.User> _luser = obj.lstUser;
        if(_luser == null) {}
        else
        {
            foreach(bem.proto.User _item in _luser)
			{
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                // Each user is encoded by the User Write overload between a
                // StartSubItem/EndSubItem pair.
                SubItemToken token = ProtoWriter.StartSubItem(_item, dest);
                Write(_item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        List<bem.proto.Item> _litem = obj.lstItem;
        if(_litem == null) {}
        else
        {
            foreach(bem.proto.Item _item in _litem)
			{
                // Items use the Item Write overload above, which is the same encoding the Item
                // reader expects.
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(_item, dest);
                Write(_item, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        ProtoWriter.AppendExtensionData(obj, dest);
    }


    /// <summary>
    /// Each list branch reads a run of consecutive same-numbered records before control returns to
    /// the outer loop.
    /// </summary>
    private static bem.proto.JoinRoomRpgResponse Read(bem.proto.JoinRoomRpgResponse obj, ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num == 1)
            {
                if (obj == null) {bem.proto.JoinRoomRpgResponse newObj = new bem.proto.JoinRoomRpgResponse(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                List<bem.proto.User> val2 = obj.lstUser;
                if(val2 == null) val2 = new List<bem.proto.User>();
                // Saves field 1's number so the do/while loop can continue with later user records
                // that directly follow.
                int fieldNumber = source.FieldNumber, defaultFieldNumber = fieldNumber;
                do
                {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    // Each user record is decoded into a new instance.
                    bem.proto.User item = Read((bem.proto.User)null, source);
                    ProtoReader.EndSubItem(token, source);
                    val2.Add(item);
				}
                while (source.TryReadFieldHeader(defaultFieldNumber));
                continue;
            }
            if (num == 2)
            {
                if (obj == null) {bem.proto.JoinRoomRpgResponse newObj = new bem.proto.JoinRoomRpgResponse(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
                List<bem.proto.Item> val2 = obj.lstItem;
                if(val2 == null) val2 = new List<bem.proto.Item>();
                // Same run-reading pattern for items under field 2.
                int fieldNumber = source.FieldNumber, defaultFieldNumber = fieldNumber;
                do
                {
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    // Each item is decoded by the Item reader, starting from null.
                    bem.proto.Item item = Read((bem.proto.Item)null, source);
                    ProtoReader.EndSubItem(token, source);
                    val2.Add(item);
				}
                while (source.TryReadFieldHeader(defaultFieldNumber));
                continue;
            }
            if (obj == null) {bem.proto.JoinRoomRpgResponse newObj = new bem.proto.JoinRoomRpgResponse(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
            // Any field number other than 1 or 2 is kept as extension data.
            source.AppendExtensionData(obj);
        }
        // An empty message still yields a default instance.
        if (obj == null) {bem.proto.JoinRoomRpgResponse newObj = new bem.proto.JoinRoomRpgResponse(); ProtoReader.NoteObject(newObj, source); obj = newObj;}
        return obj;
    }
    #endregion
}
