using System.Collections.Generic;
using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class DealHoleCards : IExtensible
	{
		public int dealerPosition;
		public long smallBlind;
		public long bigBlind;
		public long smallBlindPos;
		public List<long> bigBlindPos = new List<long>();
		public List<int> listUser = new List<int>();
		public List<int> cards = new List<int>();
		public List<long> turn = new List<long>();
		public List<string> aUsername = new List<string>();

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
