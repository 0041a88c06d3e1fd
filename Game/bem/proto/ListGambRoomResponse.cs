using System.Collections.Generic;
using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class ListGambRoomResponse : IExtensible
	{
		public List<int> lstRoom1 = new List<int>();
		public List<int> lstRoom2 = new List<int>();
		public List<int> lstRoom3 = new List<int>();
		public string gameType = "";
		public List<string> lstRoom4 = new List<string>();
		public List<int> lstRoom5 = new List<int>();

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
