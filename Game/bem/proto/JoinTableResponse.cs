using System.Collections.Generic;
using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class JoinTableResponse : IExtensible
	{
		public List<GambPlayer> lstPlayer = new List<GambPlayer>();
		public long blind;
		public int speedType;
		public int olpCurrentQuestionNumber;
		public int olpTotalQuestion;
		public OlpQuestion olpCurrentQuestion;
		public long maxTo;
		public long chickenKoin;
		public int roomId;
		public string tableName = "";
		public string turn = "";
		public List<int> aCard = new List<int>();

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
