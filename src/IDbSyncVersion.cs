using System;
using TaldaTor.Shared.Interfaces;

namespace FTM.Data.DB
{
    /// <summary>
    /// Used to track changes to fact data where the changes will be synchronized with other database instances
    /// </summary>
    public interface IDbSyncVersion
    {
        /// <summary>
        /// The time that the record was updated.  This is used by the system
        /// to query changes that have been made.
        /// </summary>
        Int64 SyncVersion { get; set; }
    }
}
