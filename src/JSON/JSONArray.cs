using System;
using System.Collections.ObjectModel;

namespace FlashPack.JSON
{
    /// <summary>
    /// IJsonArray represents a JSON array (http://en.wikipedia.org/wiki/JSON)
    /// <para></para>
    /// Array structure is represented as square brackets surrounding zero or more values 
    /// (strings, numbers, booleans, arrays or objects, or a null value) seperated by commas.
    /// <para></para>
    /// IJsonArray is a list of IJsonType that each index maps to an IJsonType.
    /// </summary>
    [Serializable]
    public class JsonArray : Collection<IJsonType>, IJsonArray
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JsonArray" /> class.
        /// </summary>
        public JsonArray()
        {
        }

        /// <summary>
        /// Inserts the specified item.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        protected sealed override void InsertItem(int index, IJsonType item)
        {
            // Collection<T>.Add, Insert and the indexer setter all end up here or in SetItem. Both
            // are sealed and validate first, so a derived class cannot skip the check; it can only
            // tighten it by overriding ValidateItem. This keeps every stored element non-null,
            // which lets Write call value.Write without a null check.
            ValidateItem(item);
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Sets the item.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        protected sealed override void SetItem(int index, IJsonType item)
        {
            ValidateItem(item);
            base.SetItem(index, item);
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        protected virtual void ValidateItem(IJsonType item)
        {
            // A JSON null element must be stored as JsonNull.Null. A null reference is rejected
            // before the list changes.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
        }

        /// <summary>
        /// Writes this instance to the specified writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <exception cref="System.ArgumentNullException">writer</exception>
        public void Write(IJsonWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            // No separators are written here, so the writer has to place them between values.
            // Elements are emitted in index order.
            writer.WriteBeginArray();
            foreach (IJsonType value in this)
            {
                value.Write(writer);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// Convenience method to add a string value to the JSON Array.
        /// This method will create a new JSON string with the specified value and add it to the JSON Array.
        /// </summary>
        public void Add(string item)
        {
            // A null or empty string is stored as JsonString.Empty, not as a JSON null and not as
            // an error.
            if (string.IsNullOrEmpty(item))
            {
                base.Add(JsonString.Empty);
                return;
            }

            base.Add(new JsonString(item));
        }

        /// <summary>
        /// Convenience method to add a boolean value to the JSON Array.
        /// This method will create a new JSON boolean with the specified value and add it to the JSON Array.
        /// </summary>
        public void Add(bool item)
        {
            // Booleans come from the JsonBoolean.Get factory rather than a constructor.
            base.Add(JsonBoolean.Get(item));
        }


        /// <summary>
        /// Convenience method to add a byte numeric value to the JSON Array.
        /// This method will create a new JSON number with the specified value and add it to the JSON Array.
        /// </summary>
        public void Add(byte item)
        {
            base.Add(new JsonNumber(item));
        }
        /// <summary>
        /// Convenience method to add a byte numeric value to the JSON Array.
        /// This method will create a new JSON number with the specified value and add it to the JSON Array.
        /// </summary>
        [CLSCompliant(false)]
        public void Add(sbyte item)
        {
            // The sbyte, ushort, uint and ulong overloads are CLSCompliant(false) because those
            // types are not CLS-compliant. Callers in other CLS languages still have the signed
            // and double overloads.
            base.Add(new JsonNumber(item));
        }
        /// <summary>
        /// Convenience method to add a short numeric value to the JSON Array.
        /// This method will create a new JSON number with the specified value and add it to the JSON Array.
        /// </summary>
        public void Add(short item)
        {
            base.Add(new JsonNumber(item));
        }
        /// <summary>
        /// Convenience method to add a ushort numeric value to the JSON Array.
        /// This method will create a new JSON number with the specified value and add it to the JSON Array.
        /// </summary>
        [CLSCompliant(false)]
        public void Add(ushort item)
        {
            base.Add(new JsonNumber(item));
        }
        /// <summary>
        /// Convenience method to add an int numeric value to the JSON Array.
        /// This method will create a new JSON number with the specified value and add it to the JSON Array.
        /// </summary>
        public void Add(int item)
        {
            base.Add(new JsonNumber(item));
        }
        /// <summary>
        /// Convenience method to add a uint numeric value to the JSON Array.
        /// This method will create a new JSON number with the specified value and add it to the JSON Array.
        /// </summary>
        [CLSCompliant(false)]
        public void Add(uint item)
        {
            base.Add(new JsonNumber(item));
        }
        /// <summary>
        /// Convenience method to add a long numeric value to the JSON Array.
        /// This method will create a new JSON number with the specified value and add it to the JSON Array.
        /// </summary>
        public void Add(long item)
        {
            base.Add(new JsonNumber(item));
        }
        /// <summary>
        /// Convenience method to add a ulong numeric value to the JSON Array.
        /// This method will create a new JSON number with the specified value and add it to the JSON Array.
        /// </summary>
        [CLSCompliant(false)]
        public void Add(ulong item)
        {
            base.Add(new JsonNumber(item));
        }
        /// <summary>
        /// Convenience method to add a double numeric value to the JSON Array.
        /// This method will create a new JSON number with the specified value and add it to the JSON Array.
        /// </summary>
        public void Add(double item)
        {
            base.Add(new JsonNumber(item));
        }

        #region Backward Compatibility

        /// <summary>
        /// JsonTypeCode is Array
        /// </summary>
        public JsonTypeCode JsonTypeCode
        {
            get
            {
                // This is fixed: an array always reports Array, which matches the brackets Write
                // emits.
                return JsonTypeCode.Array;
            }
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="FlashPack.JSON.JsonNull"/> to <see cref="FlashPack.JSON.JsonArray"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator JsonArray(JsonNull value)
        {
            // A JsonNull converts to a null reference, never to an empty array, so callers must
            // null-check the result. Such a value cannot be added to another array because
            // ValidateItem rejects null.
            return null;
        }

        #endregion
    }
}
