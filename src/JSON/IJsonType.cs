namespace FlashPack.JSON
{
    /// <summary>
    /// IJsonType is the base of every JSON value.
    /// </summary>
    public interface IJsonType
    {
        /// <summary>
        /// Writes this instance to the specified writer.
        /// </summary>
        void Write(IJsonWriter writer);

        /// <summary>
        /// The kind of this JSON value.
        /// </summary>
        JsonTypeCode JsonTypeCode { get; }
    }

    /// <summary>
    /// IJsonArray represents a JSON array.
    /// </summary>
    public interface IJsonArray : IJsonType
    {
    }

    /// <summary>
    /// IJsonNull represents the JSON null value.
    /// </summary>
    public interface IJsonNull : IJsonType
    {
    }
}
