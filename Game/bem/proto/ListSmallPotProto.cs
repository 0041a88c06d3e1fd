using System.Collections.Generic;
using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class ListSmallPotProto : IExtensible
	{
		public List<SmallPotProto> aPots = new List<SmallPotProto>();
		public List<long> aUserMoney = new List<long>();
		public List<long> aPotMoney = new List<long>();
		public List<int> aShowDown = new List<int>();
		public List<int> communityCard = new List<int>();

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
