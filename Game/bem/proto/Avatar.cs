using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class Avatar : IExtensible
	{
		public int id;
		public string name;
		public string image;
		public int price;

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
