using System;
using System.Collections.Generic;
using System.Drawing;

namespace FTM.Data.DB
{
    /// <summary>
    /// A media file.
    /// </summary>
    public interface IDbMediaFile : IDbDataObject
    {
        /// <summary>
        /// The file's GUID.
        /// </summary>
        Guid Guid { get; set; }

        /// <summary>
        /// The full file name; a file in the media folder is stored relative to it.
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// The caption.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// The description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// The date of the media.
        /// </summary>
        string FileDate { get; set; }

        /// <summary>
        /// The thumbnail, or null when there is none.
        /// </summary>
        Image Thumbnail { get; set; }

        /// <summary>
        /// The file's write time when the thumbnail was taken.
        /// </summary>
        DateTime FileModifiedTime { get; set; }

        /// <summary>
        /// The media item's ID in the online tree.
        /// </summary>
        string PID { get; set; }

        /// <summary>
        /// Is the media file private?
        /// </summary>
        bool IsPrivate { get; set; }

        /// <summary>
        /// The ID of the file's watermark.
        /// </summary>
        long? WatermarkId { get; set; }

        /// <summary>
        /// The hash of the file.
        /// </summary>
        string FileHash { get; set; }

        /// <summary>
        /// The file type.
        /// </summary>
        long FileType { get; set; }

        /// <summary>
        /// Is the record still valid for saving?
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Creates a note of the media file.
        /// </summary>
        IDbNote CreateNote();

        /// <summary>
        /// Removes a note.
        /// </summary>
        bool Remove(IDbNote note);

        /// <summary>
        /// The media file's notes.
        /// </summary>
        IList<IDbNote> Notes { get; }

        /// <summary>
        /// The facts the media file is linked to.
        /// </summary>
        IList<IDbFact> AssociatedFacts { get; }

        /// <summary>
        /// The persons the media file is linked to.
        /// </summary>
        IList<IDbPerson> AssociatedPeople { get; }

        /// <summary>
        /// The persons the media file is linked to, directly or through their facts and
        /// relationships.
        /// </summary>
        IList<IDbPerson> AllAssociatedPeople { get; }

        /// <summary>
        /// The places the media file is linked to.
        /// </summary>
        IList<IDbPlace> AssociatedPlaces { get; }

        /// <summary>
        /// The sources the media file is linked to.
        /// </summary>
        IList<IDbSource> AssociatedSources { get; }

        /// <summary>
        /// Is the file stored in the media folder?
        /// </summary>
        bool IsInMediaDirectory { get; }

        /// <summary>
        /// Sends the file in the media folder to the recycle bin.
        /// </summary>
        bool DeleteLocalCopy();

        /// <summary>
        /// The links of the media file to records.
        /// </summary>
        IList<IDbMediaLink> MediaLinks { get; }

        /// <summary>
        /// Tells the record that the file's content changed.
        /// </summary>
        void MediaFileContentChanged();

        /// <summary>
        /// Sets the media item's creation date to now.
        /// </summary>
        void MediaItemUpdateCreationDateToNowUtc();

        /// <summary>
        /// Is the media item a folder?
        /// </summary>
        bool IsFolder { get; }
    }
}
