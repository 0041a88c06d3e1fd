/*
 * One player's record as a protobuf-net message, holding fields for several games side by side.
 * Its lists and most of its strings start empty rather than null, but username does not.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class GambPlayer : IExtensible
	{
		public int id;
		public string username;
		public int gender;
		public List<int> lstAvatarId = new List<int>();
		public int seatPosition;
		public long balance;
		public int isHost;
		public int isReady;
		public int isPlaying;
		public long blind;
		public List<int> bacayLstShowCard = new List<int>();
		public int tlNumCardLeft;
		public List<int> phomLstPlayCard = new List<int>();
		public List<int> phomLstStealCard = new List<int>();
		public List<int> phomLstShowCard = new List<int>();
		public int olpCurrentAnswer;
		public int olpPoint;
		public int quiter;
		public int isUpBo;
		public string imgAvatar = "";
		public int level;
		public List<int> userCard = new List<int>();
		public string screenName = "";
		public long pokerMoney;
		public int pokerStatus;
		public long pokerPotMoney;
		public string desc = "";
		public int star;

		/// <summary>
		/// Holds extension data for protobuf-net, staying null until GetExtensionObject is called
		/// with createIfMissing true.
		/// </summary>
		private IExtension extensionObject;

		/// <summary>
		/// Implemented explicitly, so callers reach it only through an IExtensible reference.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
