namespace FTM.Data.DB
{
    /// <summary>
    /// The note table. Its rows are kept by the database.
    /// </summary>
    public static class DbNote
    {
        /// <summary>
        /// The note column that holds the ID of the history entry the note belongs to. Column 1
        /// holds the ID of the note's owner and column 2 the owner's table, so this is column 3.
        /// </summary>
        public const int ColumnHistoryListID = 3;

        private static readonly DbTable TableData = new DbTable("Note", "Notes");

        /// <summary>
        /// The note table.
        /// </summary>
        public static DbTable Table => TableData;
    }
}
