using System;
using FTM.Data.DB;

namespace FTM.Data.DB
{
    /// <summary>
    /// Database Watermark interface
    /// </summary>
    public interface IDbWatermark : IDbSyncDataObject
    {
        /// <summary>
        /// Name of the watermark
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// Options associated with the watermark
        /// </summary>
        String Options { get; set; }
    }
}
