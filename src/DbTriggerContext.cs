namespace FTM.Data.DB
{
    /// <summary>
    /// The record a trigger runs for, with its row before and after the change.
    /// </summary>
    public class DbTriggerContext
    {
        /// <summary>
        /// Creates the context of one change.
        /// </summary>
        /// <param name="record">The changed record.</param>
        /// <param name="oldData">The row before the change; null for an insert.</param>
        /// <param name="newData">The row after the change; null for a delete.</param>
        public DbTriggerContext(DbRecord record, object[] oldData, object[] newData)
        {
            Record = record;
            Old = oldData;
            New = newData;
        }

        /// <summary>
        /// The changed record.
        /// </summary>
        public DbRecord Record { get; }

        /// <summary>
        /// The row before the change.
        /// </summary>
        public object[] Old { get; }

        /// <summary>
        /// The row after the change.
        /// </summary>
        public object[] New { get; }

        /// <summary>
        /// The new row, or the old one when there is no new row.
        /// </summary>
        public object[] Current => New ?? Old;

        /// <summary>
        /// Insert without an old row, Delete without a new row, else Update.
        /// </summary>
        public TriggerOperation Operation
        {
            get
            {
                if (Old == null)
                {
                    return TriggerOperation.Insert;
                }
                return New == null ? TriggerOperation.Delete : TriggerOperation.Update;
            }
        }

        /// <summary>
        /// The row that a value is read from.
        /// </summary>
        internal object[] GetRow(TriggerDataOption option)
        {
            switch (option)
            {
                case TriggerDataOption.Old:
                    return Old;
                case TriggerDataOption.New:
                    return New;
                default:
                    return Current;
            }
        }
    }
}
