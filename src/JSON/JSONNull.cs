using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace FlashPack.JSON
{
    /// <summary>
	/// Represents the JSON null Value type as specified by http://json.org/ and ECMA-404 
	/// JSON Data Interchange Standard 1st Edition / October 2013 
	/// http://www.ecma-international.org/publications/files/ECMA-ST/ECMA-404.pdf.
	/// </summary>
	[Serializable]
    [DebuggerDisplay("JsonNull")]
    public sealed class JsonNull : JsonTypeSkeleton, IJsonNull, IObjectReference
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonNull"/> class.
        /// </summary>
        private JsonNull()
            : base(JsonTypeCode.Null)
        {
        }

        /// <summary> JSON null string </summary>
        public const string NullString = "null";

        /// <summary>
        /// Represents the JSON null Value type as specified by http://json.org/ and ECMA-404
        /// JSON Data Interchange Standard 1st Edition / October 2013 
        /// http://www.ecma-international.org/publications/files/ECMA-ST/ECMA-404.pdf.
        /// </summary>
        public static readonly JsonNull Null = new JsonNull();



        /// <summary>
        /// Writes this instance to the specified writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <exception cref="System.ArgumentNullException">writer</exception>
        public override void Write(IJsonWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            // This writes the bare NullString text, and ToString returns the same text, so both
            // forms agree.
            writer.WriteValue(NullString);
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>a json null string</returns>
        public override string ToString()
        {
            return NullString;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Only an exact JsonNull passes here. Any two JsonNull instances then compare equal.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((JsonNull)obj);
        }

        /// <summary>
        /// Determines whether the specified JsonNull is equal to this instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns><c>true</c> if the specified JsonNull is equal to this instance; otherwise, <c>false</c>.</returns>
        public bool Equals(JsonNull other)
        {
            // Every JsonNull equals every other, so only the null check decides.
            return other != null;
        }

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns><c>true</c> if the specified IJsonNull is equal to this instance; otherwise, <c>false</c>.</returns>
        public bool Equals(IJsonNull other)
        {
            // Any IJsonNull implementation counts as equal here. Equals(object) is stricter,
            // because it also requires the exact JsonNull type.
            return other != null;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>a hash code for this instance</returns>
        public override int GetHashCode()
        {
            // http://stackoverflow.com/a/263416/8291
            return 910256463;
        }

        /// <summary>
        /// Map the specified <paramref name="value"/> to either <see cref="Null"/> if null or JSON null;
        /// or to <paramref name="value"/> if not null nor JSON null.
        /// </summary>
        /// <typeparam name="T">Type returned by function; must implement IJsonType</typeparam>
        /// <param name="value">value to be mapped</param>
        /// <returns>Mapped <paramref name="value"/></returns>
        public static T Map<T>(IJsonType value)
            where T : IJsonType
        {
            // if Value is null or a JSON null
            if (value == null || value.JsonTypeCode == JsonTypeCode.Null)
            {
                // A null reference and a JSON null both become default(T), so for reference types
                // the caller sees null either way. Any other value is cast directly and throws
                // InvalidCastException if it is not a T.
                return default(T);
            }
            return (T)value;
        }

        #region Backward Compatibility

        /// <summary>
        /// Deserialization builds a fresh JsonNull and then asks it for its real object. Returning
        /// Null swaps that copy for the static instance.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        object System.Runtime.Serialization.IObjectReference.GetRealObject(StreamingContext context)
        {
            return Null;
        }

        #endregion
    }
}
