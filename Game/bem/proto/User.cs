/*
 * Carries one user's fields as a protobuf-net message: ints and longs default to zero, username
 * and lstAvatarId to null, the other strings to "" and exp to an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class User : IExtensible
	{
		public int id;
		public string username;
		public CommonVectorValue lstAvatarId;
		public long balance;
		public int gender;
		public int status;
		public int online;
		public int roomId;
		public string roomName = "";
		public int tableId;
		public string tableName = "";
		public string gameName = "";
		public int god;
		public int winMatch;
		public int looseMatch;
		public int level;
		/// <summary>
		/// Starts as an empty list rather than null, so entries can be added or counted without a
		/// null check.
		/// </summary>
		public List<ExperienceInfo> exp = new List<ExperienceInfo>();
		public int quiter;
		public string guildName = "";
		public string guildIcon = "";
		public string imgAvatar = "";
		public string experience = "";
		public int deuceMatch;
		public string mobile = "";
		public string userStatus = "";
		public string name = "";
		public string relationship = "";
		public string birthday = "";
		public string address = "";
		public string addtionInfor = "";
		public string screenName = "";
		public string session = "";
		public string email = "";
		public int star;

		/// <summary>
		/// Holds fields that the message does not declare; Extensible.GetExtensionObject creates it
		/// only when createIfMissing is true, so it may stay null.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
