namespace FlashPack.JSON
{
    /// <summary>
    /// The kinds of JSON value (http://json.org/)
    /// </summary>
    public enum JsonTypeCode
    {
        Null,
        Boolean,
        Number,
        String,
        Array,
        Object
    }
}
