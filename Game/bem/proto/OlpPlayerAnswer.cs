using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class OlpPlayerAnswer : IExtensible
	{
		public string userGiveAnswer;
		public int correct;
		public int answer;
		public int moveNext;
		public OlpQuestion nextQuestion;

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
