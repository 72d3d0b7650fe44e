namespace Plugin.NFC
{
	public class TagInfo : ITagInfo
	{
		public TagInfo()
		{
			IsSupported = true;
		}

		/// <summary>
		/// IsSupported follows isNdef here, while the parameterless constructor always marks the
		/// tag supported.
		/// </summary>
		public TagInfo(byte[] identifier, bool isNdef = true)
		{
			Identifier = identifier;
			IsSupported = isNdef;
		}

		public byte[] Identifier { get; }
		public string SerialNumber { get; }
		public bool IsWritable { get; set; }
		public bool IsSupported { get; private set; }
	}
}
