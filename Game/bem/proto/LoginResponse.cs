using System.Collections.Generic;
using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class LoginResponse : IExtensible
	{
		public Version version;
		public List<SmsSyntax> smsNap = new List<SmsSyntax>();
		public User user;
		public int seedCode;
		public bool genSeed;
		public int eventType;
		public string eventDesc = "";
		public string eventUrl = "";
		public List<string> lstDisableGame = new List<string>();
		public string authentic = "";
		public SmsSyntax vipSMS;
		public bool thecao;
		public string vipMsg = "";
		public string lagInfor = "";
		public bool hasKM;
		public int payment;
		public int unreadMsg;

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
