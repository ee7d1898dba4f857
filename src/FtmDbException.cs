using System;

namespace FTM.Data.DB
{
    /// <summary>
    /// Raised when a record is used against the rules of the record layer.
    /// </summary>
    public class FtmDbException : Exception
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public FtmDbException(string message)
            : base(message)
        {
        }
    }
}
