using System;
using System.Collections.Generic;

namespace FlashPack.JSON
{
    /// <summary>
    /// Represents a JSON object: names, each mapped to an IJsonType.
    /// </summary>
    public class JsonObject : Dictionary<string, IJsonType>, IJsonType
    {
        public JsonTypeCode JsonTypeCode
        {
            get
            {
                return JsonTypeCode.Object;
            }
        }

        public void Write(IJsonWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            writer.WriteBeginObject();
            foreach (KeyValuePair<string, IJsonType> member in this)
            {
                writer.WriteMember(member.Key);
                member.Value.Write(writer);
            }
            writer.WriteEndObject();
        }
    }
}
