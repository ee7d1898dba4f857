using System;

namespace FTM.Data.DB
{
    /// <summary>
    /// A record of the database.
    /// </summary>
    public interface IDbDataObject : IDbDataObjectMetaData
    {
        /// <summary>
        /// The record ID.
        /// </summary>
        int ID { get; }

        /// <summary>
        /// When the record was created.
        /// </summary>
        DateTime CreateDate { get; set; }

        /// <summary>
        /// When the record was last changed.
        /// </summary>
        DateTime UpdateDate { get; set; }

        /// <summary>
        /// Saves the record to the database if needed.
        /// </summary>
        bool Save();
    }
}
