using System;

namespace FTM.Data.DB
{
    /// <summary>
    /// One column a trigger sets in the rows it selects.
    /// </summary>
    public class TriggerBehavior
    {
        /// <summary>
        /// The column of the changed record the value comes from.
        /// </summary>
        public int SourceColumn { get; set; }

        /// <summary>
        /// The column of the selected rows that is set.
        /// </summary>
        public int DestinationColumn { get; set; }

        /// <summary>
        /// Turns the source value into the value written; without it the source value is written.
        /// </summary>
        public Func<DbTriggerContext, object, object> Transform { get; set; }
    }
}
