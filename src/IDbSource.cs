namespace FTM.Data.DB
{
    /// <summary>
    /// A source. Its rows are kept by the database.
    /// </summary>
    public interface IDbSource : IDbDataObject
    {
    }
}
