using System;

namespace FlashPack.JSON
{
    /// <summary>
    /// Represents a JSON string value.
    /// </summary>
    [Serializable]
    public sealed class JsonString : JsonTypeSkeleton
    {
        /// <summary> The empty JSON string </summary>
        public static readonly JsonString Empty = new JsonString(string.Empty);

        private readonly string _value;

        public JsonString(string value)
            : base(JsonTypeCode.String)
        {
            this._value = value ?? string.Empty;
        }

        public override void Write(IJsonWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            writer.WriteString(this._value);
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>the plain value</returns>
        public override string ToString()
        {
            return this._value;
        }
    }
}
