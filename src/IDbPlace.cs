using System.Collections.Generic;

namespace FTM.Data.DB
{
    /// <summary>
    /// A place.
    /// </summary>
    public interface IDbPlace : IDbDataObject
    {
        /// <summary>
        /// The place name, trimmed.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// The name shown for the place, trimmed.
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// The place's tasks.
        /// </summary>
        IList<IDbTask> Tasks { get; }

        /// <summary>
        /// The place's notes.
        /// </summary>
        IList<IDbNote> Notes { get; }

        /// <summary>
        /// The place's own facts.
        /// </summary>
        IList<IDbFact> Facts { get; }

        /// <summary>
        /// Makes the fact the place's preferred one of its type.
        /// </summary>
        bool SetFactPreferred(IDbFact fact);

        /// <summary>
        /// The place's preferred fact of a type, or null.
        /// </summary>
        IDbFact GetFactPreferred(int factTypeId);

        /// <summary>
        /// The place's facts of a type.
        /// </summary>
        IList<IDbFact> GetFacts(int factTypeId);

        /// <summary>
        /// Creates a task of the place.
        /// </summary>
        IDbTask CreateTask();

        /// <summary>
        /// Creates a note of the place.
        /// </summary>
        IDbNote CreateNote();

        /// <summary>
        /// Removes a task.
        /// </summary>
        bool Remove(IDbTask task);

        /// <summary>
        /// Removes a note.
        /// </summary>
        bool Remove(IDbNote note);

        /// <summary>
        /// Creates a media file linked to the place.
        /// </summary>
        IDbMediaFile CreateMediaFile();

        /// <summary>
        /// Links a media file to the place.
        /// </summary>
        bool AddMediaFile(IDbMediaFile mediaFile);

        /// <summary>
        /// Unlinks a media file from the place.
        /// </summary>
        void Remove(IDbMediaFile mediaFile);

        /// <summary>
        /// The media files linked to the place.
        /// </summary>
        IList<IDbMediaFile> MediaFiles { get; }

        /// <summary>
        /// The link between the place and a media file, or null.
        /// </summary>
        IDbMediaLink GetMediaLink(int mediaId);

        /// <summary>
        /// The number of facts and persons that name the place.
        /// </summary>
        int ReferenceCount { get; }

        /// <summary>
        /// The facts that name the place.
        /// </summary>
        IList<IDbFact> ReferencingFacts { get; }
    }
}
