using System;

namespace FlashPack.JSON
{
    /// <summary>
    /// Represents the JSON values true and false.
    /// </summary>
    [Serializable]
    public sealed class JsonBoolean : JsonTypeSkeleton
    {
        public static readonly JsonBoolean True = new JsonBoolean(true);

        public static readonly JsonBoolean False = new JsonBoolean(false);

        private readonly bool _value;

        private JsonBoolean(bool value)
            : base(JsonTypeCode.Boolean)
        {
            this._value = value;
        }

        public static JsonBoolean Get(bool value)
        {
            return value ? True : False;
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
            return this._value ? "true" : "false";
        }
    }
}
