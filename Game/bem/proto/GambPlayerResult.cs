using System.Collections.Generic;
using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class GambPlayerResult : IExtensible
	{
		public string username;
		public long balance;
		public long money;
		public int point;
		public List<int> lstCardId = new List<int>();
		public long position;
		public int tlThoi;
		public int bigWinner;

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
