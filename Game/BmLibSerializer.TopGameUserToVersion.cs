/*
 * Converts the TopGameUserResponse, User, UserInfo and Version messages to and from the protocol
 * buffers wire format through protobuf-net's ProtoReader and ProtoWriter, as part of the
 * BmLibSerializer type model. Each Write here first rejects any runtime type other than the exact
 * declared type, then emits fields in ascending field-number order, each with its own rule for
 * skipping default values, and finishes by appending stored extension data. Each Read loops over
 * field headers until the reader reports the end of the message and dispatches on the field
 * number. It creates the target object only when first needed, routes unrecognised fields into
 * extension data, and recurses into the Read overloads for nested messages between StartSubItem
 * and EndSubItem. GetKeyImpl resolves a type to its key through the knownTypes lookup and returns
 * -1 when the type is absent.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class BmLibSerializer : TypeModel {
    /// <summary>
    /// Builds or merges a TopGameUserResponse from the reader's current message. If the caller
    /// passes an existing instance, fields found in the stream overwrite or extend it, and fields
    /// that are absent keep their values. If the caller passes null, a new instance is created the
    /// first time any field arrives, or at the end if none does. Field 1 holds repeated nested
    /// GameTopUser messages and field 2 holds the int32 type. Any other field number is kept as
    /// extension data, so data from a newer message layout is carried along.
    /// </summary>
    private static bem.proto.TopGameUserResponse Read(bem.proto.TopGameUserResponse a, ProtoBuf.ProtoReader b)
    {
        int num;
        // ReadFieldHeader returns the next field number and returns 0 at the end of the current
        // message or sub-item, so the loop ends there. Because it runs per field rather than per
        // known field, fields can arrive in any order and may repeat. For a repeated scalar field
        // the last value wins: if field 2 arrives as 3 and then as 7, type ends as 7.
        while ((num = b.ReadFieldHeader()) > 0)
        {
            System.Collections.Generic.List<bem.proto.GameTopUser> list;
            int num2;
            // Field 1 is handled in the fall-through branch below. Field 2 and unknown fields are
            // handled here, and each of them continues the loop so that only field 1 reaches the
            // list-reading code.
            if (num != 1)
            {
                if (num == 2)
                {
                    // The target object is created lazily at each point where a field is about to
                    // be stored. When the caller supplied an instance it is reused and merged
                    // into, and a new one is built only when none exists yet.
                    if (a == null)
                    {
                        bem.proto.TopGameUserResponse topGameUserResponse = new bem.proto.TopGameUserResponse();
                        // NoteObject registers the new instance with the reader right after
                        // construction, before any field is set. protobuf-net uses this
                        // registration to track objects made during a read, so the step has to
                        // happen before the object is filled.
                        ProtoBuf.ProtoReader.NoteObject(topGameUserResponse, b);
                        a = topGameUserResponse;
                    }
                    // ReadInt32 decodes a varint. A negative number arrives as ten bytes because
                    // protobuf encodes int32 negatives sign-extended to 64 bits, and ReadInt32
                    // narrows it back.
                    num2 = (a.type = b.ReadInt32());
                    continue;
                }
                // This branch takes any field number other than 1 and 2. It still needs an
                // instance, because the extension data is stored on the object itself.
                if (a == null)
                {
                    bem.proto.TopGameUserResponse topGameUserResponse2 = new bem.proto.TopGameUserResponse();
                    ProtoBuf.ProtoReader.NoteObject(topGameUserResponse2, b);
                    a = topGameUserResponse2;
                }
                // AppendExtensionData consumes the unrecognised field from the stream and stores
                // it on the object. Skipping this call would leave the field's bytes unread and
                // desynchronise the next ReadFieldHeader. Storing the field also lets a later
                // write send it back out.
                b.AppendExtensionData(a);
                continue;
            }
            // Field 1 carries nested GameTopUser messages, each written under its own field-1
            // header with string (length-prefixed) wire type.
            if (a == null)
            {
                bem.proto.TopGameUserResponse topGameUserResponse3 = new bem.proto.TopGameUserResponse();
                ProtoBuf.ProtoReader.NoteObject(topGameUserResponse3, b);
                a = topGameUserResponse3;
            }
            // The list is taken from the existing object so that new elements are added after any
            // entries already present.
            list = a.lstGame;
            if (list == null)
            {
                list = new System.Collections.Generic.List<bem.proto.GameTopUser>();
            }
            // The field number is captured so that TryReadFieldHeader continues the loop only
            // while the very next header is also field 1. A run of consecutive field-1 entries is
            // therefore read in one pass. An entry that shows up later, after another field, comes
            // back through the outer loop and enters this branch again.
            num2 = b.FieldNumber;
            do
            {
                System.Collections.Generic.List<bem.proto.GameTopUser> list2 = list;
                // StartSubItem reads the length prefix of the nested message and limits the reader
                // to that many bytes. Inside the nested Read, ReadFieldHeader then returns 0 at
                // the element's end instead of running into the parent's fields.
                SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
                // Passing null makes the nested Read create a fresh GameTopUser for every element,
                // so elements never merge into one another.
                bem.proto.GameTopUser gameTopUser = Read((bem.proto.GameTopUser)null, b);
                // EndSubItem has to receive the token from the matching StartSubItem. It checks
                // that the nested message was consumed exactly to its length and restores the
                // parent's limit. A missing call, or one made out of order, would break every
                // field that follows.
                ProtoBuf.ProtoReader.EndSubItem(token, b);
                list2.Add(gameTopUser);
            }
            while (b.TryReadFieldHeader(num2));
        }
        // An empty message, or one made only of field headers that end immediately, still gives
        // the caller an instance. Callers passing null therefore never get null back.
        if (a == null)
        {
            bem.proto.TopGameUserResponse topGameUserResponse4 = new bem.proto.TopGameUserResponse();
            ProtoBuf.ProtoReader.NoteObject(topGameUserResponse4, b);
            a = topGameUserResponse4;
        }
        return a;
    }
    /// <summary>
    /// Serializes a User as fields 1 through 34 in ascending order. id (1) and gender (5) are
    /// always written, even when zero. username (2) and lstAvatarId (3) are written whenever they
    /// are non-null, including an empty string. balance (4, int64) and the other integer fields are
    /// skipped when zero. The other string fields are skipped when null or empty. A field skipped
    /// here is absent on the wire, so the reader leaves that member as a freshly constructed User
    /// has it.
    /// </summary>
    private static void Write(bem.proto.User a, ProtoBuf.ProtoWriter b)
    {
        // The exact-type check throws for any subclass of User, because this routine only knows
        // User's own fields. Serializing a derived object here would silently drop its extra
        // members. Passing null fails earlier, at the GetType call, with a NullReferenceException,
        // so callers must supply an instance.
        if (a.GetType() != typeof(bem.proto.User))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(bem.proto.User), a.GetType());
        }
        // id is emitted unconditionally, so a User with id 0 still produces the two bytes 0x08
        // 0x00. The header byte is (1 << 3) | 0 for field 1 with varint wire type.
        int id = a.id;
        // As a worked example, id 150 is written as header 0x08 followed by the varint 0x96 0x01.
        // A negative id takes ten bytes after the header.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(id, b);
        string username = a.username;
        // Only null suppresses username, so an empty username is still written as header 0x12
        // (field 2, length-delimited wire type 2) followed by length byte 0x00.
        if (username != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(username, b);
        }
        // lstAvatarId is a nested message. It is written whenever the reference is non-null, even
        // if the nested object holds nothing, which then yields the field-3 header with a zero
        // length.
        bem.proto.CommonVectorValue lstAvatarId = a.lstAvatarId;
        if (lstAvatarId != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, b);
            // StartSubItem begins a length-prefixed section and EndSubItem fills in the length
            // once the nested Write finishes. The two calls must wrap exactly the nested Write so
            // that the prefix matches the bytes produced.
            SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(lstAvatarId, b);
            Write(lstAvatarId, b);
            ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
        // balance is a 64-bit value written with WriteInt64. For example, 300 becomes header 0x20,
        // which is (4 << 3) | 0, followed by 0xAC 0x02. A balance of 0 produces no bytes at all.
        long balance = a.balance;
        if (balance != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt64(balance, b);
        }
        // gender, like id, is written even when it is 0, unlike the other integer fields in this
        // method.
        int gender = a.gender;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(gender, b);
        int status = a.status;
        // From field 6 on, every integer field uses the same rule: zero means the field is
        // omitted. The reader then keeps whatever the target User already holds for it.
        if (status != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(status, b);
        }
        int online = a.online;
        if (online != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(online, b);
        }
        int roomId = a.roomId;
        if (roomId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(roomId, b);
        }
        // From field 9 on, string fields are written only when they are neither null nor empty.
        // Both null and "" are therefore omitted and cannot be told apart after a round trip. A
        // written field 9 begins with header 0x4A, which is (9 << 3) | 2.
        string roomName = a.roomName;
        if (roomName != null && !(roomName == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(roomName, b);
        }
        int tableId = a.tableId;
        if (tableId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(tableId, b);
        }
        string tableName = a.tableName;
        if (tableName != null && !(tableName == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(tableName, b);
        }
        string gameName = a.gameName;
        if (gameName != null && !(gameName == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(gameName, b);
        }
        int god = a.god;
        if (god != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(god, b);
        }
        int winMatch = a.winMatch;
        if (winMatch != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(winMatch, b);
        }
        int looseMatch = a.looseMatch;
        if (looseMatch != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(looseMatch, b);
        }
        int level = a.level;
        if (level != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(level, b);
        }
        // Each ExperienceInfo in exp is written as its own field-17 entry, in list order, with its
        // own header and length prefix. A null list and an empty list both write nothing.
        List<bem.proto.ExperienceInfo> exp = a.exp;
        if (exp != null)
        {
            List<bem.proto.ExperienceInfo> list = exp;
            foreach (bem.proto.ExperienceInfo current in list)
            {
                // Field numbers above 15 need a two-byte header. Field 17 with wire type 2 is 138,
                // encoded as 0x8A 0x01.
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, WireType.String, b);
                SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(current, b);
                // A null element in exp would fail inside StartSubItem or the nested Write, so
                // every element is expected to be non-null.
                Write(current, b);
                ProtoBuf.ProtoWriter.EndSubItem(token2, b);
            }
        }
        // quiter follows the zero-skipping rule and sits in field order between exp (17) and
        // guildName (19). Keeping Write in ascending order lets the reader's TryReadFieldHeader
        // group consecutive repeated entries.
        int quiter = a.quiter;
        if (quiter != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(18, WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(quiter, b);
        }
        string guildName = a.guildName;
        if (guildName != null && !(guildName == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(19, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(guildName, b);
        }
        string guildIcon = a.guildIcon;
        if (guildIcon != null && !(guildIcon == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(20, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(guildIcon, b);
        }
        string imgAvatar = a.imgAvatar;
        if (imgAvatar != null && !(imgAvatar == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(21, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(imgAvatar, b);
        }
        string experience = a.experience;
        if (experience != null && !(experience == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(22, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(experience, b);
        }
        // deuceMatch (23) sits between the string fields experience (22) and mobile (24), yet it
        // still uses the integer rule: it is skipped only when zero.
        int deuceMatch = a.deuceMatch;
        if (deuceMatch != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(23, WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(deuceMatch, b);
        }
        string mobile = a.mobile;
        if (mobile != null && !(mobile == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(24, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(mobile, b);
        }
        string userStatus = a.userStatus;
        if (userStatus != null && !(userStatus == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(25, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(userStatus, b);
        }
        string name = a.name;
        if (name != null && !(name == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(26, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(name, b);
        }
        string relationship = a.relationship;
        if (relationship != null && !(relationship == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(27, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(relationship, b);
        }
        string birthday = a.birthday;
        if (birthday != null && !(birthday == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(28, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(birthday, b);
        }
        string address = a.address;
        if (address != null && !(address == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(29, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(address, b);
        }
        string addtionInfor = a.addtionInfor;
        if (addtionInfor != null && !(addtionInfor == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(30, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(addtionInfor, b);
        }
        string screenName = a.screenName;
        if (screenName != null && !(screenName == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(31, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(screenName, b);
        }
        // session is handled like the other optional strings. An empty session is not sent, so a
        // reader merging into an existing User keeps that User's old session value.
        string session = a.session;
        if (session != null && !(session == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(32, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(session, b);
        }
        string email = a.email;
        if (email != null && !(email == string.Empty))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(33, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(email, b);
        }
        // star is the last known field. Field 34 with varint wire type gives header 272, written
        // as 0x90 0x02, and the value follows only when star is non-zero.
        int star = a.star;
        if (star != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(34, WireType.Variant, b);
            ProtoBuf.ProtoWriter.WriteInt32(star, b);
        }
        // Any unknown fields that Read stored on this User are written back after field 34. Data
        // from a newer message layout therefore survives a read followed by a write.
        ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Builds or merges a User from the reader's current message. Each header is matched against a
    /// chain of comparisons, 1 through 34, where every comparison sends a match into its else
    /// branch. Integer fields are assigned directly. String fields are assigned only when
    /// ReadString gives a non-null value. lstAvatarId merges into the existing nested object. exp
    /// appends a fresh ExperienceInfo per entry. Numbers outside 1 to 34 become extension data.
    /// </summary>
    private static bem.proto.User Read(bem.proto.User a, ProtoBuf.ProtoReader b)
    {
        int num;
        // The loop ends when ReadFieldHeader returns 0 at the end of the message or sub-item. A
        // field that appears twice is processed twice, so for a scalar the later value wins: if id
        // arrives as 5 and then as 9, id is 9.
        while ((num = b.ReadFieldHeader()) > 0)
        {
            int num2;
            // The nested comparisons form the field dispatch. A value of num drops through one
            // "!=" per field number until its match and then takes that comparison's else branch.
            // For example, num 3 passes the checks for 1 and 2 and lands in the lstAvatarId
            // branch. Field 1 is handled by the outermost else, near the end of the method.
            if (num != 1)
            {
                string text;
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                if (num != 6)
                                {
                                    if (num != 7)
                                    {
                                        if (num != 8)
                                        {
                                            if (num != 9)
                                            {
                                                if (num != 10)
                                                {
                                                    if (num != 11)
                                                    {
                                                        if (num != 12)
                                                        {
                                                            if (num != 13)
                                                            {
                                                                if (num != 14)
                                                                {
                                                                    if (num != 15)
                                                                    {
                                                                        if (num != 16)
                                                                        {
                                                                            if (num != 17)
                                                                            {
                                                                                if (num != 18)
                                                                                {
                                                                                    if (num != 19)
                                                                                    {
                                                                                        if (num != 20)
                                                                                        {
                                                                                            if (num != 21)
                                                                                            {
                                                                                                if (num != 22)
                                                                                                {
                                                                                                    if (num != 23)
                                                                                                    {
                                                                                                        if (num != 24)
                                                                                                        {
                                                                                                            if (num != 25)
                                                                                                            {
                                                                                                                if (num != 26)
                                                                                                                {
                                                                                                                    if (num != 27)
                                                                                                                    {
                                                                                                                        if (num != 28)
                                                                                                                        {
                                                                                                                            if (num != 29)
                                                                                                                            {
                                                                                                                                if (num != 30)
                                                                                                                                {
                                                                                                                                    if (num != 31)
                                                                                                                                    {
                                                                                                                                        if (num != 32)
                                                                                                                                        {
                                                                                                                                            if (num != 33)
                                                                                                                                            {
                                                                                                                                                // Only a number above 34, or one between 1 and 34
                                                                                                                                                // that matched nothing, reaches the innermost if.
                                                                                                                                                // Field 34 itself takes the adjacent else and sets
                                                                                                                                                // star.
                                                                                                                                                if (num != 34)
                                                                                                                                                {
                                                                                                                                                    if (a == null)
                                                                                                                                                    {
                                                                                                                                                        bem.proto.User user = new bem.proto.User();
                                                                                                                                                        ProtoBuf.ProtoReader.NoteObject(user, b);
                                                                                                                                                        a = user;
                                                                                                                                                    }
                                                                                                                                                    // The unknown field is consumed and kept on the User
                                                                                                                                                    // as extension data, which Write later appends after
                                                                                                                                                    // field 34. Without this call the field's bytes
                                                                                                                                                    // would stay unread and the next header read would
                                                                                                                                                    // go wrong.
                                                                                                                                                    b.AppendExtensionData(a);
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    if (a == null)
                                                                                                                                                    {
                                                                                                                                                        bem.proto.User user2 = new bem.proto.User();
                                                                                                                                                        ProtoBuf.ProtoReader.NoteObject(user2, b);
                                                                                                                                                        a = user2;
                                                                                                                                                    }
                                                                                                                                                    // The star value read from field 34 replaces any
                                                                                                                                                    // earlier value on the target. The same holds for
                                                                                                                                                    // every integer branch below.
                                                                                                                                                    num2 = (a.star = b.ReadInt32());
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                if (a == null)
                                                                                                                                                {
                                                                                                                                                    bem.proto.User user3 = new bem.proto.User();
                                                                                                                                                    ProtoBuf.ProtoReader.NoteObject(user3, b);
                                                                                                                                                    a = user3;
                                                                                                                                                }
                                                                                                                                                // ReadString decodes a length-prefixed UTF-8 string.
                                                                                                                                                // The null check makes the assignment happen only
                                                                                                                                                // when a value came back, so an existing email is
                                                                                                                                                // not overwritten with null. Every string branch in
                                                                                                                                                // this method follows this pattern.
                                                                                                                                                text = b.ReadString();
                                                                                                                                                if (text != null)
                                                                                                                                                {
                                                                                                                                                    a.email = text;
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            if (a == null)
                                                                                                                                            {
                                                                                                                                                bem.proto.User user4 = new bem.proto.User();
                                                                                                                                                ProtoBuf.ProtoReader.NoteObject(user4, b);
                                                                                                                                                a = user4;
                                                                                                                                            }
                                                                                                                                            // When merging into an existing User, a session
                                                                                                                                            // present in the stream replaces the old one. An
                                                                                                                                            // omitted session, which Write produces for null or
                                                                                                                                            // empty values, leaves the old value in place.
                                                                                                                                            text = b.ReadString();
                                                                                                                                            if (text != null)
                                                                                                                                            {
                                                                                                                                                a.session = text;
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        if (a == null)
                                                                                                                                        {
                                                                                                                                            bem.proto.User user5 = new bem.proto.User();
                                                                                                                                            ProtoBuf.ProtoReader.NoteObject(user5, b);
                                                                                                                                            a = user5;
                                                                                                                                        }
                                                                                                                                        text = b.ReadString();
                                                                                                                                        if (text != null)
                                                                                                                                        {
                                                                                                                                            a.screenName = text;
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    if (a == null)
                                                                                                                                    {
                                                                                                                                        bem.proto.User user6 = new bem.proto.User();
                                                                                                                                        ProtoBuf.ProtoReader.NoteObject(user6, b);
                                                                                                                                        a = user6;
                                                                                                                                    }
                                                                                                                                    text = b.ReadString();
                                                                                                                                    if (text != null)
                                                                                                                                    {
                                                                                                                                        a.addtionInfor = text;
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                if (a == null)
                                                                                                                                {
                                                                                                                                    bem.proto.User user7 = new bem.proto.User();
                                                                                                                                    ProtoBuf.ProtoReader.NoteObject(user7, b);
                                                                                                                                    a = user7;
                                                                                                                                }
                                                                                                                                text = b.ReadString();
                                                                                                                                if (text != null)
                                                                                                                                {
                                                                                                                                    a.address = text;
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            if (a == null)
                                                                                                                            {
                                                                                                                                bem.proto.User user8 = new bem.proto.User();
                                                                                                                                ProtoBuf.ProtoReader.NoteObject(user8, b);
                                                                                                                                a = user8;
                                                                                                                            }
                                                                                                                            text = b.ReadString();
                                                                                                                            if (text != null)
                                                                                                                            {
                                                                                                                                a.birthday = text;
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        if (a == null)
                                                                                                                        {
                                                                                                                            bem.proto.User user9 = new bem.proto.User();
                                                                                                                            ProtoBuf.ProtoReader.NoteObject(user9, b);
                                                                                                                            a = user9;
                                                                                                                        }
                                                                                                                        text = b.ReadString();
                                                                                                                        if (text != null)
                                                                                                                        {
                                                                                                                            a.relationship = text;
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    if (a == null)
                                                                                                                    {
                                                                                                                        bem.proto.User user10 = new bem.proto.User();
                                                                                                                        ProtoBuf.ProtoReader.NoteObject(user10, b);
                                                                                                                        a = user10;
                                                                                                                    }
                                                                                                                    text = b.ReadString();
                                                                                                                    if (text != null)
                                                                                                                    {
                                                                                                                        a.name = text;
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if (a == null)
                                                                                                                {
                                                                                                                    bem.proto.User user11 = new bem.proto.User();
                                                                                                                    ProtoBuf.ProtoReader.NoteObject(user11, b);
                                                                                                                    a = user11;
                                                                                                                }
                                                                                                                text = b.ReadString();
                                                                                                                if (text != null)
                                                                                                                {
                                                                                                                    a.userStatus = text;
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (a == null)
                                                                                                            {
                                                                                                                bem.proto.User user12 = new bem.proto.User();
                                                                                                                ProtoBuf.ProtoReader.NoteObject(user12, b);
                                                                                                                a = user12;
                                                                                                            }
                                                                                                            text = b.ReadString();
                                                                                                            if (text != null)
                                                                                                            {
                                                                                                                a.mobile = text;
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (a == null)
                                                                                                        {
                                                                                                            bem.proto.User user13 = new bem.proto.User();
                                                                                                            ProtoBuf.ProtoReader.NoteObject(user13, b);
                                                                                                            a = user13;
                                                                                                        }
                                                                                                        // deuceMatch is read as a plain int32 varint. Its
                                                                                                        // position between string fields in the numbering
                                                                                                        // does not change how it is decoded.
                                                                                                        num2 = (a.deuceMatch = b.ReadInt32());
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (a == null)
                                                                                                    {
                                                                                                        bem.proto.User user14 = new bem.proto.User();
                                                                                                        ProtoBuf.ProtoReader.NoteObject(user14, b);
                                                                                                        a = user14;
                                                                                                    }
                                                                                                    text = b.ReadString();
                                                                                                    if (text != null)
                                                                                                    {
                                                                                                        a.experience = text;
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (a == null)
                                                                                                {
                                                                                                    bem.proto.User user15 = new bem.proto.User();
                                                                                                    ProtoBuf.ProtoReader.NoteObject(user15, b);
                                                                                                    a = user15;
                                                                                                }
                                                                                                text = b.ReadString();
                                                                                                if (text != null)
                                                                                                {
                                                                                                    a.imgAvatar = text;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (a == null)
                                                                                            {
                                                                                                bem.proto.User user16 = new bem.proto.User();
                                                                                                ProtoBuf.ProtoReader.NoteObject(user16, b);
                                                                                                a = user16;
                                                                                            }
                                                                                            text = b.ReadString();
                                                                                            if (text != null)
                                                                                            {
                                                                                                a.guildIcon = text;
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (a == null)
                                                                                        {
                                                                                            bem.proto.User user17 = new bem.proto.User();
                                                                                            ProtoBuf.ProtoReader.NoteObject(user17, b);
                                                                                            a = user17;
                                                                                        }
                                                                                        text = b.ReadString();
                                                                                        if (text != null)
                                                                                        {
                                                                                            a.guildName = text;
                                                                                        }
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (a == null)
                                                                                    {
                                                                                        bem.proto.User user18 = new bem.proto.User();
                                                                                        ProtoBuf.ProtoReader.NoteObject(user18, b);
                                                                                        a = user18;
                                                                                    }
                                                                                    num2 = (a.quiter = b.ReadInt32());
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (a == null)
                                                                                {
                                                                                    bem.proto.User user19 = new bem.proto.User();
                                                                                    ProtoBuf.ProtoReader.NoteObject(user19, b);
                                                                                    a = user19;
                                                                                }
                                                                                // exp entries are added after whatever list the
                                                                                // target already has, so merging the same stream
                                                                                // twice into one User would add the entries twice.
                                                                                List<bem.proto.ExperienceInfo> list = a.exp;
                                                                                if (list == null)
                                                                                {
                                                                                    list = new System.Collections.Generic.List<bem.proto.ExperienceInfo>();
                                                                                }
                                                                                // The captured field number 17 limits the do-while
                                                                                // loop to consecutive field-17 entries. Write emits
                                                                                // every exp element back to back, so one pass
                                                                                // normally reads the whole list.
                                                                                num2 = b.FieldNumber;
                                                                                do
                                                                                {
                                                                                    List<bem.proto.ExperienceInfo> list2 = list;
                                                                                    // Each ExperienceInfo is length-prefixed.
                                                                                    // StartSubItem confines the nested Read to that
                                                                                    // length so it stops at the element's end.
                                                                                    SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
                                                                                    // Passing null makes each entry a newly built
                                                                                    // ExperienceInfo rather than a merge into an earlier
                                                                                    // element.
                                                                                    bem.proto.ExperienceInfo experienceInfo = Read((bem.proto.ExperienceInfo)null, b);
                                                                                    // EndSubItem must follow the nested Read with the
                                                                                    // same token, or the reader's position and limit
                                                                                    // would no longer match the parent message.
                                                                                    ProtoBuf.ProtoReader.EndSubItem(token, b);
                                                                                    list2.Add(experienceInfo);
                                                                                }
                                                                                while (b.TryReadFieldHeader(num2));
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if (a == null)
                                                                            {
                                                                                bem.proto.User user20 = new bem.proto.User();
                                                                                ProtoBuf.ProtoReader.NoteObject(user20, b);
                                                                                a = user20;
                                                                            }
                                                                            num2 = (a.level = b.ReadInt32());
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (a == null)
                                                                        {
                                                                            bem.proto.User user21 = new bem.proto.User();
                                                                            ProtoBuf.ProtoReader.NoteObject(user21, b);
                                                                            a = user21;
                                                                        }
                                                                        num2 = (a.looseMatch = b.ReadInt32());
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (a == null)
                                                                    {
                                                                        bem.proto.User user22 = new bem.proto.User();
                                                                        ProtoBuf.ProtoReader.NoteObject(user22, b);
                                                                        a = user22;
                                                                    }
                                                                    num2 = (a.winMatch = b.ReadInt32());
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (a == null)
                                                                {
                                                                    bem.proto.User user23 = new bem.proto.User();
                                                                    ProtoBuf.ProtoReader.NoteObject(user23, b);
                                                                    a = user23;
                                                                }
                                                                num2 = (a.god = b.ReadInt32());
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (a == null)
                                                            {
                                                                bem.proto.User user24 = new bem.proto.User();
                                                                ProtoBuf.ProtoReader.NoteObject(user24, b);
                                                                a = user24;
                                                            }
                                                            text = b.ReadString();
                                                            if (text != null)
                                                            {
                                                                a.gameName = text;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (a == null)
                                                        {
                                                            bem.proto.User user25 = new bem.proto.User();
                                                            ProtoBuf.ProtoReader.NoteObject(user25, b);
                                                            a = user25;
                                                        }
                                                        text = b.ReadString();
                                                        if (text != null)
                                                        {
                                                            a.tableName = text;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (a == null)
                                                    {
                                                        bem.proto.User user26 = new bem.proto.User();
                                                        ProtoBuf.ProtoReader.NoteObject(user26, b);
                                                        a = user26;
                                                    }
                                                    num2 = (a.tableId = b.ReadInt32());
                                                }
                                            }
                                            else
                                            {
                                                if (a == null)
                                                {
                                                    bem.proto.User user27 = new bem.proto.User();
                                                    ProtoBuf.ProtoReader.NoteObject(user27, b);
                                                    a = user27;
                                                }
                                                text = b.ReadString();
                                                if (text != null)
                                                {
                                                    a.roomName = text;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (a == null)
                                            {
                                                bem.proto.User user28 = new bem.proto.User();
                                                ProtoBuf.ProtoReader.NoteObject(user28, b);
                                                a = user28;
                                            }
                                            num2 = (a.roomId = b.ReadInt32());
                                        }
                                    }
                                    else
                                    {
                                        if (a == null)
                                        {
                                            bem.proto.User user29 = new bem.proto.User();
                                            ProtoBuf.ProtoReader.NoteObject(user29, b);
                                            a = user29;
                                        }
                                        num2 = (a.online = b.ReadInt32());
                                    }
                                }
                                else
                                {
                                    if (a == null)
                                    {
                                        bem.proto.User user30 = new bem.proto.User();
                                        ProtoBuf.ProtoReader.NoteObject(user30, b);
                                        a = user30;
                                    }
                                    num2 = (a.status = b.ReadInt32());
                                }
                            }
                            else
                            {
                                if (a == null)
                                {
                                    bem.proto.User user31 = new bem.proto.User();
                                    ProtoBuf.ProtoReader.NoteObject(user31, b);
                                    a = user31;
                                }
                                num2 = (a.gender = b.ReadInt32());
                            }
                        }
                        else
                        {
                            if (a == null)
                            {
                                bem.proto.User user32 = new bem.proto.User();
                                ProtoBuf.ProtoReader.NoteObject(user32, b);
                                a = user32;
                            }
                            // balance is the only 64-bit field in User. ReadInt64 decodes the
                            // whole varint, so values above the int32 range, such as 5000000000,
                            // come through intact.
                            long num3 = (a.balance = b.ReadInt64());
                        }
                    }
                    else
                    {
                        if (a == null)
                        {
                            bem.proto.User user33 = new bem.proto.User();
                            ProtoBuf.ProtoReader.NoteObject(user33, b);
                            a = user33;
                        }
                        // The existing nested value is passed into Read so that a lstAvatarId
                        // split across several field-3 entries, or sent to a User that already has
                        // one, merges into one object instead of being replaced.
                        bem.proto.CommonVectorValue lstAvatarId = a.lstAvatarId;
                        SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(b);
                        // The nested Read returns the merged object, or a new one if lstAvatarId
                        // was null. That result is the value stored on the User.
                        bem.proto.CommonVectorValue commonVectorValue = Read(lstAvatarId, b);
                        ProtoBuf.ProtoReader.EndSubItem(token2, b);
                        // The assignment happens only when the nested Read returned a value, so a
                        // null result never clears an existing lstAvatarId.
                        if (commonVectorValue != null)
                        {
                            a.lstAvatarId = commonVectorValue;
                        }
                    }
                }
                else
                {
                    if (a == null)
                    {
                        bem.proto.User user34 = new bem.proto.User();
                        ProtoBuf.ProtoReader.NoteObject(user34, b);
                        a = user34;
                    }
                    // username is field 2. Write sends it whenever it is non-null, including "",
                    // so an empty username arrives here and replaces the target's value.
                    text = b.ReadString();
                    if (text != null)
                    {
                        a.username = text;
                    }
                }
            }
            else
            {
                if (a == null)
                {
                    bem.proto.User user35 = new bem.proto.User();
                    ProtoBuf.ProtoReader.NoteObject(user35, b);
                    a = user35;
                }
                // id arrives in every message that this file's Write produces, even when it is 0,
                // so a round-tripped User always has its id set from the stream.
                num2 = (a.id = b.ReadInt32());
            }
        }
        // An empty message still produces a User, which is registered with the reader like the
        // others. A caller passing null always gets an instance back.
        if (a == null)
        {
            bem.proto.User user36 = new bem.proto.User();
            ProtoBuf.ProtoReader.NoteObject(user36, b);
            a = user36;
        }
        return a;
    }
    /// <summary>
    /// Serializes a UserInfo as field 1, a repeated nested Item list, followed by field 2, balance.
    /// balance is written even when it is 0, so every UserInfo carries at least the field-2 header.
    /// Stored extension data is appended last. Subclasses are rejected by the exact-type check, and
    /// a null argument fails at GetType.
    /// </summary>
    private static void Write(bem.proto.UserInfo a, ProtoBuf.ProtoWriter b)
    {
        if (a.GetType() != typeof(bem.proto.UserInfo))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(bem.proto.UserInfo), a.GetType());
        }
        // Each Item is written as a separate field-1 entry with its own length prefix. A null or
        // empty lstItem produces no field-1 bytes, and a null element would fail inside the nested
        // write.
        List<bem.proto.Item> lstItem = a.lstItem;
        if (lstItem != null)
        {
            List<bem.proto.Item> list = lstItem;
            foreach (bem.proto.Item current in list)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
                Write(current, b);
                ProtoBuf.ProtoWriter.EndSubItem(token, b);
            }
        }
        // balance is always emitted. For example, 0 is written as 0x10 0x00, where the header is
        // (2 << 3) | 0. A reader therefore always finds field 2 in this output.
        long balance = a.balance;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(balance, b);
        // Unknown fields kept by the matching Read are written after balance so they survive a
        // round trip.
        ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Builds or merges a UserInfo. Field 1 appends Item entries, field 2 sets balance, and any
    /// other number becomes extension data. A null argument leads to a new instance, created the
    /// first time a field arrives or at the end if none does.
    /// </summary>
    private static bem.proto.UserInfo Read(bem.proto.UserInfo a, ProtoBuf.ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
        {
            // Field 1 is checked first and handled in the outer else. Field 2 and unknown numbers
            // are separated in the inner if.
            if (num != 1)
            {
                if (num == 2)
                {
                    if (a == null)
                    {
                        bem.proto.UserInfo userInfo = new bem.proto.UserInfo();
                        ProtoBuf.ProtoReader.NoteObject(userInfo, b);
                        a = userInfo;
                    }
                    // ReadInt64 decodes balance as a 64-bit varint and replaces any earlier value.
                    // If balance appears twice, the later one is kept.
                    long num2 = (a.balance = b.ReadInt64());
                }
                else
                {
                    if (a == null)
                    {
                        bem.proto.UserInfo userInfo2 = new bem.proto.UserInfo();
                        ProtoBuf.ProtoReader.NoteObject(userInfo2, b);
                        a = userInfo2;
                    }
                    // Unrecognised fields are consumed and attached to the UserInfo so Write can
                    // send them again. Leaving them unread would throw off the next header.
                    b.AppendExtensionData(a);
                }
            }
            else
            {
                if (a == null)
                {
                    bem.proto.UserInfo userInfo3 = new bem.proto.UserInfo();
                    ProtoBuf.ProtoReader.NoteObject(userInfo3, b);
                    a = userInfo3;
                }
                // New Item entries go after those already in the target's list, so a merge adds to
                // the list rather than replacing it.
                List<bem.proto.Item> list = a.lstItem;
                if (list == null)
                {
                    list = new System.Collections.Generic.List<bem.proto.Item>();
                }
                // Capturing the field number keeps the do-while loop reading only while the next
                // header is again field 1. Write emits all Items back to back, so they are usually
                // read in one pass.
                int fieldNumber = b.FieldNumber;
                do
                {
                    List<bem.proto.Item> list2 = list;
                    SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
                    // Passing null gives a fresh Item per entry, read inside the bounds that
                    // StartSubItem set from the entry's length prefix.
                    bem.proto.Item item = Read((bem.proto.Item)null, b);
                    // EndSubItem closes the entry with its own token. Pairing each StartSubItem
                    // with its EndSubItem keeps the parent's position correct for the field after
                    // the list.
                    ProtoBuf.ProtoReader.EndSubItem(token, b);
                    list2.Add(item);
                }
                while (b.TryReadFieldHeader(fieldNumber));
            }
        }
        // A UserInfo with no fields in the stream still comes back as a registered instance rather
        // than null.
        if (a == null)
        {
            bem.proto.UserInfo userInfo4 = new bem.proto.UserInfo();
            ProtoBuf.ProtoReader.NoteObject(userInfo4, b);
            a = userInfo4;
        }
        return a;
    }
    /// <summary>
    /// Serializes a Version as five string fields, 1 to 5, in order. Unlike User's later strings,
    /// each one here is written whenever it is non-null, so an empty string still produces a header
    /// and a zero length. A null field is omitted, and the reader then leaves that member as the
    /// target object already has it. Extension data follows, and subclasses are rejected by the
    /// exact-type check.
    /// </summary>
    private static void Write(bem.proto.Version a, ProtoBuf.ProtoWriter b)
    {
        if (a.GetType() != typeof(bem.proto.Version))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(bem.proto.Version), a.GetType());
        }
        // versionRcmUpdate goes out as header 0x0A, which is (1 << 3) | 2, then the UTF-8 byte
        // length and bytes. For example, "" gives 0x0A 0x00.
        string versionRcmUpdate = a.versionRcmUpdate;
        if (versionRcmUpdate != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(versionRcmUpdate, b);
        }
        string versionForceUpdate = a.versionForceUpdate;
        if (versionForceUpdate != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(versionForceUpdate, b);
        }
        string msgRcmUpdate = a.msgRcmUpdate;
        if (msgRcmUpdate != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(msgRcmUpdate, b);
        }
        string msgForceUpdate = a.msgForceUpdate;
        if (msgForceUpdate != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(msgForceUpdate, b);
        }
        string wap = a.wap;
        if (wap != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, b);
            ProtoBuf.ProtoWriter.WriteString(wap, b);
        }
        // Stored unknown fields are appended after field 5 so a Version read from newer data keeps
        // them on output.
        ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Builds or merges a Version from five string fields. Each one is assigned only when
    /// ReadString gives a non-null value, and numbers other than 1 to 5 are kept as extension data.
    /// As elsewhere in this file, the loop ends when ReadFieldHeader returns 0, and repeated fields
    /// leave the last value read.
    /// </summary>
    private static bem.proto.Version Read(bem.proto.Version a, ProtoBuf.ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
        {
            string text;
            // The chain dispatches by field number. A match takes that level's else branch, and
            // only a number outside 1 to 5 reaches the innermost if, which stores it as an
            // extension.
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                // Even an unknown field needs a target object, because the
                                // extension data is kept on the Version instance.
                                if (a == null)
                                {
                                    bem.proto.Version version = new bem.proto.Version();
                                    ProtoBuf.ProtoReader.NoteObject(version, b);
                                    a = version;
                                }
                                // The unrecognised field's bytes are consumed here. Without this,
                                // the next ReadFieldHeader would start in the middle of that
                                // field's payload.
                                b.AppendExtensionData(a);
                            }
                            else
                            {
                                if (a == null)
                                {
                                    bem.proto.Version version2 = new bem.proto.Version();
                                    ProtoBuf.ProtoReader.NoteObject(version2, b);
                                    a = version2;
                                }
                                // wap is field 5. The null check keeps an existing wap when no
                                // value came back, and an empty string from the stream does
                                // replace it.
                                text = b.ReadString();
                                if (text != null)
                                {
                                    a.wap = text;
                                }
                            }
                        }
                        else
                        {
                            if (a == null)
                            {
                                bem.proto.Version version3 = new bem.proto.Version();
                                ProtoBuf.ProtoReader.NoteObject(version3, b);
                                a = version3;
                            }
                            text = b.ReadString();
                            if (text != null)
                            {
                                a.msgForceUpdate = text;
                            }
                        }
                    }
                    else
                    {
                        if (a == null)
                        {
                            bem.proto.Version version4 = new bem.proto.Version();
                            ProtoBuf.ProtoReader.NoteObject(version4, b);
                            a = version4;
                        }
                        text = b.ReadString();
                        if (text != null)
                        {
                            a.msgRcmUpdate = text;
                        }
                    }
                }
                else
                {
                    if (a == null)
                    {
                        bem.proto.Version version5 = new bem.proto.Version();
                        ProtoBuf.ProtoReader.NoteObject(version5, b);
                        a = version5;
                    }
                    // versionForceUpdate, field 2, follows the same merge rule: present in the
                    // stream means overwritten, absent means kept.
                    text = b.ReadString();
                    if (text != null)
                    {
                        a.versionForceUpdate = text;
                    }
                }
            }
            else
            {
                if (a == null)
                {
                    bem.proto.Version version6 = new bem.proto.Version();
                    ProtoBuf.ProtoReader.NoteObject(version6, b);
                    a = version6;
                }
                text = b.ReadString();
                if (text != null)
                {
                    a.versionRcmUpdate = text;
                }
            }
        }
        // An empty Version message still yields a new instance registered with the reader.
        if (a == null)
        {
            bem.proto.Version version7 = new bem.proto.Version();
            ProtoBuf.ProtoReader.NoteObject(version7, b);
            a = version7;
        }
        return a;
    }
    /// <summary>
    /// Maps a Type to the integer key that this model uses to pick a type's serializer. Under the
    /// TypeModel convention, -1 means this model does not handle the type. The lookup matches the
    /// exact Type object, so a subclass of a known type is not found unless it has its own entry in
    /// knownTypes.
    /// </summary>
    protected override int GetKeyImpl(System.Type a)
    {
        int result;
        // TryGetValue gives the stored key without a second lookup. A found key is returned as it
        // is, including 0.
        if (BmLibSerializer.knownTypes.TryGetValue(a, out result))
        {
            return result;
        }
        // A type missing from knownTypes yields -1 instead of an exception, which leaves the
        // decision to the calling TypeModel code.
        return -1;
    }
}
