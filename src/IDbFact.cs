namespace FTM.Data.DB
{
    /// <summary>
    /// A fact of a person, relationship or place. Its rows are kept by the database.
    /// </summary>
    public interface IDbFact : IDbDataObject
    {
        /// <summary>
        /// The number of media files linked to the fact.
        /// </summary>
        int MediaLinkedCount { get; }

        /// <summary>
        /// The number of sources cited for the fact.
        /// </summary>
        int SourceCount { get; }

        /// <summary>
        /// The fact type.
        /// </summary>
        int FactTypeId { get; }

        /// <summary>
        /// The ID of the record that owns the fact; 0 when detached.
        /// </summary>
        int LinkId { get; set; }

        /// <summary>
        /// The LinkTableID of the owner's table; 0 when detached.
        /// </summary>
        int TableId { get; set; }
    }
}
