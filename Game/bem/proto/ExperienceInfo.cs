using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class ExperienceInfo : IExtensible
	{
		public int level;
		public int looseMatch;
		public int winMatch;
		public int rate;
		public string gameTitle;
		public string experience = "";
		public string deuceMatch = "";
		public int medal;

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
