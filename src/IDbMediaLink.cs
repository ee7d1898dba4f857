namespace FTM.Data.DB
{
    /// <summary>
    /// The link between a media file and a record. Its rows are kept by the database.
    /// </summary>
    public interface IDbMediaLink : IDbDataObject
    {
    }
}
