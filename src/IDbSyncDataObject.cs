namespace FTM.Data.DB
{
    /// <summary>
    /// A record whose changes are synchronized with other database instances.
    /// </summary>
    public interface IDbSyncDataObject : IDbDataObject, IDbSyncVersion
    {
    }
}
