using System;

namespace FTM.Data.DB
{
    /// <summary>
    /// An entry of the change history.
    /// </summary>
    public interface IDbHistoryList : IDbDataObject
    {
        /// <summary>
        /// When the change was made, in UTC.
        /// </summary>
        DateTime HistoryDate { get; }

        /// <summary>
        /// The title of the action.
        /// </summary>
        string ActionTitle { get; set; }

        /// <summary>
        /// The description of the action.
        /// </summary>
        string ActionDescription { get; set; }

        /// <summary>
        /// The ID of the changed object.
        /// </summary>
        int ChangedObjectID { get; set; }

        /// <summary>
        /// The type of the changed object.
        /// </summary>
        int ChangedObjectType { get; set; }
    }
}
