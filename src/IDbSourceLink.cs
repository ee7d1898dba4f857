namespace FTM.Data.DB
{
    /// <summary>
    /// The link between a source and a record. Its rows are kept by the database.
    /// </summary>
    public interface IDbSourceLink : IDbDataObject
    {
    }
}
