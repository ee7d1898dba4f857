namespace FTM.Data.DB
{
    /// <summary>
    /// A note attached to a record. Its rows are kept by the database.
    /// </summary>
    public interface IDbNote : IDbDataObject
    {
    }
}
