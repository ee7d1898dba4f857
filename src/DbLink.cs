namespace FTM.Data.DB
{
    /// <summary>
    /// A column of another table that holds the ID of a record of this one.
    /// </summary>
    public class DbLink
    {
        /// <summary>
        /// Creates a link.
        /// </summary>
        /// <param name="table">The table of the dependent rows.</param>
        /// <param name="column">The column of those rows that holds the ID.</param>
        /// <param name="remove">What happens to those rows when the record is removed.</param>
        public DbLink(DbTable table, int column, LinkRemove remove)
        {
            Table = table;
            Column = column;
            Remove = remove;
        }

        /// <summary>
        /// The table of the dependent rows.
        /// </summary>
        public DbTable Table { get; }

        /// <summary>
        /// The column of the dependent rows that holds the ID.
        /// </summary>
        public int Column { get; }

        /// <summary>
        /// What happens to the dependent rows when the record is removed.
        /// </summary>
        public LinkRemove Remove { get; }
    }
}
