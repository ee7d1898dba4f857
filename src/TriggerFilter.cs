using System;

namespace FTM.Data.DB
{
    /// <summary>
    /// Selects the rows a trigger changes.
    /// </summary>
    public class TriggerFilter
    {
        /// <summary>
        /// Each criterion is (target column, source column, row): a row is selected when its
        /// target column holds the value of the source column in that row of the trigger context.
        /// </summary>
        public Tuple<int, int, TriggerDataOption>[] Criteria { get; set; }
    }
}
