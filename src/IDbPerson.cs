namespace FTM.Data.DB
{
    /// <summary>
    /// A person. Its rows are kept by the database.
    /// </summary>
    public interface IDbPerson : IDbDataObject
    {
        /// <summary>
        /// The number of media files linked to the person's facts and relationships.
        /// </summary>
        int MediaIndirectlyLinkedCount { get; set; }

        /// <summary>
        /// The number of sources cited for the person.
        /// </summary>
        int SourceCount { get; set; }

        /// <summary>
        /// The ID of the person's preferred relationship.
        /// </summary>
        int PreferredRelationshipId { get; }

        /// <summary>
        /// Is the person living?
        /// </summary>
        /// <param name="unknownIsLiving">The answer when the person's living state is not known.</param>
        bool IsLiving(bool unknownIsLiving);

        /// <summary>
        /// Makes the fact the person's preferred one of its type.
        /// </summary>
        bool SetFactPreferred(IDbFact fact);

        /// <summary>
        /// Clears the person's preferred fact of a type.
        /// </summary>
        bool ClearFactPreferred(int factTypeId);

        /// <summary>
        /// The person's preferred fact of a type, or null.
        /// </summary>
        IDbFact GetFactPreferred(int factTypeId);
    }
}
