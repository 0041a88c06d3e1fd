public sealed partial class BmLibSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Writes a JoinTableResponse as protobuf fields 1 through 12 in ascending number order, then
    /// re-emits any unknown fields kept from an earlier read. Scalar fields equal to zero and
    /// strings that are null or empty produce no bytes, so a response whose fields all hold
    /// defaults serializes to its extension data alone, which may be nothing. The Read overload
    /// that follows accepts the same field numbers in any order.
    /// </summary>
    private static void Write(bem.proto.JoinTableResponse obj, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact JoinTableResponse type is accepted. A derived instance makes
        // ThrowUnexpectedSubtype throw before any byte is written, because this method handles
        // only the fields declared on the base type.
        if ((object)obj.GetType() != typeof(bem.proto.JoinTableResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(bem.proto.JoinTableResponse), obj.GetType());
        var players = obj.lstPlayer;
        // A null player list writes nothing, and so does an empty one. Neither leaves a trace in
        // the output, so a reader cannot tell the two apart.
        if (players != null)
        {
            System.Collections.Generic.List<bem.proto.GambPlayer>.Enumerator playerEnumerator = players.GetEnumerator();
            try
            {
                while (playerEnumerator.MoveNext())
                {
                    var player = playerEnumerator.Current;
                    // Each player is a separate occurrence of field 1 with the length-delimited
                    // wire type, whose tag byte is (1 << 3) | 2 = 10. Three players therefore
                    // yield three field-1 entries, which the reader collects back in the same
                    // order.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    // StartSubItem and EndSubItem must be paired around the nested write. The
                    // token returned here is what EndSubItem needs to close this player's nested
                    // block, so it must not be shared with another sub-item.
                    var playerToken = ProtoBuf.ProtoWriter.StartSubItem(player, writer);
                    // Resolves to the Write overload for GambPlayer, which writes the player's own
                    // fields inside the open sub-item.
                    Write(player, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(playerToken, writer);
                }
            }
            finally
            {
                // Disposing in finally releases the enumerator even when a nested Write throws
                // partway through the list.
                playerEnumerator.Dispose();
            }
        }

        var blind = obj.blind;
        // Zero counts as the default and is skipped. For blind = 100 the output is the tag (2 <<
        // 3) | 0 = 16 followed by the one-byte varint 100. A negative value takes a ten-byte
        // varint, because the Variant encoding does not zigzag-encode.
        if (blind != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(blind, writer);
        }

        var speedType = obj.speedType;
        // speedType, olpCurrentQuestionNumber, olpTotalQuestion and roomId follow the same rule as
        // blind, but as 32-bit values: zero is omitted, and any non-zero value becomes a Variant
        // entry under its own field number, 3, 4, 5 and 9 respectively.
        if (speedType != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(speedType, writer);
        }

        var questionNumber = obj.olpCurrentQuestionNumber;
        if (questionNumber != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(questionNumber, writer);
        }

        var totalQuestion = obj.olpTotalQuestion;
        if (totalQuestion != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(totalQuestion, writer);
        }

        var currentQuestion = obj.olpCurrentQuestion;
        // Field 6 is a nested message, written only when olpCurrentQuestion is non-null. The Write
        // call resolves to the overload for the field's declared type, which fills the sub-item
        // between the paired Start and End calls.
        if (currentQuestion != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
            var questionToken = ProtoBuf.ProtoWriter.StartSubItem(currentQuestion, writer);
            Write(currentQuestion, writer);
            ProtoBuf.ProtoWriter.EndSubItem(questionToken, writer);
        }

        // maxTo and chickenKoin are 64-bit values and, like blind, are skipped when zero. A
        // chickenKoin of 1 is written as the tag (8 << 3) | 0 = 64 followed by the byte 1.
        var maxTo = obj.maxTo;
        if (maxTo != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(maxTo, writer);
        }

        var chickenKoin = obj.chickenKoin;
        if (chickenKoin != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(chickenKoin, writer);
        }

        var roomId = obj.roomId;
        if (roomId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(roomId, writer);
        }

        var tableName = obj.tableName;
        if (tableName != null)
        {
            // Null and the empty string both mean unset here, so an empty tableName is never sent.
            // On reading, a message without field 10 leaves tableName unassigned rather than
            // setting it to "".
            if (tableName != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tableName, writer);
            }

        }

        var turn = obj.turn;
        if (turn != null)
        {
            // turn follows the same rule as tableName and uses the tag (11 << 3) | 2 = 90 when
            // present.
            if (turn != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(turn, writer);
            }

        }

        var cards = obj.aCard;
        // The card list is written unpacked: every element gets its own field-12 header, with tag
        // (12 << 3) | 0 = 96. Cards [5, 7, 9] become the six bytes 96, 5, 96, 7, 96, 9.
        // Zero-valued cards are still written, because the zero check applies only to single
        // scalar fields and not to list elements.
        if (cards != null)
        {
            System.Collections.Generic.List<int>.Enumerator cardEnumerator = cards.GetEnumerator();
            try
            {
                while (cardEnumerator.MoveNext())
                {
                    var card = cardEnumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(card, writer);
                }
            }
            finally
            {
                cardEnumerator.Dispose();
            }
        }

        // Re-emits the unknown fields that Read stored through AppendExtensionData. This lets
        // fields this code does not recognize survive a read-then-write cycle, and they always
        // follow all known fields.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads a JoinTableResponse from the current message or sub-item. It merges into obj when one
    /// is passed, and otherwise creates an instance on demand. Headers are consumed until
    /// ReadFieldHeader returns zero, which marks the end of the enclosing message. The result is
    /// never null.
    /// </summary>
    private static bem.proto.JoinTableResponse Read(bem.proto.JoinTableResponse obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        // Field 1 is handled in the else branch at the bottom. Every other number, known or not,
        // passes through this chain of tests first.
        while ((field = reader.ReadFieldHeader()) > 0)
            if (field != 1)
            {
                if (field == 2)
                {
                    // Each branch creates the instance lazily and registers it with NoteObject
                    // before the first assignment, so the reader tracks the same object that is
                    // finally returned. The block repeats in every branch because any field may
                    // arrive first.
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.JoinTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var blind = reader.ReadInt64();
                    // When field 2 occurs more than once, each occurrence overwrites blind, so the
                    // last value on the wire wins. The same holds for every single scalar or
                    // string field in this method.
                    obj.blind = blind;
                }
                else if (field == 3)
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.JoinTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var speedType = reader.ReadInt32();
                    obj.speedType = speedType;
                }
                else if (field == 4)
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.JoinTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var questionNumber = reader.ReadInt32();
                    obj.olpCurrentQuestionNumber = questionNumber;
                }
                else if (field == 5)
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.JoinTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var totalQuestion = reader.ReadInt32();
                    obj.olpTotalQuestion = totalQuestion;
                }
                else if (field == 6)
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.JoinTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    // Field 6 merges rather than replaces. The existing olpCurrentQuestion,
                    // possibly null, is passed into the nested Read so its fields can be filled in
                    // place. The result is stored back only when it is non-null.
                    var existingQuestion = obj.olpCurrentQuestion;
                    // The token from StartSubItem bounds the nested Read to this field's
                    // length-prefixed block. EndSubItem closes that block and returns reading to
                    // the enclosing message, so the pair must stay balanced.
                    var questionToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var readQuestion = Read(existingQuestion, reader);
                    ProtoBuf.ProtoReader.EndSubItem(questionToken, reader);
                    var question = readQuestion;
                    if ((object)question != null)
                    {
                        obj.olpCurrentQuestion = question;
                    }

                }
                else if (field == 7)
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.JoinTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var maxTo = reader.ReadInt64();
                    obj.maxTo = maxTo;
                }
                else if (field == 8)
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.JoinTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var chickenKoin = reader.ReadInt64();
                    obj.chickenKoin = chickenKoin;
                }
                else if (field == 9)
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.JoinTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var roomId = reader.ReadInt32();
                    obj.roomId = roomId;
                }
                else if (field == 10)
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.JoinTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var tableName = reader.ReadString();
                    // The null guard keeps a null read from overwriting an existing tableName. An
                    // empty string on the wire is stored as "".
                    if (tableName != null)
                    {
                        obj.tableName = tableName;
                    }

                }
                else if (field == 11)
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.JoinTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var turn = reader.ReadString();
                    if (turn != null)
                    {
                        obj.turn = turn;
                    }

                }
                else if (field == 12)
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.JoinTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var cards = obj.aCard;
                    if (cards == null)
                    {
                        cards = new System.Collections.Generic.List<int>();
                    }

                    // Field 12 is accepted in both encodings. With a Variant wire type each value
                    // has its own header, and TryReadFieldHeader keeps consuming consecutive
                    // field-12 headers in one pass. With the String wire type the values are
                    // packed: bytes 98, 3, 5, 7, 9 give tag (12 << 3) | 2 = 98, length 3, and the
                    // values 5, 7 and 9.
                    if (reader.WireType != ProtoBuf.WireType.String)
                    {
                        do
                        {
                            cards.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(reader.FieldNumber));
                    }
                    else
                    {
                        var packedToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // HasSubValue stays true while bytes remain inside the packed block. Each
                        // iteration reads one varint, and the loop stops at the block's end, so an
                        // empty block (length 0) adds nothing.
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                            cards.Add(reader.ReadInt32());
                        ProtoBuf.ProtoReader.EndSubItem(packedToken, reader);
                    }
                }
                else
                {
                    // Any field number other than 1 to 12 is stored as extension data on obj
                    // rather than skipped. This is what lets the Write overload reproduce such
                    // fields unchanged.
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.JoinTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    reader.AppendExtensionData(obj);
                }

            }
            else
            {
                // For field 1, each player is read into a fresh GambPlayer and appended in wire
                // order; passing null makes the nested Read create it. The do-while consumes a run
                // of consecutive field-1 entries at once, and a later interleaved run enters this
                // branch again.
                if ((object)obj == null)
                {
                    var instance = new bem.proto.JoinTableResponse();
                    ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    obj = instance;
                }

                var players = obj.lstPlayer;
                if (players == null)
                {
                    players = new System.Collections.Generic.List<bem.proto.GambPlayer>();
                }

                do
                {
                    var target = players;
                    var playerToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var player = Read((bem.proto.GambPlayer)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(playerToken, reader);
                    target.Add(player);
                }
                while (reader.TryReadFieldHeader(reader.FieldNumber));
            }

        // This is reached with obj still null only when the input held no fields at all. Creating
        // the instance here ensures an empty sub-message still yields an object.
        if ((object)obj == null)
        {
            var instance = new bem.proto.JoinTableResponse();
            ProtoBuf.ProtoReader.NoteObject(instance, reader);
            obj = instance;
        }

        return obj;
    }
    /// <summary>
    /// Writes a ListAction as one repeated message field, each Action becoming its own
    /// length-delimited field-1 entry, followed by any preserved unknown fields. A null or empty
    /// aAction list writes no field data.
    /// </summary>
    private static void Write(bem.proto.ListAction obj, ProtoBuf.ProtoWriter writer)
    {
        // This is the same exact-type guard as for JoinTableResponse: a subclass of ListAction
        // throws before anything is written.
        if ((object)obj.GetType() != typeof(bem.proto.ListAction)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(bem.proto.ListAction), obj.GetType());
        var actions = obj.aAction;
        if (actions != null)
        {
            System.Collections.Generic.List<bem.proto.Action>.Enumerator actionEnumerator = actions.GetEnumerator();
            try
            {
                while (actionEnumerator.MoveNext())
                {
                    var action = actionEnumerator.Current;
                    // Each action uses tag (1 << 3) | 2 = 10. The Action overload of Write fills
                    // the sub-item between StartSubItem and EndSubItem.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    var actionToken = ProtoBuf.ProtoWriter.StartSubItem(action, writer);
                    Write(action, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(actionToken, writer);
                }
            }
            finally
            {
                actionEnumerator.Dispose();
            }
        }

        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads a ListAction. Field-1 entries are decoded as Action messages in order, and anything
    /// else goes to extension data. An empty input still returns a new, noted instance.
    /// </summary>
    private static bem.proto.ListAction Read(bem.proto.ListAction obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
            if (field == 1)
            {
                if ((object)obj == null)
                {
                    var instance = new bem.proto.ListAction();
                    ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    obj = instance;
                }

                var actions = obj.aAction;
                if (actions == null)
                {
                    actions = new System.Collections.Generic.List<bem.proto.Action>();
                }

                do
                {
                    var target = actions;
                    var actionToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Passing null makes the Action Read build a new object for each entry.
                    // Successive entries are therefore never merged into one another, even though
                    // they share a field number.
                    var action = Read((bem.proto.Action)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(actionToken, reader);
                    target.Add(action);
                }
                while (reader.TryReadFieldHeader(reader.FieldNumber));
            }
            else
            {
                if ((object)obj == null)
                {
                    var instance = new bem.proto.ListAction();
                    ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    obj = instance;
                }

                reader.AppendExtensionData(obj);
            }

        if ((object)obj == null)
        {
            var instance = new bem.proto.ListAction();
            ProtoBuf.ProtoReader.NoteObject(instance, reader);
            obj = instance;
        }

        return obj;
    }
    /// <summary>
    /// Writes a ListAvatarResponse as two repeated message fields: avatars under field 1 and items
    /// under field 2, each element framed as its own length-delimited entry, then the preserved
    /// unknown fields. All avatars precede all items in the output.
    /// </summary>
    private static void Write(bem.proto.ListAvatarResponse obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != typeof(bem.proto.ListAvatarResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(bem.proto.ListAvatarResponse), obj.GetType());
        var avatars = obj.lstAvatar;
        if (avatars != null)
        {
            System.Collections.Generic.List<bem.proto.Avatar>.Enumerator avatarEnumerator = avatars.GetEnumerator();
            try
            {
                while (avatarEnumerator.MoveNext())
                {
                    var avatar = avatarEnumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    var avatarToken = ProtoBuf.ProtoWriter.StartSubItem(avatar, writer);
                    Write(avatar, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(avatarToken, writer);
                }
            }
            finally
            {
                avatarEnumerator.Dispose();
            }
        }

        var items = obj.lstItem;
        if (items != null)
        {
            System.Collections.Generic.List<bem.proto.Item>.Enumerator itemEnumerator = items.GetEnumerator();
            try
            {
                while (itemEnumerator.MoveNext())
                {
                    var item = itemEnumerator.Current;
                    // Items use tag (2 << 3) | 2 = 18 per element. A null or empty lstItem writes
                    // nothing.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    var itemToken = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                    Write(item, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(itemToken, writer);
                }
            }
            finally
            {
                itemEnumerator.Dispose();
            }
        }

        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads a ListAvatarResponse. Avatar and item entries may be interleaved on the wire, and each
    /// run of consecutive same-number entries is consumed by one do-while before the outer loop
    /// reads the next header.
    /// </summary>
    private static bem.proto.ListAvatarResponse Read(bem.proto.ListAvatarResponse obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
            if (field != 1)
            {
                if (field == 2)
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.ListAvatarResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var items = obj.lstItem;
                    if (items == null)
                    {
                        items = new System.Collections.Generic.List<bem.proto.Item>();
                    }

                    do
                    {
                        var target = items;
                        var itemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each Item is read into a new object, so two item entries never merge.
                        var item = Read((bem.proto.Item)null, reader);
                        ProtoBuf.ProtoReader.EndSubItem(itemToken, reader);
                        target.Add(item);
                    }
                    while (reader.TryReadFieldHeader(reader.FieldNumber));
                }
                else
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.ListAvatarResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    reader.AppendExtensionData(obj);
                }

            }
            else
            {
                if ((object)obj == null)
                {
                    var instance = new bem.proto.ListAvatarResponse();
                    ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    obj = instance;
                }

                var avatars = obj.lstAvatar;
                if (avatars == null)
                {
                    avatars = new System.Collections.Generic.List<bem.proto.Avatar>();
                }

                do
                {
                    var target = avatars;
                    var avatarToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var avatar = Read((bem.proto.Avatar)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(avatarToken, reader);
                    target.Add(avatar);
                }
                while (reader.TryReadFieldHeader(reader.FieldNumber));
            }

        if ((object)obj == null)
        {
            var instance = new bem.proto.ListAvatarResponse();
            ProtoBuf.ProtoReader.NoteObject(instance, reader);
            obj = instance;
        }

        return obj;
    }
    /// <summary>
    /// Writes a ListGambRoomResponse: four integer lists and one string list as repeated fields,
    /// plus a single gameType string. Numbers do not follow the list names: lstRoom1 to lstRoom3
    /// are fields 1 to 3, gameType is 4, lstRoom4 is 5 and lstRoom5 is 6. Changing any number here
    /// needs the same change in Read.
    /// </summary>
    private static void Write(bem.proto.ListGambRoomResponse obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != typeof(bem.proto.ListGambRoomResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(bem.proto.ListGambRoomResponse), obj.GetType());
        var rooms1 = obj.lstRoom1;
        if (rooms1 != null)
        {
            System.Collections.Generic.List<int>.Enumerator rooms1Enumerator = rooms1.GetEnumerator();
            try
            {
                while (rooms1Enumerator.MoveNext())
                {
                    var room = rooms1Enumerator.Current;
                    // Integer lists are written unpacked, one Variant header per element, using
                    // tag (1 << 3) | 0 = 8 for lstRoom1. Zero elements are still written, so a
                    // list [0, 2] becomes 8, 0, 8, 2.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(room, writer);
                }
            }
            finally
            {
                rooms1Enumerator.Dispose();
            }
        }

        var rooms2 = obj.lstRoom2;
        if (rooms2 != null)
        {
            System.Collections.Generic.List<int>.Enumerator rooms2Enumerator = rooms2.GetEnumerator();
            try
            {
                while (rooms2Enumerator.MoveNext())
                {
                    var room = rooms2Enumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(room, writer);
                }
            }
            finally
            {
                rooms2Enumerator.Dispose();
            }
        }

        var rooms3 = obj.lstRoom3;
        if (rooms3 != null)
        {
            System.Collections.Generic.List<int>.Enumerator rooms3Enumerator = rooms3.GetEnumerator();
            try
            {
                while (rooms3Enumerator.MoveNext())
                {
                    var room = rooms3Enumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(room, writer);
                }
            }
            finally
            {
                rooms3Enumerator.Dispose();
            }
        }

        var gameType = obj.gameType;
        if (gameType != null)
        {
            // A null or empty gameType is omitted; otherwise it is written with tag (4 << 3) | 2 =
            // 34.
            if (gameType != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(gameType, writer);
            }

        }

        var rooms4 = obj.lstRoom4;
        if (rooms4 != null)
        {
            // lstRoom4 holds strings under field 5, with tag (5 << 3) | 2 = 42. Unlike gameType,
            // its elements are not checked for emptiness, so an empty string element is still
            // written as a zero-length entry.
            System.Collections.Generic.List<string>.Enumerator rooms4Enumerator = rooms4.GetEnumerator();
            try
            {
                while (rooms4Enumerator.MoveNext())
                {
                    var room = rooms4Enumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(room, writer);
                }
            }
            finally
            {
                rooms4Enumerator.Dispose();
            }
        }

        var rooms5 = obj.lstRoom5;
        if (rooms5 != null)
        {
            System.Collections.Generic.List<int>.Enumerator rooms5Enumerator = rooms5.GetEnumerator();
            try
            {
                while (rooms5Enumerator.MoveNext())
                {
                    var room = rooms5Enumerator.Current;
                    // lstRoom5 is written under field 6 with tag (6 << 3) | 0 = 48, one entry per
                    // element.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                    ProtoBuf.ProtoWriter.WriteInt32(room, writer);
                }
            }
            finally
            {
                rooms5Enumerator.Dispose();
            }
        }

        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads a ListGambRoomResponse through a chain of not-equal tests. The innermost branch,
    /// reached when the number is none of 1 to 6, stores the field as extension data. Every
    /// integer-list branch accepts both the unpacked and the packed encoding.
    /// </summary>
    private static bem.proto.ListGambRoomResponse Read(bem.proto.ListGambRoomResponse obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
            if (field != 1)
            {
                if (field != 2)
                {
                    if (field != 3)
                    {
                        if (field != 4)
                        {
                            if (field != 5)
                            {
                                if (field != 6)
                                {
                                    if ((object)obj == null)
                                    {
                                        var instance = new bem.proto.ListGambRoomResponse();
                                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                                        obj = instance;
                                    }

                                    reader.AppendExtensionData(obj);
                                }
                                else
                                {
                                    if ((object)obj == null)
                                    {
                                        var instance = new bem.proto.ListGambRoomResponse();
                                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                                        obj = instance;
                                    }

                                    var rooms5 = obj.lstRoom5;
                                    if (rooms5 == null)
                                    {
                                        rooms5 = new System.Collections.Generic.List<int>();
                                    }

                                    // As with cards, a String wire type means a packed block of
                                    // varints under field 6, and any other wire type means one
                                    // value per header.
                                    if (reader.WireType != ProtoBuf.WireType.String)
                                    {
                                        do
                                        {
                                            rooms5.Add(reader.ReadInt32());
                                        }
                                        while (reader.TryReadFieldHeader(reader.FieldNumber));
                                    }
                                    else
                                    {
                                        var packedToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                                            rooms5.Add(reader.ReadInt32());
                                        ProtoBuf.ProtoReader.EndSubItem(packedToken, reader);
                                    }
                                }

                            }
                            else
                            {
                                if ((object)obj == null)
                                {
                                    var instance = new bem.proto.ListGambRoomResponse();
                                    ProtoBuf.ProtoReader.NoteObject(instance, reader);
                                    obj = instance;
                                }

                                var rooms4 = obj.lstRoom4;
                                if (rooms4 == null)
                                {
                                    rooms4 = new System.Collections.Generic.List<string>();
                                }

                                // Strings cannot be packed, so field 5 is always read one entry
                                // per header. TryReadFieldHeader consumes each consecutive field-5
                                // entry in the same pass.
                                do
                                    rooms4.Add(reader.ReadString());
                                while (reader.TryReadFieldHeader(reader.FieldNumber));
                            }

                        }
                        else
                        {
                            if ((object)obj == null)
                            {
                                var instance = new bem.proto.ListGambRoomResponse();
                                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                                obj = instance;
                            }

                            // The last gameType on the wire wins, and the null guard keeps an
                            // existing value when nothing is read.
                            var gameType = reader.ReadString();
                            if (gameType != null)
                            {
                                obj.gameType = gameType;
                            }

                        }

                    }
                    else
                    {
                        if ((object)obj == null)
                        {
                            var instance = new bem.proto.ListGambRoomResponse();
                            ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }

                        var rooms3 = obj.lstRoom3;
                        if (rooms3 == null)
                        {
                            rooms3 = new System.Collections.Generic.List<int>();
                        }

                        if (reader.WireType != ProtoBuf.WireType.String)
                        {
                            do
                            {
                                rooms3.Add(reader.ReadInt32());
                            }
                            while (reader.TryReadFieldHeader(reader.FieldNumber));
                        }
                        else
                        {
                            var packedToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                                rooms3.Add(reader.ReadInt32());
                            ProtoBuf.ProtoReader.EndSubItem(packedToken, reader);
                        }
                    }

                }
                else
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.ListGambRoomResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var rooms2 = obj.lstRoom2;
                    if (rooms2 == null)
                    {
                        rooms2 = new System.Collections.Generic.List<int>();
                    }

                    if (reader.WireType != ProtoBuf.WireType.String)
                    {
                        do
                        {
                            rooms2.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(reader.FieldNumber));
                    }
                    else
                    {
                        var packedToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                            rooms2.Add(reader.ReadInt32());
                        ProtoBuf.ProtoReader.EndSubItem(packedToken, reader);
                    }
                }

            }
            else
            {
                if ((object)obj == null)
                {
                    var instance = new bem.proto.ListGambRoomResponse();
                    ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    obj = instance;
                }

                var rooms1 = obj.lstRoom1;
                if (rooms1 == null)
                {
                    rooms1 = new System.Collections.Generic.List<int>();
                }

                // In packed form, field 1 arrives as tag (1 << 3) | 2 = 10, then a length, then
                // the varints; in unpacked form it arrives as repeated tag-8 entries. Both paths
                // append in wire order, so a mix of the two forms in one message keeps every
                // value.
                if (reader.WireType != ProtoBuf.WireType.String)
                {
                    do
                    {
                        rooms1.Add(reader.ReadInt32());
                    }
                    while (reader.TryReadFieldHeader(reader.FieldNumber));
                }
                else
                {
                    var packedToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        rooms1.Add(reader.ReadInt32());
                    ProtoBuf.ProtoReader.EndSubItem(packedToken, reader);
                }
            }

        if ((object)obj == null)
        {
            var instance = new bem.proto.ListGambRoomResponse();
            ProtoBuf.ProtoReader.NoteObject(instance, reader);
            obj = instance;
        }

        return obj;
    }
    /// <summary>
    /// Writes a ListGambTableResponse: tables as repeated field 1, then balance, reqId and
    /// gameCode, then the preserved unknown fields.
    /// </summary>
    private static void Write(bem.proto.ListGambTableResponse obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != typeof(bem.proto.ListGambTableResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(bem.proto.ListGambTableResponse), obj.GetType());
        var tables = obj.lstTable;
        if (tables != null)
        {
            System.Collections.Generic.List<bem.proto.GambTable>.Enumerator tableEnumerator = tables.GetEnumerator();
            try
            {
                while (tableEnumerator.MoveNext())
                {
                    var table = tableEnumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    var tableToken = ProtoBuf.ProtoWriter.StartSubItem(table, writer);
                    Write(table, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(tableToken, writer);
                }
            }
            finally
            {
                tableEnumerator.Dispose();
            }
        }

        var balance = obj.balance;
        // balance is written unconditionally, unlike reqId and gameCode. A balance of 0 still
        // produces the two bytes 16, 0 (tag (2 << 3) | 0, then varint 0), so output from this
        // method always carries field 2.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(balance, writer);
        var reqId = obj.reqId;
        // A zero reqId is omitted; reqId = 7 becomes the tag (3 << 3) | 0 = 24 followed by the
        // byte 7.
        if (reqId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(reqId, writer);
        }

        var gameCode = obj.gameCode;
        if (gameCode != null)
        {
            // A null or empty gameCode is omitted; otherwise it is written with tag (4 << 3) | 2 =
            // 34.
            if (gameCode != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(gameCode, writer);
            }

        }

        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads a ListGambTableResponse. Field 1 appends tables, fields 2 and 3 overwrite balance and
    /// reqId, field 4 sets gameCode when non-null, and any other number goes to extension data.
    /// </summary>
    private static bem.proto.ListGambTableResponse Read(bem.proto.ListGambTableResponse obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
            if (field != 1)
            {
                if (field != 2)
                {
                    if (field != 3)
                    {
                        if (field != 4)
                        {
                            if ((object)obj == null)
                            {
                                var instance = new bem.proto.ListGambTableResponse();
                                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                                obj = instance;
                            }

                            reader.AppendExtensionData(obj);
                        }
                        else
                        {
                            if ((object)obj == null)
                            {
                                var instance = new bem.proto.ListGambTableResponse();
                                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                                obj = instance;
                            }

                            var gameCode = reader.ReadString();
                            if (gameCode != null)
                            {
                                obj.gameCode = gameCode;
                            }

                        }

                    }
                    else
                    {
                        if ((object)obj == null)
                        {
                            var instance = new bem.proto.ListGambTableResponse();
                            ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }

                        var reqId = reader.ReadInt32();
                        obj.reqId = reqId;
                    }

                }
                else
                {
                    if ((object)obj == null)
                    {
                        var instance = new bem.proto.ListGambTableResponse();
                        ProtoBuf.ProtoReader.NoteObject(instance, reader);
                        obj = instance;
                    }

                    var balance = reader.ReadInt64();
                    obj.balance = balance;
                }

            }
            else
            {
                if ((object)obj == null)
                {
                    var instance = new bem.proto.ListGambTableResponse();
                    ProtoBuf.ProtoReader.NoteObject(instance, reader);
                    obj = instance;
                }

                var tables = obj.lstTable;
                if (tables == null)
                {
                    tables = new System.Collections.Generic.List<bem.proto.GambTable>();
                }

                do
                {
                    var target = tables;
                    var tableToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Each table entry is decoded into a new GambTable, so repeated entries never
                    // merge.
                    var table = Read((bem.proto.GambTable)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(tableToken, reader);
                    target.Add(table);
                }
                while (reader.TryReadFieldHeader(reader.FieldNumber));
            }

        if ((object)obj == null)
        {
            var instance = new bem.proto.ListGambTableResponse();
            ProtoBuf.ProtoReader.NoteObject(instance, reader);
            obj = instance;
        }

        return obj;
    }
    /// <summary>
    /// Writes a ListMessageResponse: messages as repeated field 1, then four 32-bit values that are
    /// written even when zero, then the preserved unknown fields.
    /// </summary>
    private static void Write(bem.proto.ListMessageResponse obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != typeof(bem.proto.ListMessageResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(bem.proto.ListMessageResponse), obj.GetType());
        var messages = obj.lstMessage;
        if (messages != null)
        {
            System.Collections.Generic.List<bem.proto.Message>.Enumerator messageEnumerator = messages.GetEnumerator();
            try
            {
                while (messageEnumerator.MoveNext())
                {
                    var message = messageEnumerator.Current;
                    // Each message uses tag (1 << 3) | 2 = 10 and is framed by its own Start/End
                    // sub-item pair.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    var messageToken = ProtoBuf.ProtoWriter.StartSubItem(message, writer);
                    Write(message, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(messageToken, writer);
                }
            }
            finally
            {
                messageEnumerator.Dispose();
            }
        }

        var total = obj.total;
        // total, messageConfig, page and totalPage each get an unconditional Variant entry under
        // fields 2 to 5. With all four at zero, the tail is the eight bytes 16, 0, 24, 0, 32, 0,
        // 40, 0. A negative value takes ten bytes, because a negative int32 is sign-extended to 64
        // bits in a varint.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(total, writer);
        var messageConfig = obj.messageConfig;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(messageConfig, writer);
        var page = obj.page;
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(page, writer);
        var totalPage = obj.totalPage;
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(totalPage, writer);
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
}
