namespace Plugin.NFC
{
    /// <summary>
    /// Interface of the tag wrapper, can be extended with additional information like SystemCode, IDm
    /// or whatever information might be interesting for you
    /// </summary>
    public interface ITagInfo
    {
        /// <summary>
        /// Gets the identifier of the tag.
        /// </summary>
        /// <value>The identifier.</value>
        byte[] Identifier { get; }

        /// <summary>
        /// Gets the serial number of the tag. May be empty on recent Android platforms.
        /// </summary>
        /// <value>The serial number.</value>
        /// <remarks>From Android on pre-Lollipop, the serial number is always returned.</remarks>
        string SerialNumber { get; }

        /// <summary>
        /// Gets a value indicating if the underlying tag technology is writable
        /// </summary>
        /// <value><c>true</c> if this instance is writable; otherwise, <c>false</c>.</value>
        bool IsWritable { get; set; }

        /// <summary>
        /// CHecks if the tag is supported by the SDK + iOS version and some more things
        /// </summary>
        /// <value><c>true</c> if this instance is supported; otherwise, <c>false</c>.</value>
        bool IsSupported { get; }
    }
}
