using ProtoBuf;

namespace bem.proto
{
	/// <summary>
	/// Message written and read by BmLibSerializer; the fields carry the numbers its Write and Read give them.
	/// </summary>
	public class GambTable : IExtensible
	{
		public int id;
		public int roomId;
		public long blind;
		public int numPlayer;
		public int maxPlayer;
		public int isPlaying;
		public int isLocked;
		public int isQuick;

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
