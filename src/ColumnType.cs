namespace FTM.Data.DB
{
    /// <summary>
    /// The kind of value a table column holds.
    /// </summary>
    public enum ColumnType
    {
        Integer,
        String,
        DateTime,
        Guid,
        Boolean,
        BlobBitmap
    }

    /// <summary>
    /// Whether a table column is indexed.
    /// </summary>
    public enum IndexType
    {
        NoIndex,
        DoIndex
    }

    /// <summary>
    /// Whether a table column is read with its row or only when it is first asked for.
    /// </summary>
    public enum LoadType
    {
        NoDelay,
        DoDelay
    }
}
