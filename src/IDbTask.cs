namespace FTM.Data.DB
{
    /// <summary>
    /// A research task attached to a record. Its rows are kept by the database.
    /// </summary>
    public interface IDbTask : IDbDataObject
    {
    }
}
