using System.Collections.Generic;

namespace FTM.Data.DB
{
    /// <summary>
    /// A relationship between two partners.
    /// </summary>
    public interface IDbRelationship : IDbDataObject
    {
        /// <summary>
        /// The first partner's ID; 0 for none.
        /// </summary>
        int Person1ID { get; set; }

        /// <summary>
        /// The second partner's ID; 0 for none.
        /// </summary>
        int Person2ID { get; set; }

        /// <summary>
        /// The relationship status.
        /// </summary>
        int Status { get; set; }

        /// <summary>
        /// The nature of the relationship.
        /// </summary>
        int Nature { get; set; }

        /// <summary>
        /// The order of the relationship among the first partner's relationships.
        /// </summary>
        int Order1 { get; set; }

        /// <summary>
        /// The order of the relationship among the second partner's relationships.
        /// </summary>
        int Order2 { get; set; }

        /// <summary>
        /// Is the relationship private?
        /// </summary>
        bool Private { get; set; }

        /// <summary>
        /// Makes the fact the relationship's preferred one of its type.
        /// </summary>
        bool SetFactPreferred(IDbFact fact);

        /// <summary>
        /// Clears the relationship's preferred fact of a type.
        /// </summary>
        bool ClearFactPreferred(int factTypeId);

        /// <summary>
        /// The relationship's preferred fact of a type, or null.
        /// </summary>
        IDbFact GetFactPreferred(int factTypeId);

        /// <summary>
        /// The relationship's facts of a type.
        /// </summary>
        IList<IDbFact> GetFacts(int factTypeId);

        /// <summary>
        /// Is either partner living?
        /// </summary>
        bool IsLivingPersonInRelationship { get; }

        /// <summary>
        /// Creates a fact of the relationship.
        /// </summary>
        IDbFact CreateFact(int id, int factType);

        /// <summary>
        /// Creates a fact of the relationship as its preferred one.
        /// </summary>
        IDbFact CreateFactPreferred(int id, int factType, bool firstFactOfType);

        /// <summary>
        /// Attaches a fact to the relationship.
        /// </summary>
        bool AddFact(IDbFact fact);

        /// <summary>
        /// Creates a note of the relationship.
        /// </summary>
        IDbNote CreateNote();

        /// <summary>
        /// The relationship's facts.
        /// </summary>
        IList<IDbFact> Facts { get; }

        /// <summary>
        /// The relationship's preferred facts.
        /// </summary>
        IList<IDbFact> PreferredFacts { get; }

        /// <summary>
        /// The relationship's notes.
        /// </summary>
        IList<IDbNote> Notes { get; }

        /// <summary>
        /// Detaches a fact from the relationship.
        /// </summary>
        bool Remove(IDbFact fact);

        /// <summary>
        /// Removes a note.
        /// </summary>
        bool Remove(IDbNote note);

        /// <summary>
        /// The relationship's children.
        /// </summary>
        IList<IDbChildRelationship> ChildRelationships { get; }

        /// <summary>
        /// Makes a person a child of the relationship.
        /// </summary>
        IDbChildRelationship CreateChildRelationship(IDbPerson person);

        /// <summary>
        /// Makes a person a child of the relationship.
        /// </summary>
        IDbChildRelationship CreateChildRelationship(IDbPerson person, bool isPrivate, int order, int? nature1, int? nature2);

        /// <summary>
        /// Removes a child of the relationship.
        /// </summary>
        bool Remove(IDbChildRelationship child);

        /// <summary>
        /// Creates a media file linked to the relationship.
        /// </summary>
        IDbMediaFile CreateMediaFile();

        /// <summary>
        /// Links a media file to the relationship.
        /// </summary>
        bool AddMediaFile(IDbMediaFile mediaFile, int order);

        /// <summary>
        /// Adds an amount to each partner's count of indirectly linked media.
        /// </summary>
        void UpdateMediaCounts(int amount);

        /// <summary>
        /// Unlinks a media file from the relationship.
        /// </summary>
        void Remove(IDbMediaFile mediaFile);

        /// <summary>
        /// The IDs of the media files linked to the relationship.
        /// </summary>
        IList<long> MediaFilesIds(bool includePrivate);

        /// <summary>
        /// The media files linked to the relationship.
        /// </summary>
        IList<IDbMediaFile> MediaFiles { get; }

        /// <summary>
        /// The link between the relationship and a media file, or null.
        /// </summary>
        IDbMediaLink GetMediaLink(int mediaId);

        /// <summary>
        /// The source links of the relationship.
        /// </summary>
        IList<IDbSourceLink> AssociatedSourceLinks { get; }

        /// <summary>
        /// The number of the relationship's facts.
        /// </summary>
        int FactCount { get; }
    }
}
