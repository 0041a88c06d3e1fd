using System.Collections.Generic;
using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class CommonPokerProto : IExtensible
	{
		public List<int> aCard = new List<int>();
		public List<long> aMoney = new List<long>();

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
