/*
 * Converts three game-protocol messages to and from the protocol buffers wire format by hand,
 * using protobuf-net's ProtoWriter and ProtoReader: a player's seat state (GambPlayer), one
 * player's end-of-hand result (GambPlayerResult) and the list of those results
 * (GambResultResponse). Each type has a Write that emits its fields in ascending field-number
 * order and a Read that loops over field headers in whatever order they arrive and dispatches on
 * the number. The result-list pair nests the single-result pair. Write wraps each entry in a
 * length-delimited sub-item, and Read opens a sub-item per entry and calls the single-result Read
 * with a null target. Unknown field numbers are kept on the object as extension data when reading
 * and are written back out when writing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using bem.proto;

public sealed partial class BmLibSerializer : TypeModel
{
    /// <summary>
    /// Serializes a GambPlayer into dest as a run of header-plus-value pairs. obj must be non-null,
    /// because its runtime type is read first. Fields 1, 3 and 5 to 9 are always written, even at
    /// zero. The other scalar fields are left out when they hold 0. The string in field 2 is left
    /// out only when null, while those in fields 20, 23 and 27 are left out when null or empty.
    /// Repeated fields write nothing for a null or empty list.
    /// </summary>
    private static void Write(bem.proto.GambPlayer obj, ProtoBuf.ProtoWriter dest)
    {
        
        // This is an exact-type test, so a subclass of GambPlayer fails it even though it is
        // assignable. This writer knows only GambPlayer's own fields, so ThrowUnexpectedSubtype
        // raises the library's error and nothing of that object is written.
        if(System.Object.ReferenceEquals(obj.GetType(), typeof (bem.proto.GambPlayer)) == false)
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (bem.proto.GambPlayer), obj.GetType());
        }
    
        {
            // Field 1 is a varint. Its header byte is (1 << 3) | 0 = 0x08, so id = 5 goes out as
            // 08 05. A negative int32 is sign-extended and takes ten bytes as a varint.
            int value = obj.id;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(value, dest);
        }
        {
            // Field 2 uses the length-delimited wire type: the header is (2 << 3) | 2 = 0x12, then
            // the UTF-8 byte count, then the bytes. So "ab" becomes 12 02 61 62. Only null is
            // skipped here, so an empty name still goes out as 12 00, unlike fields 20, 23 and 27.
            string value = obj.username;
            if(value != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(value, dest);
            }
        }
        {
            // Gender is sent even when 0, so a reader always receives an explicit value for field
            // 3.
            int value = obj.gender;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(value, dest);
        }
        {
            // Repeated field 4 goes out unpacked, with its own header 0x20 ((4 << 3) | 0 = 32)
            // before every element. So [7, 9] becomes 20 07 20 09, and a null or empty list adds
            // no bytes. Read accepts both this form and the packed one.
            List<int> var_array = obj.lstAvatarId;
            if(var_array != null)
            {
                foreach(int value in var_array)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(value, dest);
                }
            }
        }
        {
            // seatPosition is written even at 0, so seat 0 is distinguishable on the wire from a
            // field that was not sent.
            int value = obj.seatPosition;
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(value, dest);
        }
        {
            // balance is an int64 written with WriteInt64. Field 6 is always sent, so a zero
            // balance still appears as 30 00 (header (6 << 3) = 48 = 0x30).
            long value = obj.balance;
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64(value, dest);
        }
        {
            // isHost, isReady and isPlaying are ints, not bools. All three are always written, so
            // 0 is sent explicitly rather than left to the reader's default.
            int value = obj.isHost;
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(value, dest);
        }
        {
            int value = obj.isReady;
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(value, dest);
        }
        {
            int value = obj.isPlaying;
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(value, dest);
        }
        {
            // From here on, a scalar field that is 0 is not written. A reader then leaves that
            // member at whatever its target object already holds, which for a freshly built object
            // is what GambPlayer's constructor sets.
            long value = obj.blind;
            if(value != (long)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value, dest);
            }
        }
        {
            // Field 11 follows the same unpacked repeated form as field 4, each element under
            // header (11 << 3) = 0x58.
            List<int> var_array = obj.bacayLstShowCard;
            if(var_array != null)
            {
                foreach(int value in var_array)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(value, dest);
                }
            }
        }
        {
            // Field 12 is omitted at 0, so a count of zero cards left and an absent value look the
            // same on the wire.
            int value = obj.tlNumCardLeft;
            if(value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        {
            // Fields 13, 14 and 15 are three separate unpacked lists. Each keeps its own element
            // order, because the foreach writes entries in list order and Read appends them in
            // arrival order.
            List<int> var_array = obj.phomLstPlayCard;
            if(var_array != null)
            {
                foreach(int value in var_array)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(value, dest);
                }
            }
        }
        {
            List<int> var_array = obj.phomLstStealCard;
            if(var_array != null)
            {
                foreach(int value in var_array)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(value, dest);
                }
            }
        }
        {
            List<int> var_array = obj.phomLstShowCard;
            if(var_array != null)
            {
                foreach(int value in var_array)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(value, dest);
                }
            }
        }
        {
            // Fields 16 to 19 are plain int varints omitted at 0. Negative values are still
            // written, at ten bytes each.
            int value = obj.olpCurrentAnswer;
            if(value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        {
            int value = obj.olpPoint;
            if(value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        {
            int value = obj.quiter;
            if(value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        {
            int value = obj.isUpBo;
            if(value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        {
            // Field 20 is skipped both when null and when empty. Reading back a player whose
            // imgAvatar was "" therefore leaves the property as the constructor set it rather than
            // "".
            string value = obj.imgAvatar;
            if(value != null)
            {
                if(value != @"")
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(value, dest);
                }
            }
        }
        {
            // level is omitted at 0 like the other optional scalars.
            int value = obj.level;
            if(value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        {
            // Field 22 is the last repeated list, again unpacked, one header per card value.
            List<int> var_array = obj.userCard;
            if(var_array != null)
            {
                foreach(int value in var_array)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(value, dest);
                }
            }
        }
        {
            // screenName follows the same null-or-empty rule as field 20, while username in field
            // 2 does not.
            string value = obj.screenName;
            if(value != null)
            {
                if(value != @"")
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(value, dest);
                }
            }
        }
        {
            // Fields 24 and 26 are int64 values written with WriteInt64 and skipped at 0. Field 25
            // between them is an int32.
            long value = obj.pokerMoney;
            if(value != (long)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value, dest);
            }
        }
        {
            int value = obj.pokerStatus;
            if(value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        {
            long value = obj.pokerPotMoney;
            if(value != (long)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value, dest);
            }
        }
        {
            // desc follows the same null-or-empty rule as fields 20 and 23.
            string value = obj.desc;
            if(value != null)
            {
                if(value != @"")
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(value, dest);
                }
            }
        }
        {
            // The header for field 28 no longer fits in one byte: (28 << 3) | 0 = 224, which as a
            // varint is E0 01. So star = 3 becomes E0 01 03.
            int value = obj.star;
            if(value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
    
        // Emits any unknown fields that Read stored on obj through AppendExtensionData, after the
        // known ones. A message read and then rewritten therefore keeps fields this code does not
        // know.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads one GambPlayer from source, either into obj when given or into a new instance. With an
    /// existing obj the read merges: scalars and non-null strings present on the wire overwrite,
    /// repeated values are added after any already in obj's list, and fields not on the wire are
    /// left alone. It never returns null.
    /// </summary>
    private static bem.proto.GambPlayer Read(bem.proto.GambPlayer obj, ProtoBuf.ProtoReader source)
    {
        int num; 

        // ReadFieldHeader yields the next field number, or 0 at the end of the current sub-item or
        // stream, which ends the loop. Fields may arrive in any order and may repeat; for a
        // repeated scalar the last value read wins.
        while((num = source.ReadFieldHeader()) > 0)
        {
            switch(num)
            {
                case 1:
                {
                    // Every case creates obj on demand before using it. NoteObject registers the
                    // new instance with the reader, which protobuf-net uses to track objects it
                    // has built.
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // The varint is read as an int32, and the result replaces any id already on
                    // obj.
                    int value = source.ReadInt32();
                    obj.id = value;
                    continue;
                }
                case 2:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // A null from ReadString leaves username unchanged rather than clearing it. An
                    // empty string is stored as "".
                    string value = source.ReadString();
                    if(value != null)
                    {
                        obj.username = value;
                    }
                    continue;
                }
                case 3:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // gender is overwritten by each field 3 read, so a duplicate field 3 leaves
                    // the later value.
                    int value = source.ReadInt32();
                    obj.gender = value;
                    continue;
                }
                case 4:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // When obj already holds a list here, the values read are added to it, so
                    // reading into an existing object appends rather than replaces.
                    List<int> value = obj.lstAvatarId;
                    if (value == null)
                    {
                        value = new List<int>();
                    }
                    // Wire type String on a repeated int field means the packed form: one
                    // length-delimited block of back-to-back varints. It is read until HasSubValue
                    // finds the block used up. [7, 9] packed is 22 02 07 09, with header (4 << 3)
                    // | 2 = 0x22.
                    if (source.WireType == ProtoBuf.WireType.String)
                    {
                        ProtoBuf.SubItemToken _IDEN0 = ProtoBuf.ProtoReader.StartSubItem(source);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(_IDEN0, source);
                    }
                    else
                    {                
                        // Otherwise this is the unpacked form that Write produces. The value after
                        // the current header is read first, then TryReadFieldHeader consumes the
                        // next header only if it has the same field number. A run of adjacent
                        // field-4 entries is thus taken in one pass, and any other field is left
                        // for the outer loop.
                        int _EXT0 = source.FieldNumber;
                        do
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        while (source.TryReadFieldHeader(_EXT0));
                    }
                    // Field-4 entries that are not adjacent reach this case again later and are
                    // added after the earlier ones.
                    continue;
                }
                case 5:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // seatPosition is taken as sent, with no range check.
                    int value = source.ReadInt32();
                    obj.seatPosition = value;
                    continue;
                }
                case 6:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // balance is read with ReadInt64, matching the int64 that Write sends for
                    // field 6.
                    long value = source.ReadInt64();
                    obj.balance = value;
                    continue;
                }
                case 7:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // The three status ints of fields 7 to 9 are stored as read, so any nonzero
                    // value is kept as it is rather than turned into 1.
                    int value = source.ReadInt32();
                    obj.isHost = value;
                    continue;
                }
                case 8:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    int value = source.ReadInt32();
                    obj.isReady = value;
                    continue;
                }
                case 9:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    int value = source.ReadInt32();
                    obj.isPlaying = value;
                    continue;
                }
                case 10:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // blind is an int64, like the money fields 24 and 26.
                    long value = source.ReadInt64();
                    obj.blind = value;
                    continue;
                }
                case 11:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // Field 11 uses the same packed-or-unpacked handling as field 4, under its own
                    // field number.
                    List<int> value = obj.bacayLstShowCard;
                    if (value == null)
                    {
                        value = new List<int>();
                    }
                    if (source.WireType == ProtoBuf.WireType.String)
                    {
                        ProtoBuf.SubItemToken _IDEN1 = ProtoBuf.ProtoReader.StartSubItem(source);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(_IDEN1, source);
                    }
                    else
                    {                
                        int _EXT1 = source.FieldNumber;
                        do
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        while (source.TryReadFieldHeader(_EXT1));
                    }
                    continue;
                }
                case 12:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // A missing field 12 leaves tlNumCardLeft untouched, which matches Write
                    // leaving it out at 0.
                    int value = source.ReadInt32();
                    obj.tlNumCardLeft = value;
                    continue;
                }
                case 13:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // Fields 13, 14 and 15 each use the same two-form repeated read as field 4.
                    // Each gathers only the entries carrying its own number.
                    List<int> value = obj.phomLstPlayCard;
                    if (value == null)
                    {
                        value = new List<int>();
                    }
                    if (source.WireType == ProtoBuf.WireType.String)
                    {
                        ProtoBuf.SubItemToken _IDEN2 = ProtoBuf.ProtoReader.StartSubItem(source);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(_IDEN2, source);
                    }
                    else
                    {                
                        int _EXT2 = source.FieldNumber;
                        do
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        while (source.TryReadFieldHeader(_EXT2));
                    }
                    continue;
                }
                case 14:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    List<int> value = obj.phomLstStealCard;
                    if (value == null)
                    {
                        value = new List<int>();
                    }
                    if (source.WireType == ProtoBuf.WireType.String)
                    {
                        ProtoBuf.SubItemToken _IDEN3 = ProtoBuf.ProtoReader.StartSubItem(source);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(_IDEN3, source);
                    }
                    else
                    {                
                        int _EXT3 = source.FieldNumber;
                        do
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        while (source.TryReadFieldHeader(_EXT3));
                    }
                    continue;
                }
                case 15:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    List<int> value = obj.phomLstShowCard;
                    if (value == null)
                    {
                        value = new List<int>();
                    }
                    if (source.WireType == ProtoBuf.WireType.String)
                    {
                        ProtoBuf.SubItemToken _IDEN4 = ProtoBuf.ProtoReader.StartSubItem(source);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(_IDEN4, source);
                    }
                    else
                    {                
                        int _EXT4 = source.FieldNumber;
                        do
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        while (source.TryReadFieldHeader(_EXT4));
                    }
                    continue;
                }
                case 16:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // Fields 16 to 19 are single int32 varints and overwrite obj's value each time
                    // they appear.
                    int value = source.ReadInt32();
                    obj.olpCurrentAnswer = value;
                    continue;
                }
                case 17:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    int value = source.ReadInt32();
                    obj.olpPoint = value;
                    continue;
                }
                case 18:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    int value = source.ReadInt32();
                    obj.quiter = value;
                    continue;
                }
                case 19:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    int value = source.ReadInt32();
                    obj.isUpBo = value;
                    continue;
                }
                case 20:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // For imgAvatar, Write never sends an empty string, but one that arrives from
                    // elsewhere is still stored as "".
                    string value = source.ReadString();
                    if(value != null)
                    {
                        obj.imgAvatar = value;
                    }
                    continue;
                }
                case 21:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // level is read as an int32 varint.
                    int value = source.ReadInt32();
                    obj.level = value;
                    continue;
                }
                case 22:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // Field 22 is read into userCard with the same packed-or-unpacked handling as
                    // field 4.
                    List<int> value = obj.userCard;
                    if (value == null)
                    {
                        value = new List<int>();
                    }
                    if (source.WireType == ProtoBuf.WireType.String)
                    {
                        ProtoBuf.SubItemToken _IDEN5 = ProtoBuf.ProtoReader.StartSubItem(source);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(_IDEN5, source);
                    }
                    else
                    {                
                        int _EXT5 = source.FieldNumber;
                        do
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        while (source.TryReadFieldHeader(_EXT5));
                    }
                    continue;
                }
                case 23:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    string value = source.ReadString();
                    if(value != null)
                    {
                        // screenName is replaced only when the field is present and non-null.
                        obj.screenName = value;
                    }
                    continue;
                }
                case 24:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // Fields 24 and 26 are read as int64 and field 25 as int32, matching the
                    // writer's types for those numbers.
                    long value = source.ReadInt64();
                    obj.pokerMoney = value;
                    continue;
                }
                case 25:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    int value = source.ReadInt32();
                    obj.pokerStatus = value;
                    continue;
                }
                case 26:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    long value = source.ReadInt64();
                    obj.pokerPotMoney = value;
                    continue;
                }
                case 27:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // desc follows the same rule as the other strings: present and non-null
                    // overwrites.
                    string value = source.ReadString();
                    if(value != null)
                    {
                        obj.desc = value;
                    }
                    continue;
                }
                case 28:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // star closes the known fields. Any number above 28, or a gap number, goes to
                    // the default case.
                    int value = source.ReadInt32();
                    obj.star = value;
                    continue;
                }
                // An unknown field number is stored on obj as extension data instead of being
                // skipped, and ProtoWriter.AppendExtensionData in Write sends it back out. obj is
                // created first, so the data always has a target.
                default:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    source.AppendExtensionData(obj);
                    continue;
                }
            }
        }
    
        // obj can still be null here only when no field at all was read, for example an empty
        // sub-item or a null obj with empty input. A default GambPlayer is created so the caller
        // always gets an instance.
        if(obj == null)
        {
            bem.proto.GambPlayer newObj = new bem.proto.GambPlayer();
            ProtoBuf.ProtoReader.NoteObject(newObj, source);
            obj = newObj;
        }
    
        return obj;
    }
    /// <summary>
    /// Serializes one GambPlayerResult; obj must be non-null. Fields 2 and 3 are always written.
    /// username is written when non-null, including when empty. Fields 4, 6, 7 and 8 are written
    /// only when nonzero. lstCardId goes out unpacked, one header per card.
    /// </summary>
    private static void Write(bem.proto.GambPlayerResult obj, ProtoBuf.ProtoWriter dest)
    {
        
        // Same exact-type test as in the GambPlayer writer: a subclass is rejected by
        // ThrowUnexpectedSubtype rather than written as its base.
        if(System.Object.ReferenceEquals(obj.GetType(), typeof (bem.proto.GambPlayerResult)) == false)
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (bem.proto.GambPlayerResult), obj.GetType());
        }
    
        {
            string value = obj.username;
            if(value != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(value, dest);
            }
        }
        {
            // balance and money are int64 and always sent, so a result with money = 0 still
            // carries 18 00 for field 3 (header (3 << 3) = 24 = 0x18).
            long value = obj.balance;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64(value, dest);
        }
        {
            long value = obj.money;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64(value, dest);
        }
        {
            // point is omitted at 0, so reading back yields the constructor's value for it.
            int value = obj.point;
            if(value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        {
            // Field 5 entries are written in list order, each under header 0x28 ((5 << 3) | 0 =
            // 40). [1, 2] becomes 28 01 28 02.
            List<int> var_array = obj.lstCardId;
            if(var_array != null)
            {
                foreach(int value in var_array)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
                    ProtoBuf.ProtoWriter.WriteInt32(value, dest);
                }
            }
        }
        {
            // position is an int64 here, unlike the int32 seatPosition of GambPlayer, and is
            // written with WriteInt64.
            long value = obj.position;
            if(value != (long)0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt64(value, dest);
            }
        }
        {
            int value = obj.tlThoi;
            if(value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
        {
            // tlThoi and bigWinner are int flags or counts omitted at 0.
            int value = obj.bigWinner;
            if(value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(value, dest);
            }
        }
    
        // Unknown fields stored during Read are appended after the known ones.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads one GambPlayerResult with the same merge rules as the GambPlayer reader. The
    /// result-list reader calls it with a null obj for each entry, so each entry gets its own new
    /// instance.
    /// </summary>
    private static bem.proto.GambPlayerResult Read(bem.proto.GambPlayerResult obj, ProtoBuf.ProtoReader source)
    {
        int num; 

        // The loop ends at the end of the current sub-item, so when called from the result-list
        // reader it stops at the entry's boundary rather than running into the next entry.
        while((num = source.ReadFieldHeader()) > 0)
        {
            switch(num)
            {
                case 1:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayerResult newObj = new bem.proto.GambPlayerResult();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // A null username from the reader leaves obj.username unchanged.
                    string value = source.ReadString();
                    if(value != null)
                    {
                        obj.username = value;
                    }
                    continue;
                }
                case 2:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayerResult newObj = new bem.proto.GambPlayerResult();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // Fields 2 and 3 are read as int64, matching the writer.
                    long value = source.ReadInt64();
                    obj.balance = value;
                    continue;
                }
                case 3:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayerResult newObj = new bem.proto.GambPlayerResult();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    long value = source.ReadInt64();
                    obj.money = value;
                    continue;
                }
                case 4:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayerResult newObj = new bem.proto.GambPlayerResult();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    int value = source.ReadInt32();
                    obj.point = value;
                    continue;
                }
                case 5:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayerResult newObj = new bem.proto.GambPlayerResult();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // When obj already holds a lstCardId list, the cards read are added after its
                    // current entries.
                    List<int> value = obj.lstCardId;
                    if (value == null)
                    {
                        value = new List<int>();
                    }
                    // Packed form: header (5 << 3) | 2 = 0x2A, then a length and back-to-back
                    // varints, read until the block ends.
                    if (source.WireType == ProtoBuf.WireType.String)
                    {
                        ProtoBuf.SubItemToken _IDEN0 = ProtoBuf.ProtoReader.StartSubItem(source);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        ProtoBuf.ProtoReader.EndSubItem(_IDEN0, source);
                    }
                    else
                    {                
                        // Unpacked form: adjacent field-5 headers are consumed here one after
                        // another by TryReadFieldHeader.
                        int _EXT0 = source.FieldNumber;
                        do
                        {
                            int addVal = source.ReadInt32();
                            value.Add(addVal);
                        }
                        while (source.TryReadFieldHeader(_EXT0));
                    }
                    continue;
                }
                case 6:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayerResult newObj = new bem.proto.GambPlayerResult();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // position is read as int64, the type the writer uses for field 6.
                    long value = source.ReadInt64();
                    obj.position = value;
                    continue;
                }
                case 7:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayerResult newObj = new bem.proto.GambPlayerResult();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    int value = source.ReadInt32();
                    obj.tlThoi = value;
                    continue;
                }
                case 8:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayerResult newObj = new bem.proto.GambPlayerResult();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    int value = source.ReadInt32();
                    obj.bigWinner = value;
                    continue;
                }
                // Unknown fields are kept on obj as extension data, as in the GambPlayer reader.
                default:
                {
                    if(obj == null)
                    {
                        bem.proto.GambPlayerResult newObj = new bem.proto.GambPlayerResult();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    source.AppendExtensionData(obj);
                    continue;
                }
            }
        }
    
        // An empty entry yields a default GambPlayerResult, so the result list never receives a
        // null from this reader.
        if(obj == null)
        {
            bem.proto.GambPlayerResult newObj = new bem.proto.GambPlayerResult();
            ProtoBuf.ProtoReader.NoteObject(newObj, source);
            obj = newObj;
        }
    
        return obj;
    }
    /// <summary>
    /// Serializes a GambResultResponse. Each lstResult entry becomes its own field-1
    /// length-delimited entry, in list order, and hostPlayer is written only when neither null nor
    /// empty. obj must be non-null.
    /// </summary>
    private static void Write(bem.proto.GambResultResponse obj, ProtoBuf.ProtoWriter dest)
    {
        
        if(System.Object.ReferenceEquals(obj.GetType(), typeof (bem.proto.GambResultResponse)) == false)
        {
            TypeModel.ThrowUnexpectedSubtype(typeof (bem.proto.GambResultResponse), obj.GetType());
        }
    
        {
            List<bem.proto.GambPlayerResult> var_array = obj.lstResult;
            if(var_array != null)
            {
                foreach(bem.proto.GambPlayerResult value in var_array)
                {
                    // Every entry gets header (1 << 3) | 2 = 0x0A. StartSubItem and EndSubItem
                    // bracket the nested Write so the entry's byte length comes before its bytes.
                    // The call resolves at compile time to the GambPlayerResult overload of Write.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
    
    
                    ProtoBuf.SubItemToken _IDEN0 = ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                    BmLibSerializer.Write(value, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(_IDEN0, dest);
                }
            }
        }
        {
            // An empty hostPlayer is not written, so a reader cannot tell "" from an absent value.
            string value = obj.hostPlayer;
            if(value != null)
            {
                if(value != @"")
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(value, dest);
                }
            }
        }
    
        // Unknown fields from an earlier Read follow the known ones.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads a GambResultResponse. Each field-1 entry becomes a new GambPlayerResult added to obj's
    /// list, field 2 sets hostPlayer, and anything else is kept as extension data. It never returns
    /// null.
    /// </summary>
    private static bem.proto.GambResultResponse Read(bem.proto.GambResultResponse obj, ProtoBuf.ProtoReader source)
    {
        int num; 

        while((num = source.ReadFieldHeader()) > 0)
        {
            switch(num)
            {
                case 1:
                {
                    if(obj == null)
                    {
                        bem.proto.GambResultResponse newObj = new bem.proto.GambResultResponse();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // When obj already holds a lstResult list, new entries are added after its
                    // current ones.
                    List<bem.proto.GambPlayerResult> value = obj.lstResult;
                    if (value == null)
                    {
                        value = new List<bem.proto.GambPlayerResult>();
                    }
    
                    // There is no packed branch, because nested messages are always
                    // length-delimited with one header per entry. The do-while takes a run of
                    // adjacent field-1 entries, and a later, separate field-1 run comes back to
                    // this case.
                    int _EXT0 = source.FieldNumber;
                    do
                    {
                        bem.proto.GambPlayerResult subVal;
    
                        // StartSubItem limits the reader to this entry's length, so the inner Read
                        // stops at the entry's end. EndSubItem then returns the reader to the
                        // enclosing message.
                        ProtoBuf.SubItemToken _IDEN0 = ProtoBuf.ProtoReader.StartSubItem(source);
                        // Passing null makes the inner Read build a new GambPlayerResult for every
                        // entry, so no two entries share an instance.
                        subVal = BmLibSerializer.Read((bem.proto.GambPlayerResult)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(_IDEN0, source);
    
                        value.Add(subVal);
                    }
                    while(source.TryReadFieldHeader(_EXT0));
                    continue;
                }
                case 2:
                {
                    if(obj == null)
                    {
                        bem.proto.GambResultResponse newObj = new bem.proto.GambResultResponse();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    // hostPlayer is set only when the field is present and ReadString gives
                    // non-null.
                    string value = source.ReadString();
                    if(value != null)
                    {
                        obj.hostPlayer = value;
                    }
                    continue;
                }
                // Unknown fields in the response are stored on obj and written back by the
                // response writer.
                default:
                {
                    if(obj == null)
                    {
                        bem.proto.GambResultResponse newObj = new bem.proto.GambResultResponse();
                        ProtoBuf.ProtoReader.NoteObject(newObj, source);
                        obj = newObj;
                    }
                    source.AppendExtensionData(obj);
                    continue;
                }
            }
        }
    
        // A response with no fields at all comes back as a default GambResultResponse rather than
        // null.
        if(obj == null)
        {
            bem.proto.GambResultResponse newObj = new bem.proto.GambResultResponse();
            ProtoBuf.ProtoReader.NoteObject(newObj, source);
            obj = newObj;
        }
    
        return obj;
    }
}
