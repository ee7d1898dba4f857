namespace FTM.Data.DB
{
    /// <summary>
    /// Database Media File Original interface
    /// </summary>
    public interface IDbMediaFileOriginal : IDbDataObject, IDbDataObjectMetaData
    {
        /// <summary>
        /// MediaFileID - ID of required media file
        /// </summary>
        long MediaFileId { get; set; }

        /// <summary>
        /// Hash Code for the file
        /// </summary>
        string FileHash { get; set; }
    }
}
