using System.Collections.Generic;
using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class GambResultResponse : IExtensible
	{
		public List<GambPlayerResult> lstResult = new List<GambPlayerResult>();
		public string hostPlayer = "";

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
