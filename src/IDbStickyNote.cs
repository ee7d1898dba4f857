using System;
using FTM.Data.DB;

namespace FTM.Data.DB
{
    /// <summary>
    /// Database Sticky Note interface
    /// </summary>
    public interface IDbStickyNote : IDbDataObject, IDbDataObjectMetaData
    {
        /// <summary>
        /// Person this note relates to - foreign key to Person
        /// </summary>
        Int64? PersonID { get; set; }

        /// <summary>
        /// Alphabetic product identification with a specific number suffix
        /// </summary>
        String NoteID { get; set; }

        /// <summary>
        /// Text of this note
        /// </summary>
        String Text { get; set; }

        /// <summary>
        /// Name on whose behalf the NoteContent user commented
        /// </summary>
        string CreatorEmail { get; set; }

        /// <summary>
        /// Alias name on whose behalf the NoteContent user commented
        /// </summary>
        string CreatorAlias { get; set; }

        /// <summary>
        /// Determine if the note is a 'hint'
        /// </summary>
        bool IsHint { get; set; }

        /// <summary>
        /// Determine if this note were seen by registred user
        /// </summary>
        bool IsRead { get; set; }
        
        /// <summary>
        /// The user resolved the problem/missed fact ("Claimed")
        /// </summary>
        bool IsProcessed { get; set; }

        /// <summary>
        /// Flag indicates that note is detached during evolution of Person
        /// </summary>
        bool IsDetached { get; set; }

        /// <summary>
        /// Flag indicates that note is updated during last changes
        /// </summary>
        bool IsUpdated { get; set; }

        /// <summary>
        /// Author's ID. When written to server, we strip this ID from general fields.
        /// </summary>
        String AuthorID { get; set; }

        /// <summary>
        /// Author Person ID. When written to server, we strip this ID from general fields.
        /// </summary>
        Int64? AuthorPersonID { get; set; }

        /// <summary>
        /// Flag to indicate if the sticky note was deleted
        /// </summary>
        bool IsDeleted { get; set; }
    }
}
