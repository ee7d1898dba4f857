namespace FTM.Data.DB
{
    /// <summary>
    /// A record attached to another record through that record's ID and table.
    /// </summary>
    public interface IDbLinkObject
    {
        /// <summary>
        /// The ID of the linked record.
        /// </summary>
        int LinkId { get; set; }

        /// <summary>
        /// The LinkTableID of the linked record's table.
        /// </summary>
        int TableId { get; set; }

        /// <summary>
        /// The linked record, found through the database.
        /// </summary>
        IDbDataObject LinkedDataObject { get; set; }
    }
}
