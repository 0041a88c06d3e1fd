using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class Action : IExtensible
	{
		public int service;
		public byte[] data;

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
