using System;
using TaldaTor.Shared.Interfaces;

namespace FTM.Data.DB
{
    /// <summary>
    /// Factory to answer media services
    /// </summary>
    public interface IDbManagerMediaServiceProvider
    {
        /// <summary>
        /// <para>Answer the hash service tied to this database</para>
        /// </summary>
        /// <param name="id">service id to find</param>
        /// <returns>The requested hash service or null if not found</returns>
        IMediaHashService GetHashService(Int32 id);

        /// <summary>
        /// <para>Answer the path service tied to this database</para>
        /// </summary>
        /// <param name="id">service id to find</param>
        /// <returns>The requested path service or null if not found</returns>
        IMediaPathService GetPathService(Int32 id);
    }
}
