using System;
using System.Globalization;

namespace FlashPack.JSON
{
    /// <summary>
    /// Represents a JSON number.
    /// </summary>
    [Serializable]
    public sealed class JsonNumber : JsonTypeSkeleton
    {
        private readonly double _value;

        public JsonNumber(double value)
            : base(JsonTypeCode.Number)
        {
            this._value = value;
        }

        public override void Write(IJsonWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            writer.WriteValue(ToString());
        }

        public override string ToString()
        {
            return this._value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
