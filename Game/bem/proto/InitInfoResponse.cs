using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class InitInfoResponse : IExtensible
	{
		public SmsSyntax smsDK;
		public SmsSyntax smsRecoverPwd;
		public SmsSyntax smsTang;
		public bool hasError;
		public string message = "";

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
