namespace FlashPack.JSON
{
    /// <summary>
    /// Receives the parts of JSON values as they are written.
    /// </summary>
    public interface IJsonWriter
    {
        void WriteBeginArray();

        void WriteEndArray();

        void WriteBeginObject();

        void WriteEndObject();

        /// <summary>
        /// Writes the name of the next member of an object.
        /// </summary>
        void WriteMember(string name);

        /// <summary>
        /// Writes a string, to be quoted and escaped by the writer.
        /// </summary>
        void WriteString(string value);

        /// <summary>
        /// Writes a literal value: a number, true, false or null.
        /// </summary>
        void WriteValue(string value);
    }
}
