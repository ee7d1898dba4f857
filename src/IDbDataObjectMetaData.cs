namespace FTM.Data.DB
{
    /// <summary>
    /// The table a record belongs to and the rows of other tables that name it.
    /// </summary>
    public interface IDbDataObjectMetaData
    {
        /// <summary>
        /// The table definition.
        /// </summary>
        DbTable Table { get; }

        /// <summary>
        /// The rows of other tables that hold this record's ID; may be null.
        /// </summary>
        DbLink[] Link { get; }
    }
}
