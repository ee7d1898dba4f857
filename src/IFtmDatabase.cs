using System;
using System.Collections.Generic;

namespace FTM.Data.DB
{
    /// <summary>
    /// The database a record is built with. The records reach persons, facts, notes, tasks, media
    /// links, sources and each other only through it; the caller hands it in.
    /// </summary>
    public interface IFtmDatabase
    {
        #region Settings

        /// <summary>
        /// The media folder; a file name stored as "~\NAME" lies in it.
        /// </summary>
        string MediaDirectory { get; }

        /// <summary>
        /// Is the database privatized, hiding the facts of living persons?
        /// </summary>
        bool IsPrivitized { get; }

        #endregion

        #region Rows

        /// <summary>
        /// Writes a record and runs its triggers.
        /// </summary>
        bool Save(DbRecord record);

        /// <summary>
        /// Removes a record, with the rows its links name, and runs its triggers.
        /// </summary>
        bool Remove(IDbDataObject dataObject);

        /// <summary>
        /// Reads a delay-loaded column of a saved record.
        /// </summary>
        T GetColumnData<T>(DbRecord record, int column);

        /// <summary>
        /// In the rows of a table whose criteria columns hold the given values, sets the value
        /// columns; each pair is (column, value).
        /// </summary>
        void UpdateRows(DbTable table, Tuple<int, object>[] criteria, Tuple<int, object>[] values);

        /// <summary>
        /// The record a link names, or null.
        /// </summary>
        IDbDataObject GetLinkedObject(IDbLinkObject link);

        /// <summary>
        /// A person, or null.
        /// </summary>
        IDbPerson GetPerson(int id);

        #endregion

        #region Facts

        /// <summary>
        /// An owner's facts.
        /// </summary>
        IList<IDbFact> GetFacts(IDbDataObject owner);

        /// <summary>
        /// An owner's facts of a type.
        /// </summary>
        IList<IDbFact> GetFacts(IDbDataObject owner, int factTypeId);

        /// <summary>
        /// A relationship's preferred facts.
        /// </summary>
        IList<IDbFact> GetPreferredFacts(IDbRelationship relationship);

        /// <summary>
        /// Makes a fact an owner's preferred one of its type.
        /// </summary>
        bool SetFactPreferred(IDbDataObject owner, IDbFact fact);

        /// <summary>
        /// Clears an owner's preferred fact of a type.
        /// </summary>
        bool ClearFactPreferred(IDbDataObject owner, int factTypeId);

        /// <summary>
        /// An owner's preferred fact of a type, or null.
        /// </summary>
        IDbFact GetFactPreferred(IDbDataObject owner, int factTypeId);

        /// <summary>
        /// Creates a fact of a relationship.
        /// </summary>
        IDbFact CreateFact(IDbRelationship relationship, int id, int factType);

        /// <summary>
        /// Creates a fact of a relationship as its preferred one of that type; when firstFactOfType
        /// is set, only if it has none yet.
        /// </summary>
        IDbFact CreateFactPreferred(IDbRelationship relationship, int id, int factType, bool firstFactOfType);

        /// <summary>
        /// Attaches a fact to a relationship.
        /// </summary>
        bool AddFact(IDbRelationship relationship, IDbFact fact);

        /// <summary>
        /// The facts that name a place, or those a media file is linked to.
        /// </summary>
        IList<IDbFact> GetAssociatedFacts(IDbDataObject dataObject);

        /// <summary>
        /// The number of facts and persons that name a place.
        /// </summary>
        int PlaceReferenceCount(IDbPlace place);

        #endregion

        #region Notes and tasks

        /// <summary>
        /// An owner's notes.
        /// </summary>
        IList<IDbNote> GetNotes(IDbDataObject owner);

        /// <summary>
        /// Creates a note of an owner.
        /// </summary>
        IDbNote CreateNote(IDbDataObject owner);

        /// <summary>
        /// An owner's tasks.
        /// </summary>
        IList<IDbTask> GetTasks(IDbDataObject owner);

        /// <summary>
        /// Creates a task of an owner.
        /// </summary>
        IDbTask CreateTask(IDbDataObject owner);

        #endregion

        #region Media

        /// <summary>
        /// Creates a media file linked to an owner.
        /// </summary>
        IDbMediaFile CreateMediaFile(IDbDataObject owner, int order);

        /// <summary>
        /// Links a media file to an owner.
        /// </summary>
        bool AddMediaFile(IDbDataObject owner, IDbMediaFile mediaFile, int order);

        /// <summary>
        /// Unlinks a media file from an owner.
        /// </summary>
        void Remove(IDbDataObject owner, IDbMediaFile mediaFile);

        /// <summary>
        /// The media files linked to an owner.
        /// </summary>
        IList<IDbMediaFile> GetMediaFiles(IDbDataObject owner);

        /// <summary>
        /// The link between an owner and a media file, or null.
        /// </summary>
        IDbMediaLink GetMediaLink(int mediaId, IDbDataObject owner);

        /// <summary>
        /// The links of a media file to records.
        /// </summary>
        IList<IDbMediaLink> GetMediaLinks(IDbMediaFile mediaFile);

        /// <summary>
        /// The persons a media file is linked to.
        /// </summary>
        IList<IDbPerson> GetAssociatedPeople(IDbMediaFile mediaFile);

        /// <summary>
        /// The persons a media file is linked to, directly or through their facts and
        /// relationships.
        /// </summary>
        IList<IDbPerson> GetAllAssociatedPeople(IDbMediaFile mediaFile);

        /// <summary>
        /// The places a media file is linked to.
        /// </summary>
        IList<IDbPlace> GetAssociatedPlaces(IDbMediaFile mediaFile);

        /// <summary>
        /// The sources a media file is linked to.
        /// </summary>
        IList<IDbSource> GetAssociatedSources(IDbMediaFile mediaFile);

        #endregion

        #region Relationships and sources

        /// <summary>
        /// A relationship's children.
        /// </summary>
        IList<IDbChildRelationship> GetChildRelationships(IDbRelationship relationship);

        /// <summary>
        /// Makes a person a child of a relationship.
        /// </summary>
        IDbChildRelationship CreateChildRelationship(IDbPerson person, IDbRelationship relationship);

        /// <summary>
        /// A relationship's source links.
        /// </summary>
        IList<IDbSourceLink> GetAssociatedSourceLinks(IDbRelationship relationship);

        #endregion
    }
}
