namespace FTM.Data.DB
{
    /// <summary>
    /// A child of a relationship. Its rows are kept by the database.
    /// </summary>
    public interface IDbChildRelationship : IDbDataObject
    {
    }
}
