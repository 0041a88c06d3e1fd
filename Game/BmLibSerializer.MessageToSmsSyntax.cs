/*
 * Serializes and deserializes a series of message types to and from the protobuf wire format
 * through protobuf-net's ProtoWriter and ProtoReader, with one static Write and one static Read
 * overload per type. Each Write emits the set fields as field headers and values, then appends the
 * instance's extension data. Each Read loops over incoming field headers, creates the instance
 * only once the first field arrives, and routes unknown field numbers into extension data. Nested
 * messages recurse into the matching overload inside a StartSubItem/EndSubItem pair, and that pair
 * must always be balanced around each sub-message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class BmLibSerializer : TypeModel {
    /// <summary>
    /// Returns the instance passed in, filled with the decoded fields, or a new one if null was
    /// passed; a field absent from the stream leaves whatever value the instance already held, so a
    /// non-null argument is merged into rather than replaced.
    /// </summary>
    private static global::bem.proto.Message Read(global::bem.proto.Message instance, ProtoReader source) {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the stream or of the current sub-item, which
        // ends the loop; every case must consume its field's value so the next call lands on a
        // header.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            string tmpStr;
            switch (fieldNumber) {
                case  1:
                    // The instance is created lazily, so a caller-supplied instance is reused;
                    // NoteObject registers a newly created object with the reader right after
                    // construction, before any of its fields are set.
                    if(instance==null) { instance = new global::bem.proto.Message(); ProtoReader.NoteObject(instance, source); }
                    var tmpI32 = source.ReadInt32();
                    instance.id = tmpI32;
                    break;
                case  2:
                    if(instance==null) { instance = new global::bem.proto.Message(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.message = tmpStr;}
                    break;
                case  3:
                    if(instance==null) { instance = new global::bem.proto.Message(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.sender = tmpStr;}
                    break;
                case  5:
                    if(instance==null) { instance = new global::bem.proto.Message(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.date = tmpStr;}
                    break;
                case  6:
                    if(instance==null) { instance = new global::bem.proto.Message(); ProtoReader.NoteObject(instance, source); }
                    tmpI32 = source.ReadInt32();
                    instance.status = tmpI32;
                    break;
                case  7:
                    if(instance==null) { instance = new global::bem.proto.Message(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.title = tmpStr;}
                    break;
                case  8:
                    if(instance==null) { instance = new global::bem.proto.Message(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.avatar = tmpStr;}
                    break;
                default:
                    if(instance==null) { instance = new global::bem.proto.Message(); ProtoReader.NoteObject(instance, source); }
                    // Field numbers with no case, such as 4 here, are not dropped: the raw field
                    // is stored as extension data on the instance, and Write's AppendExtensionData
                    // can emit it again.
                    source.AppendExtensionData(instance);
                    break;
            }
        }
        // Reached when the stream held no fields at all, for example a zero-length sub-message, so
        // an empty message still yields a non-null object.
        if(instance==null) { instance = new global::bem.proto.Message(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }
    /// <summary>
    /// Writes userGiveAnswer only when non-null, writes the three integer fields always, even when
    /// zero, and writes nextQuestion as a length-delimited sub-message only when it is set.
    /// </summary>
    private static void Write(global::bem.proto.OlpPlayerAnswer instance, ProtoWriter dest) {
        // Only the exact type is accepted; a derived instance makes ThrowUnexpectedSubtype throw
        // before anything is written to dest.
        if (instance.GetType() != typeof(global::bem.proto.OlpPlayerAnswer)) TypeModel.ThrowUnexpectedSubtype(typeof(global::bem.proto.OlpPlayerAnswer), instance.GetType());

        string tmpStr;
        tmpStr = instance.userGiveAnswer;
        // A null string is skipped entirely, while an empty string is still written as field 1
        // with length zero.
        if (tmpStr!=null){
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        ProtoWriter.WriteString(tmpStr, dest);
        }
        // Unlike SmallPotProto, these Int32 fields have no zero check, so a value of 0 still costs
        // a header and a one-byte varint on the wire.
        var tmpI32 = instance.correct;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmpI32, dest);
        tmpI32 = instance.answer;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmpI32, dest);
        tmpI32 = instance.moveNext;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmpI32, dest);
        // The Write overload called for nextQuestion is chosen at compile time from the field's
        // declared type.
        var tmpMsg = instance.nextQuestion;
        if (tmpMsg!=null){
        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        // StartSubItem and EndSubItem bracket the nested Write so that the writer can frame the
        // nested bytes as one length-delimited value; an exception between them leaves the writer
        // mid-frame.
        var t = ProtoWriter.StartSubItem(tmpMsg, dest);
        Write(tmpMsg, dest);
        ProtoWriter.EndSubItem(t, dest);
        }
        // Extension data comes last, so any unknown fields captured by Read are emitted after the
        // known fields.
        ProtoWriter.AppendExtensionData(instance, dest);
    }
    /// <summary>
    /// Same pattern as the Message reader, with field 5 decoded as a nested message.
    /// </summary>
    private static global::bem.proto.OlpPlayerAnswer Read(global::bem.proto.OlpPlayerAnswer instance, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            string tmpStr;
            switch (fieldNumber) {
                case  1:
                    if(instance==null) { instance = new global::bem.proto.OlpPlayerAnswer(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.userGiveAnswer = tmpStr;}
                    break;
                case  2:
                    if(instance==null) { instance = new global::bem.proto.OlpPlayerAnswer(); ProtoReader.NoteObject(instance, source); }
                    var tmpI32 = source.ReadInt32();
                    instance.correct = tmpI32;
                    break;
                case  3:
                    if(instance==null) { instance = new global::bem.proto.OlpPlayerAnswer(); ProtoReader.NoteObject(instance, source); }
                    tmpI32 = source.ReadInt32();
                    instance.answer = tmpI32;
                    break;
                case  4:
                    if(instance==null) { instance = new global::bem.proto.OlpPlayerAnswer(); ProtoReader.NoteObject(instance, source); }
                    tmpI32 = source.ReadInt32();
                    instance.moveNext = tmpI32;
                    break;
                case  5:
                    if(instance==null) { instance = new global::bem.proto.OlpPlayerAnswer(); ProtoReader.NoteObject(instance, source); }
                    // The existing nextQuestion is passed into the nested Read, so a repeated
                    // field 5 in one stream merges into the same object instead of replacing it.
                    var tmp = instance.nextQuestion;
                    var tmpToken = ProtoReader.StartSubItem(source);
                    // StartSubItem bounds the reader to the sub-message's length, so the nested
                    // loop stops at its end, and EndSubItem moves back out to the outer message.
                    tmp = Read(tmp, source);
                    ProtoReader.EndSubItem(tmpToken, source);
                    var tmpMsg = tmp;
                    // Assignment is skipped only on a null result, which the nested Read never
                    // returns since it always creates an instance.
                    if (tmpMsg!=null){instance.nextQuestion = tmpMsg;}
                    break;
                default:
                    if(instance==null) { instance = new global::bem.proto.OlpPlayerAnswer(); ProtoReader.NoteObject(instance, source); }
                    source.AppendExtensionData(instance);
                    break;
            }
        }
        if(instance==null) { instance = new global::bem.proto.OlpPlayerAnswer(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }
    /// <summary>
    /// Always writes id, even when 0; content and lstAnswer are written only when non-null,
    /// lstAnswer as a length-delimited sub-message in field 3.
    /// </summary>
    private static void Write(global::bem.proto.OlpQuestion instance, ProtoWriter dest) {
        if (instance.GetType() != typeof(global::bem.proto.OlpQuestion)) TypeModel.ThrowUnexpectedSubtype(typeof(global::bem.proto.OlpQuestion), instance.GetType());

        string tmpStr;
        // id is written unconditionally as a varint; for example id 5 becomes the key byte 0x08
        // ((1 << 3) | 0) followed by 0x05.
        var tmpI32 = instance.id;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmpI32, dest);
        tmpStr = instance.content;
        if (tmpStr!=null){
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoWriter.WriteString(tmpStr, dest);
        }
        // Despite the plural-sounding name, lstAnswer is handled as a single nested message with
        // one field-3 entry, not a repeated field.
        var tmpMsg = instance.lstAnswer;
        if (tmpMsg!=null){
        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        var t = ProtoWriter.StartSubItem(tmpMsg, dest);
        Write(tmpMsg, dest);
        ProtoWriter.EndSubItem(t, dest);
        }
        ProtoWriter.AppendExtensionData(instance, dest);
    }
    /// <summary>
    /// Mirrors the OlpQuestion writer; field 3 is read as one nested message that merges into any
    /// existing lstAnswer.
    /// </summary>
    private static global::bem.proto.OlpQuestion Read(global::bem.proto.OlpQuestion instance, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            string tmpStr;
            switch (fieldNumber) {
                case  1:
                    if(instance==null) { instance = new global::bem.proto.OlpQuestion(); ProtoReader.NoteObject(instance, source); }
                    var tmpI32 = source.ReadInt32();
                    instance.id = tmpI32;
                    break;
                case  2:
                    if(instance==null) { instance = new global::bem.proto.OlpQuestion(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.content = tmpStr;}
                    break;
                case  3:
                    if(instance==null) { instance = new global::bem.proto.OlpQuestion(); ProtoReader.NoteObject(instance, source); }
                    // Passing the current lstAnswer into the nested Read means several field-3
                    // entries accumulate into one object.
                    var tmp = instance.lstAnswer;
                    var tmpToken = ProtoReader.StartSubItem(source);
                    tmp = Read(tmp, source);
                    ProtoReader.EndSubItem(tmpToken, source);
                    var tmpMsg = tmp;
                    if (tmpMsg!=null){instance.lstAnswer = tmpMsg;}
                    break;
                default:
                    if(instance==null) { instance = new global::bem.proto.OlpQuestion(); ProtoReader.NoteObject(instance, source); }
                    source.AppendExtensionData(instance);
                    break;
            }
        }
        if(instance==null) { instance = new global::bem.proto.OlpQuestion(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }
    /// <summary>
    /// Writes each element of listPhom as its own field-1 sub-message, then userHa and turn only
    /// when non-null and non-empty.
    /// </summary>
    private static void Write(global::bem.proto.PhomListBo instance, ProtoWriter dest) {
        if (instance.GetType() != typeof(global::bem.proto.PhomListBo)) TypeModel.ThrowUnexpectedSubtype(typeof(global::bem.proto.PhomListBo), instance.GetType());

        string tmpStr;
        // A null list writes nothing; with three elements the loop emits three separate field-1
        // headers, each followed by a length-prefixed sub-message.
        var tmpLst = instance.listPhom;
        if (tmpLst!= null) for (int i = 0, count = tmpLst.Count; i < count; i++) {
        var tmpMsg = tmpLst[i];
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        var t = ProtoWriter.StartSubItem(tmpMsg, dest);
        Write(tmpMsg, dest);
        ProtoWriter.EndSubItem(t, dest);
        }
        tmpStr = instance.userHa;
        // Empty strings are omitted here, unlike the null-only check in other writers, so a reader
        // cannot tell "" from an absent field.
        if (tmpStr!=null && tmpStr!=""){
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoWriter.WriteString(tmpStr, dest);
        }
        tmpStr = instance.turn;
        if (tmpStr!=null && tmpStr!=""){
        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        ProtoWriter.WriteString(tmpStr, dest);
        }
        ProtoWriter.AppendExtensionData(instance, dest);
    }
    /// <summary>
    /// Reads repeated field 1 as CommonVectorValue sub-messages and fields 2 and 3 as strings.
    /// </summary>
    private static global::bem.proto.PhomListBo Read(global::bem.proto.PhomListBo instance, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            string tmpStr;
            switch (fieldNumber) {
                case  1:
                    if(instance==null) { instance = new global::bem.proto.PhomListBo(); ProtoReader.NoteObject(instance, source); }
                    // A null listPhom is met with a fresh List for the elements about to be read.
                    var tmpLst = instance.listPhom;
                    if (tmpLst == null) {tmpLst = new global::System.Collections.Generic.List<global::bem.proto.CommonVectorValue>();}
                    // The current field number is kept so that TryReadFieldHeader can keep
                    // consuming the run of consecutive entries with the same number in one pass.
                    int tmpFieldNumber = source.FieldNumber;
                    do {
                        var tmpToken = ProtoReader.StartSubItem(source);
                        // Each element is read from default (null), so every entry produces a new
                        // CommonVectorValue rather than merging into an earlier one.
                        var tmpMsg = Read(default(global::bem.proto.CommonVectorValue), source);
                        ProtoReader.EndSubItem(tmpToken, source);
                        tmpLst.Add(tmpMsg);
                    } while (source.TryReadFieldHeader(tmpFieldNumber));
                    break;
                case  2:
                    if(instance==null) { instance = new global::bem.proto.PhomListBo(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.userHa = tmpStr;}
                    break;
                case  3:
                    if(instance==null) { instance = new global::bem.proto.PhomListBo(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.turn = tmpStr;}
                    break;
                default:
                    if(instance==null) { instance = new global::bem.proto.PhomListBo(); ProtoReader.NoteObject(instance, source); }
                    source.AppendExtensionData(instance);
                    break;
            }
        }
        if(instance==null) { instance = new global::bem.proto.PhomListBo(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }
    /// <summary>
    /// Writes toUser when non-null and each card id in lstCardId as its own unpacked field-2
    /// varint.
    /// </summary>
    private static void Write(global::bem.proto.PhomSendCard instance, ProtoWriter dest) {
        if (instance.GetType() != typeof(global::bem.proto.PhomSendCard)) TypeModel.ThrowUnexpectedSubtype(typeof(global::bem.proto.PhomSendCard), instance.GetType());

        string tmpStr;
        tmpStr = instance.toUser;
        if (tmpStr!=null){
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        ProtoWriter.WriteString(tmpStr, dest);
        }
        var tmpLst = instance.lstCardId;
        // The list is written unpacked: ids 3 and 7 become key 0x10, 0x03, key 0x10, 0x07, where
        // 0x10 is (2 << 3) | 0 for field 2 as a varint.
        if (tmpLst != null)
        for (int i = 0, count = tmpLst.Count; i < count; i++) {
        int tmpI32 = tmpLst[i];
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmpI32, dest);
        }
        ProtoWriter.AppendExtensionData(instance, dest);
    }
    /// <summary>
    /// Reads toUser from field 1 and card ids from field 2 in either packed or unpacked form.
    /// </summary>
    private static global::bem.proto.PhomSendCard Read(global::bem.proto.PhomSendCard instance, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            string tmpStr;
            switch (fieldNumber) {
                case  1:
                    if(instance==null) { instance = new global::bem.proto.PhomSendCard(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.toUser = tmpStr;}
                    break;
                case  2:
                    if(instance==null) { instance = new global::bem.proto.PhomSendCard(); ProtoReader.NoteObject(instance, source); }
                    var tmpLst = instance.lstCardId;
                    if (tmpLst == null) tmpLst = new System.Collections.Generic.List<int>();
                    // A wire type other than String means unpacked varints; the do/while reads one
                    // int per header as long as the next header is field 2 again.
                    if (source.WireType!=WireType.String) { int tmpFieldNumber = source.FieldNumber;
                    do { tmpLst.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(tmpFieldNumber)); }
                    else { var tmpToken = ProtoReader.StartSubItem(source);
                    // The String wire type means the packed form, one length-delimited block of
                    // varints, so ids 3 and 7 arrive as 0x12 0x02 0x03 0x07; HasSubValue keeps
                    // reading until the block's length is used up.
                    while (ProtoReader.HasSubValue(WireType.Variant, source)) { tmpLst.Add(source.ReadInt32()); }
                    ProtoReader.EndSubItem(tmpToken, source); }
                    break;
                default:
                    if(instance==null) { instance = new global::bem.proto.PhomSendCard(); ProtoReader.NoteObject(instance, source); }
                    source.AppendExtensionData(instance);
                    break;
            }
        }
        if(instance==null) { instance = new global::bem.proto.PhomSendCard(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }
    /// <summary>
    /// Writes lstSendCard as repeated field-1 sub-messages through the PhomSendCard writer above,
    /// then username and turn when non-null; empty strings are still written.
    /// </summary>
    private static void Write(global::bem.proto.PhomSendCardResponse instance, ProtoWriter dest) {
        if (instance.GetType() != typeof(global::bem.proto.PhomSendCardResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::bem.proto.PhomSendCardResponse), instance.GetType());

        string tmpStr;
        var tmpLst = instance.lstSendCard;
        if (tmpLst!= null) for (int i = 0, count = tmpLst.Count; i < count; i++) {
        var tmpMsg = tmpLst[i];
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        var t = ProtoWriter.StartSubItem(tmpMsg, dest);
        Write(tmpMsg, dest);
        ProtoWriter.EndSubItem(t, dest);
        }
        tmpStr = instance.username;
        if (tmpStr!=null){
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoWriter.WriteString(tmpStr, dest);
        }
        tmpStr = instance.turn;
        if (tmpStr!=null){
        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        ProtoWriter.WriteString(tmpStr, dest);
        }
        ProtoWriter.AppendExtensionData(instance, dest);
    }
    /// <summary>
    /// Reads repeated PhomSendCard entries from field 1 and the username and turn strings from
    /// fields 2 and 3.
    /// </summary>
    private static global::bem.proto.PhomSendCardResponse Read(global::bem.proto.PhomSendCardResponse instance, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            string tmpStr;
            switch (fieldNumber) {
                case  1:
                    if(instance==null) { instance = new global::bem.proto.PhomSendCardResponse(); ProtoReader.NoteObject(instance, source); }
                    var tmpLst = instance.lstSendCard;
                    if (tmpLst == null) {tmpLst = new global::System.Collections.Generic.List<global::bem.proto.PhomSendCard>();}
                    // As with listPhom, consecutive field-1 entries are consumed in one run, each
                    // decoded through the PhomSendCard reader into a new object.
                    int tmpFieldNumber = source.FieldNumber;
                    do {
                        var tmpToken = ProtoReader.StartSubItem(source);
                        var tmpMsg = Read(default(global::bem.proto.PhomSendCard), source);
                        ProtoReader.EndSubItem(tmpToken, source);
                        tmpLst.Add(tmpMsg);
                    } while (source.TryReadFieldHeader(tmpFieldNumber));
                    break;
                case  2:
                    if(instance==null) { instance = new global::bem.proto.PhomSendCardResponse(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.username = tmpStr;}
                    break;
                case  3:
                    if(instance==null) { instance = new global::bem.proto.PhomSendCardResponse(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.turn = tmpStr;}
                    break;
                default:
                    if(instance==null) { instance = new global::bem.proto.PhomSendCardResponse(); ProtoReader.NoteObject(instance, source); }
                    source.AppendExtensionData(instance);
                    break;
            }
        }
        if(instance==null) { instance = new global::bem.proto.PhomSendCardResponse(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }
    /// <summary>
    /// Every scalar is omitted when zero, so an instance with all scalars zero and no winner
    /// positions writes only its extension data.
    /// </summary>
    private static void Write(global::bem.proto.SmallPotProto instance, ProtoWriter dest) {
        if (instance.GetType() != typeof(global::bem.proto.SmallPotProto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::bem.proto.SmallPotProto), instance.GetType());

        long tmpI64 = instance.potMoney;
        // potMoney and winnerMoney are 64-bit and use WriteInt64; a negative amount is still
        // nonzero and is written.
        if (tmpI64!=0){
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt64(tmpI64, dest);
        }
        tmpI64 = instance.winnerMoney;
        if (tmpI64!=0){
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt64(tmpI64, dest);
        }
        int tmpI32 = instance.index;
        if (tmpI32!=0){
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmpI32, dest);
        }
        // Winner positions are written unpacked, one field-4 header per entry, and zeros in the
        // list are written too, unlike the zero check on index.
        var tmpLst = instance.aWinnerPosition;
        if (tmpLst != null)
        for (int i = 0, count = tmpLst.Count; i < count; i++) {
        tmpI32 = tmpLst[i];
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmpI32, dest);
        }
        ProtoWriter.AppendExtensionData(instance, dest);
    }
    /// <summary>
    /// Reads the two Int64 amounts, the Int32 index and repeated field-4 positions in either packed
    /// or unpacked form.
    /// </summary>
    private static global::bem.proto.SmallPotProto Read(global::bem.proto.SmallPotProto instance, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case  1:
                    if(instance==null) { instance = new global::bem.proto.SmallPotProto(); ProtoReader.NoteObject(instance, source); }
                    // A zero that Write omitted never reaches this case, so the field keeps the
                    // value it had before reading.
                    var tmpI64 = source.ReadInt64();
                    instance.potMoney = tmpI64;
                    break;
                case  2:
                    if(instance==null) { instance = new global::bem.proto.SmallPotProto(); ProtoReader.NoteObject(instance, source); }
                    tmpI64 = source.ReadInt64();
                    instance.winnerMoney = tmpI64;
                    break;
                case  3:
                    if(instance==null) { instance = new global::bem.proto.SmallPotProto(); ProtoReader.NoteObject(instance, source); }
                    var tmpI32 = source.ReadInt32();
                    instance.index = tmpI32;
                    break;
                case  4:
                    if(instance==null) { instance = new global::bem.proto.SmallPotProto(); ProtoReader.NoteObject(instance, source); }
                    var tmpLst = instance.aWinnerPosition;
                    if (tmpLst == null) tmpLst = new System.Collections.Generic.List<int>();
                    // Same dual decoding as lstCardId: repeated varint headers, or one
                    // length-delimited packed block when the wire type is String.
                    if (source.WireType!=WireType.String) { int tmpFieldNumber = source.FieldNumber;
                    do { tmpLst.Add(source.ReadInt32());
                    } while (source.TryReadFieldHeader(tmpFieldNumber)); }
                    else { var tmpToken = ProtoReader.StartSubItem(source);
                    while (ProtoReader.HasSubValue(WireType.Variant, source)) { tmpLst.Add(source.ReadInt32()); }
                    ProtoReader.EndSubItem(tmpToken, source); }
                    break;
                default:
                    if(instance==null) { instance = new global::bem.proto.SmallPotProto(); ProtoReader.NoteObject(instance, source); }
                    source.AppendExtensionData(instance);
                    break;
            }
        }
        if(instance==null) { instance = new global::bem.proto.SmallPotProto(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }
    /// <summary>
    /// Always writes serviceNumber, writes serviceCode when non-null, and writes tag only when
    /// non-null and non-empty.
    /// </summary>
    private static void Write(global::bem.proto.SmsSyntax instance, ProtoWriter dest) {
        if (instance.GetType() != typeof(global::bem.proto.SmsSyntax)) TypeModel.ThrowUnexpectedSubtype(typeof(global::bem.proto.SmsSyntax), instance.GetType());

        string tmpStr;
        // serviceNumber has no zero check, so it is always present on the wire, even when it is 0.
        var tmpI32 = instance.serviceNumber;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmpI32, dest);
        tmpStr = instance.serviceCode;
        if (tmpStr!=null){
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoWriter.WriteString(tmpStr, dest);
        }
        tmpStr = instance.tag;
        // Only tag skips empty strings; an empty serviceCode is still written with length zero.
        if (tmpStr!=null && tmpStr!=""){
        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        ProtoWriter.WriteString(tmpStr, dest);
        }
        ProtoWriter.AppendExtensionData(instance, dest);
    }
    /// <summary>
    /// Reads the three SmsSyntax fields by number; any other number is kept as extension data.
    /// </summary>
    private static global::bem.proto.SmsSyntax Read(global::bem.proto.SmsSyntax instance, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            string tmpStr;
            switch (fieldNumber) {
                case  1:
                    if(instance==null) { instance = new global::bem.proto.SmsSyntax(); ProtoReader.NoteObject(instance, source); }
                    var tmpI32 = source.ReadInt32();
                    instance.serviceNumber = tmpI32;
                    break;
                case  2:
                    if(instance==null) { instance = new global::bem.proto.SmsSyntax(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.serviceCode = tmpStr;}
                    break;
                case  3:
                    if(instance==null) { instance = new global::bem.proto.SmsSyntax(); ProtoReader.NoteObject(instance, source); }
                    tmpStr = source.ReadString();
                    if (tmpStr!=null) {instance.tag = tmpStr;}
                    break;
                default:
                    if(instance==null) { instance = new global::bem.proto.SmsSyntax(); ProtoReader.NoteObject(instance, source); }
                    source.AppendExtensionData(instance);
                    break;
            }
        }
        if(instance==null) { instance = new global::bem.proto.SmsSyntax(); ProtoReader.NoteObject(instance, source); }
        return instance;
    }
    /// <summary>
    /// Writes each lstGame element as a field-1 sub-message, then type only when nonzero.
    /// </summary>
    private static void Write(global::bem.proto.TopGameUserResponse instance, ProtoWriter dest) {
        if (instance.GetType() != typeof(global::bem.proto.TopGameUserResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::bem.proto.TopGameUserResponse), instance.GetType());

        // The element writer is picked at compile time from lstGame's element type; a null list
        // adds nothing.
        var tmpLst = instance.lstGame;
        if (tmpLst!= null) for (int i = 0, count = tmpLst.Count; i < count; i++) {
        var tmpMsg = tmpLst[i];
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        var t = ProtoWriter.StartSubItem(tmpMsg, dest);
        Write(tmpMsg, dest);
        ProtoWriter.EndSubItem(t, dest);
        }
        // A zero type is left off the wire, so a reader keeps its own value for that field.
        var tmpI32 = instance.type;
        if (tmpI32!=0){
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(tmpI32, dest);
        }
        // Extension data is appended after the known fields, as in every other writer here.
        ProtoWriter.AppendExtensionData(instance, dest);
    }
}
