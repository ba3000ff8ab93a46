/*
 * Base for JSON value types: each subclass passes its fixed JsonTypeCode to the constructor,
 * exposes it read-only and supplies its own Write.
 */
using System;

namespace FlashPack.JSON
{
    [Serializable()]
    public abstract class JsonTypeSkeleton : IJsonType
    {
        private readonly JsonTypeCode _typeCode;

        public abstract void Write(IJsonWriter writer);

        protected JsonTypeSkeleton(JsonTypeCode typeCode)
        {
            this._typeCode = typeCode;
        }

        public JsonTypeCode JsonTypeCode { get { return this._typeCode; } }

    }
}
